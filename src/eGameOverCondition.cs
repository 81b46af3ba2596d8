/*
 * Two game-over causes; PlayerDeath is zero, so it is the default value.
 */
using UnityEngine;

// Game condition which dictates behavior and the Game Over screen
public enum eGameOverCondition
{
    PlayerDeath = 0,
    LevelComplete
}
