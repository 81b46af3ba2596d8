/*
 * Lists the weapon buttons, with GunBomb as its own combined choice.
 */
using UnityEngine;

public enum eUIButtons
{
    None,


    Gun,


    Bomb,


    GunBomb
}
