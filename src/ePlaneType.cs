/*
 * Plane class types, numbered from zero in declaration order, so Fighter is the default and
 * reordering the list shifts every later number.
 */
using UnityEngine;

// Used to define each selectable plane class type
public enum ePlaneType
{
    Fighter = 0,
    Fighter_Bomber,
    Bomber,
    Tank_Killer,
    Gift_Giver,
    World_Ender,
    Astronomical,
    Type_Unknown,
    Mythical_Being,
    Useless,
    Puny_Human,
    Egg_Dropper,
    Aussie,
    Stealth_Bomber,
    Sea_Creature,
    Pedal_Pilot,
    Extraterrestrial,
    Robotic
}
