/*
 * Upgrade kinds as single bits that combine with bitwise OR.
 */
using UnityEngine;

public enum eUpgradesField
{
    Nothing  = 0b0000000000000000,
    Everything = 0b1111111111111111,
    /// <summary>
    /// Bit 0 is unused, so Speed | Gun gives 10.
    /// </summary>
    Speed    = 0b0000000000000010,
    Manu     = 0b0000000000000100,
    Gun      = 0b0000000000001000,
    Bomb     = 0b0000000000010000
}
