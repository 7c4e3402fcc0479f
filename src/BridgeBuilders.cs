/*
 * Per-spot record of stored bridge parts, set and cleared by ResourcePickUp when parts are
 * delivered.
 */
using UnityEngine;

public class BridgeBuilders : MonoBehaviour
{
    public bool hasMetal;
    public bool hasWood;
}
