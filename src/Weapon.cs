// Base class for any projectile firing weapon
using UnityEngine;

public abstract class Weapon : MonoBehaviour
{
    public eWeaponType m_WeaponType;

    // Used to access weapon type in scripts
    public eWeaponType WeaponType
    {
        get { return m_WeaponType; }
    }

    /// <summary>
    /// Each concrete weapon implements its own firing, and the base class only stores the weapon
    /// type.
    /// </summary>
    public abstract void Shoot();
}
