/*
 * Holds tag names as compile-time constants for comparisons by tag.
 */
using UnityEngine;

public class Tags : MonoBehaviour {
    public const string gamaTag = "GamaRay";
    public const string energyTag = "Energy";
}
