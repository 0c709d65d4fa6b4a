/*
 * Holds an integer height that chatManager sets to a populated frame's height plus 2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class destroyer : MonoBehaviour
{
    public int height;
}
