/*
 * Wraps a settable list of Unity GameObjects, which is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace armyClasses
{
	public class armyUnitMapObject
	{
		public List<GameObject> unit { get; set; }
	}
}
