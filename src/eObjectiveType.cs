/*
 * Objective kinds; Player is zero, so it is the default, and None is last.
 */
using UnityEngine;
using UnityEngine.UI;

// Enumeration used for determining if an objective is a main one or a secondary one
public enum eObjectiveType
{
    Player = 0,
    Main,
    Secondary,
    None
}
