/*
 * Holds one globally shared armyUnitMapObject behind a static settable property.
 */
using UnityEngine;

namespace armyClasses
{
	public static class army
    {
		/// <summary>
		/// Starts null until something assigns it.
		/// </summary>
		public static armyUnitMapObject map { get; set; }
    }
}
