/*
 * Holds one inspector-assigned object reference, mailOverride, and no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using watcherClasses;

public class bottomTabManager : MonoBehaviour
{
    public GameObject mailOverride;
}
