/*
 * Weapon kinds, where None is 0, the default for an unset field.
 */
using UnityEngine;

public enum eWeaponType
{
    None,


    BombDoor,


    Gun
}
