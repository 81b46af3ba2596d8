/*
 * Pickup kinds; None is zero, so it is the default value.
 */
using UnityEngine;

public enum ePickupType
{
    None = 0,
    Health
}
