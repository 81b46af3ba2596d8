/*
 * Names each plane kind as a sequential integer, starting from an explicit zero.
 */
using UnityEngine;

public enum ePlanes
{
    /// <summary>
    /// Only Stuka is given a value, and each later name is one more than the name before it, so
    /// Spitfire is 2. Inserting or reordering a name shifts every value after it.
    /// </summary>
    Stuka = 0, Bi_Plane,        Spitfire,    A10_Warthog,    F22_Raptor,   Messerschmitt,
    A6M_Zero,  Santa_Clause,    UFO,         Wright_Brothers_Plane,    Passenger_Jet,    Star_Fighter,
    V22_Osprey, Nasa_Space_Shuttle, Stealth_Bomber,  Night_Hawk_F117,    Hawk_127,    F35,
    Thor,   The_Grid, Satans_Slay, B29_Bomber, Coolthuloo, Giant_Eagle, Ghost_Plane,
    Prism,  Cardboard_Thing,   Satellite, Hover_Board_Dude, Mr_Jetpack, AstroBear_Plane,
    Hot_Air_Balloon,  Penguin_Ship, Tradie_Mobile, Griffon, Dragon, Predator_Drone,
    Robot_Drone,    Robot_Ship, Kiddie_Plane, Flying_Dutchman, Witch,   Whale,   Blackbird_SR71,
    Paper_Plane, Boxcraft_Plane, The_Doom_Bike, Crystal_Ship,  Bicycle, Attack_Helicopter,
    /// <summary>
    /// Custom_Bird_Plane, the last name, works out to 50.
    /// </summary>
    Custom_Bird_Plane
}
