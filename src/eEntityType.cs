/*
 * Collider tags; Undefined is zero, so it is the default for unset fields.
 */
using UnityEngine;

// Enumeration used as a tag to help determine if a collider is expected to take damage
public enum eEntityType
{
    Undefined = 0,
    Ship,
    Turret
}
