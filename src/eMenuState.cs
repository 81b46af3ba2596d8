/*
 * Menu screens; PlaneSelection is zero, so it is the default value.
 */
using UnityEngine;

public enum eMenuState
{
    PlaneSelection = 0,
    PlaneUpgrades,
    LevelSelection,
    Credits
}
