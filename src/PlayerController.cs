/*
 * Controls the player plane. After UpdateSettings runs, the plane is a child of a generated pivot
 * object. The pivot carries the world position and heading, and the plane's own transform only
 * holds the roll flip. OnProcess reads keyboard input for weapons, throttle and turning, then
 * computes m_Velocity along the pivot's right axis. It damps that velocity near the height limit
 * and the island edge. OnFixedProcess then moves the pivot by m_Velocity. OnProcess and
 * UpdateRotation use m_PlanePivot directly, so UpdateSettings must run before the first OnProcess.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : Entity
{
    public enum eDirection
    {
        LEFT,
        RIGHT,
    }

    [ShowOnly]
    public eDirection m_CurrentDirection = eDirection.RIGHT;

    public eDirection m_TargetDirection = eDirection.RIGHT;

    [Header( "Engine" )]
    public float m_EngineMaxRPMSpeed = -20.0f;

    public float m_EngineMinRPMSpeed = -4.0f;
    public float m_EngineThrottleSpeed = 1.0f;
    public float m_EngineThrottle = 0.0f;

    [Header( "Rotation" )]
    public float m_RotationSpeed = 180;

    /// <summary>
    /// Width in degrees of the window centred on headings 90 and 270 in which the roll flip
    /// happens. At 80, the window spans 50 to 130.
    /// </summary>
    [Range( 10, 160 )]
    public float m_FlipAngle = 80;

    [Header( "Pitch" )]
    public float m_MinimumPitch = 0.7f;

    /// <summary>
    /// Engine audio pitch is lerped between these two values by throttle, so throttle 0.5 gives
    /// pitch 1.0.
    /// </summary>
    public float m_MaximumPitch = 1.3f;

    /// <summary>
    /// Base rotation captured in OnCreate. The heading is applied on top of it.
    /// </summary>
    private Quaternion m_InitialRotation = Quaternion.identity;
    private float m_RotationCurrent;

    /// <summary>
    /// Written in OnProcess at frame rate and consumed in OnFixedProcess at the physics rate.
    /// </summary>
    private Vector3 m_Velocity = Vector3.zero;
    private List< Weapon > m_Weapons;
    /// <summary>
    /// True once burst state has been reset since the last firing, so ResetGun does its work only
    /// once per trigger release.
    /// </summary>
    private bool m_GunsReset = true;

    [ShowOnly]
    [SerializeField]
    private float m_TargetRotation;

    [ShowOnly]
    [SerializeField]
    private float m_CurrentRotation;

    private AudioSource m_AudioSource;

    [Header( "Damage" )]
    public List< cParticle > m_EnvironmentParticles;

    private bool m_KeyDown;
    private UI_BombReload m_BombReload;
    private BombDoor m_BombDoor;
    private UI_GunReload m_GunReload;
    private Gun m_Gun;
    private bool m_SentTest;
    private GameObject m_PlanePivot;

    /// <summary>
    /// Pairs a collision tag with the particle prefab spawned when the plane hits an object
    /// carrying that tag.
    /// </summary>
    [System.Serializable]
    public class cParticle
    {
        public GameObject m_Particle;

        public string m_Tag = string.Empty;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        m_InitialRotation = transform.rotation;
        m_AudioSource = GetComponent< AudioSource >();
        m_Weapons = new List< Weapon >();
        var guns = GetComponentsInChildren< Gun >();

        foreach ( var gun in guns )
        {
            // The first gun and the first bomb door found drive the reload UI. Every one found is
            // added to m_Weapons.
            if ( m_Gun == null )
            {
                m_Gun = gun;
            }

            m_Weapons.Add( gun );
        }

        var bombDoors = GetComponentsInChildren< BombDoor >();

        foreach ( var bombDoor in bombDoors )
        {
            if ( m_BombDoor == null )
            {
                m_BombDoor = bombDoor;
            }

            m_Weapons.Add( bombDoor );
            bombDoor.OwnerRef = this;
        }

        m_BombReload = FindObjectOfType< UI_BombReload >();
        m_GunReload = FindObjectOfType< UI_GunReload >();

        if ( m_GunReload != null && m_Gun != null )
        {
            // The gun UI shows infinite ammo only when the gun both has infinite ammo and ignores
            // reload.
            if ( m_Gun.HasInfiniteAmmo && m_Gun.IgnoreReload )
            {
                m_GunReload.SetInfiniteAmmo( true );
            }
            else
            {
                m_GunReload.SetInfiniteAmmo( false );
            }
        }

        // Frozen rotation and z position keep physics from spinning the plane or moving it out of
        // its plane of travel.
        MyRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
    }

    protected override void OnShutdown()
    {
        base.OnShutdown();

        if ( m_PlanePivot != null )
        {
            // The plane is a child of the pivot, so destroying the pivot destroys the plane as
            // well.
            Destroy( m_PlanePivot );
        }
    }

    public void UpdateSettings()
    {
        // The weapons OnCreate listed are found again below, so the list starts afresh.
        m_Weapons.Clear();
        var guns = GetComponentsInChildren< Gun >();

        foreach ( var gun in guns )
        {
            if ( m_Gun == null )
            {
                m_Gun = gun;
            }

            m_Weapons.Add( gun );
        }

        var bombDoors = GetComponentsInChildren< BombDoor >();

        foreach ( var bombDoor in bombDoors )
        {
            if ( m_BombDoor == null )
            {
                m_BombDoor = bombDoor;
            }

            m_Weapons.Add( bombDoor );
            bombDoor.OwnerRef = this;
        }

        if ( m_GunReload != null && m_Gun != null )
        {
            if ( m_Gun.HasInfiniteAmmo && m_Gun.IgnoreReload )
            {
                m_GunReload.SetInfiniteAmmo( true );
            }
            else
            {
                m_GunReload.SetInfiniteAmmo( false );
            }
        }

        // The pivot is created at the plane's world pose, and the plane is then zeroed under it.
        // From here on, moving or rotating the pivot moves the plane.
        m_PlanePivot = new GameObject( name + "_Pivot" );

        m_PlanePivot.transform.position = transform.position;
        m_PlanePivot.transform.rotation = transform.rotation;
        transform.parent = m_PlanePivot.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        m_PlanePivot.AddComponent< IslandShiftable >();

        // The attack buttons shown depend on which weapon kinds were found.
        var uiInGame = FindObjectOfType< UI_InGame >();

        if ( uiInGame != null )
        {
            if ( m_Gun != null && m_BombDoor != null )
            {
                uiInGame.SetAttackButtons( eUIButtons.GunBomb );
            }
            else if ( m_Gun != null )
            {
                uiInGame.SetAttackButtons( eUIButtons.Gun );
            }
            else if ( m_BombDoor != null )
            {
                uiInGame.SetAttackButtons( eUIButtons.Bomb );
            }
            else
            {
                uiInGame.SetAttackButtons( eUIButtons.None );
            }
        }
    }

    protected override void OnProcess()
    {
        base.OnProcess();

        if ( !m_SentTest )
        {
            m_SentTest = true;
        }

        // Zeroing the physics velocity and local position every frame stops collisions from
        // pushing the plane off its pivot. Position comes only from the pivot.
        MyRigidbody.velocity = Vector3.zero;
        transform.localPosition = Vector3.zero;

        if ( Input.GetKeyDown( KeyCode.K ) )
        {
            Kill();
        }

        if ( m_BombReload != null && m_BombDoor != null )
        {
            // When the bomb door reports a reset, the bomb reload indicator restarts using the
            // door's reload timer.
            if ( m_BombDoor.ResetBombReload() )
            {
                m_BombReload.Reactivate( m_BombDoor.m_BombReloadTimer );
            }
        }

        if ( m_GunReload != null && m_Gun != null )
        {
            m_GunReload.UpdateAmmo( m_Gun.ClipAmmo );

            if ( m_Gun.ResetGunReload() )
            {
                m_GunReload.Reactivate( m_Gun.ReloadDelay );
            }
        }

        // Holding Space fires. Once it is released, ResetGun runs once to clear burst state.
        if ( Input.GetKey( KeyCode.Space ) )
        {
            ShootGun();
        }
        else
        {
            ResetGun();
        }

        if ( Input.GetKey( KeyCode.LeftControl ) )
        {
            DropBomb();
        }

        if ( Input.GetKey( KeyCode.W ) )
        {
            // Throttle is clamped to 0 to 1. At a throttle speed of 1, going from idle to full
            // takes one second of holding W.
            m_EngineThrottle += m_EngineThrottleSpeed * Time.deltaTime;

            if ( m_EngineThrottle > 1.0f )
                m_EngineThrottle = 1.0f;
        }

        if ( Input.GetKey( KeyCode.S ) )
        {
            m_EngineThrottle -= m_EngineThrottleSpeed * Time.deltaTime;

            if ( m_EngineThrottle < 0.0f )
                m_EngineThrottle = 0.0f;
        }

        if ( Input.GetKey( KeyCode.A ) )
        {
            // At a rotation speed of 180, holding A for half a second adds 90 degrees to the
            // target. D subtracts by the same amount.
            m_TargetRotation += Time.deltaTime * m_RotationSpeed;
        }

        if ( Input.GetKey( KeyCode.D ) )
        {
            m_TargetRotation -= Time.deltaTime * m_RotationSpeed;
        }

        UpdateRotation();
        m_Velocity = m_PlanePivot.transform.right * Mathf.Lerp( m_EngineMinRPMSpeed, m_EngineMaxRPMSpeed, m_EngineThrottle );

        if ( PlaneHeightLimiter.Instance != null )
        {
            // pitchSlow rises from 0 at the slowdown height to 1 at the maximum height. For
            // example, with a maximum of 100 and a slowdown of 5, a pivot at y = 97.5 gets 0.5.
            float pitchSlow = Mathf.InverseLerp(
                PlaneHeightLimiter.Instance.GetUpwardsSlowdown(),
                PlaneHeightLimiter.Instance.GetMaximumHeight(),
                m_PlanePivot.transform.position.y );

            if ( m_PlanePivot.transform.position.y > PlaneHeightLimiter.Instance.GetMaximumHeight() )
            {
                pitchSlow = 1.0f;
            }

            if ( m_PlanePivot.transform.position.y < PlaneHeightLimiter.Instance.GetUpwardsSlowdown() )
            {
                pitchSlow = 0.0f;
            }

            // Only upward motion is scaled by 1 − pitchSlow, so the climb rate fades to zero at
            // the ceiling. Descending is never slowed.
            if ( m_PlanePivot.transform.position.y > PlaneHeightLimiter.Instance.GetUpwardsSlowdown() && m_Velocity.y > 0.0f )
            {
                m_Velocity.y = m_Velocity.y * ( 1.0f - pitchSlow );
            }
        }

        if ( IslandController.Instance != null )
        {
            // finalPitchSlow is 0 at or past Limit and 1 at or past Slowdown. With Limit 0 and
            // Slowdown 10, a pivot at x = 5 gets 0.5.
            float finalPitchSlow = Mathf.InverseLerp( IslandController.Instance.Limit, IslandController.Instance.Slowdown, m_PlanePivot.transform.position.x );

            if ( m_PlanePivot.transform.position.x < IslandController.Instance.Limit )
            {
                finalPitchSlow = 0.0f;
            }

            if ( m_PlanePivot.transform.position.x > IslandController.Instance.Slowdown )
            {
                finalPitchSlow = 1.0f;
            }

            // Only motion toward negative x is scaled, so it shrinks to nothing as the pivot
            // approaches Limit. Moving back toward positive x stays at full speed.
            if ( m_PlanePivot.transform.position.x < IslandController.Instance.Slowdown && m_Velocity.x < 0.0f )
            {
                m_Velocity.x = m_Velocity.x * finalPitchSlow;
            }
        }

        if ( m_AudioSource != null )
        {
            m_AudioSource.pitch = Mathf.Lerp( m_MinimumPitch, m_MaximumPitch, m_EngineThrottle );
        }
    }

    protected override void OnFixedProcess()
    {
        base.OnFixedProcess();

        if ( m_PlanePivot != null )
        {
            // Moves the pivot, and the plane follows as its child.
            m_PlanePivot.transform.position += m_Velocity * Time.fixedDeltaTime;
        }
    }

    public void RotateUp()
    {
        m_TargetRotation -= Time.deltaTime * m_RotationSpeed;
    }

    public void RotateDown()
    {
        m_TargetRotation += Time.deltaTime * m_RotationSpeed;
    }

    public void SetTargetRotation( float a_Rotation )
    {
        // Input angles are offset by 90 degrees to match the heading convention UpdateRotation
        // uses. Wrapping into range happens on the next UpdateRotation.
        m_TargetRotation = a_Rotation + 90.0f;
    }

    private void UpdateRotation()
    {
        // Each check adds or subtracts 360 only once per call.
        if ( m_TargetRotation > 360.0f )
        {
            m_TargetRotation -= 360.0f;
        }

        if ( m_TargetRotation < 0.0f )
        {
            m_TargetRotation += 360.0f;
        }

        if ( !Mathf.Approximately( m_CurrentRotation, m_TargetRotation ) )
        {
            // This is the shortest angular distance. For target 10 and current 350: |10 − 350| %
            // 360 = 340, then |340 − 180| = 160, and 180 − 160 = 20.
            float delta = 180.0f - Mathf.Abs( Mathf.Abs( m_TargetRotation - m_CurrentRotation ) % 360.0f - 180.0f );
            // The step is capped at the rotation speed multiplied by frame time, so turns happen
            // at a fixed rate.
            float rotationAmount = m_RotationSpeed * Time.deltaTime;

            if ( delta >= rotationAmount )
            {
                delta = rotationAmount;
            }

            // The direction is +1 when the shortest way is to increase the angle. For 10 versus
            // 350, the difference is −340, which falls in −360 to −180, so the direction is +1 and
            // the current angle goes 350 → 370 → 10 after wrapping.
            int direction = m_TargetRotation - m_CurrentRotation >= 0.0f && m_TargetRotation - m_CurrentRotation <= 180.0f ||
                            m_TargetRotation - m_CurrentRotation <= -180.0f && m_TargetRotation - m_CurrentRotation >= -360.0f
                ? 1
                : -1;

            m_CurrentRotation += ( direction == 1 ? delta : -delta );

            if ( m_CurrentRotation < 0.0f )
            {
                m_CurrentRotation += 360.0f;
            }

            if ( m_CurrentRotation > 360.0f )
            {
                m_CurrentRotation -= 360.0f;
            }

            // The heading is applied to the pivot as a negative rotation about z, on top of the
            // initial rotation.
            m_PlanePivot.transform.rotation = m_InitialRotation * Quaternion.AngleAxis( -m_CurrentRotation, Vector3.forward );
            float flipAngle = m_FlipAngle / 2.0f;

            // Within the window around 90, the plane rolls from upright to upside down about its
            // local x axis. With half-angle 40, a heading of 90 gives 0.5, which is halfway
            // through the roll. Near 270 the roll reverses. Outside both windows, the roll keeps
            // its last value.
            if ( m_CurrentRotation > 90.0f - flipAngle && m_CurrentRotation < 90.0f + flipAngle )
            {
                float scaledRotation = Mathf.InverseLerp( 90.0f - flipAngle, 90.0f + flipAngle, m_CurrentRotation );
                transform.localRotation = Quaternion.Lerp( Quaternion.AngleAxis( 0.0f, Vector3.right ), Quaternion.AngleAxis( -180.0f, Vector3.right ), scaledRotation );
            }

            if ( m_CurrentRotation > 270.0f - flipAngle && m_CurrentRotation < 270.0f + flipAngle )
            {
                float scaledRotation = Mathf.InverseLerp( 270.0f - flipAngle, 270.0f + flipAngle, m_CurrentRotation );
                transform.localRotation = Quaternion.Lerp( Quaternion.AngleAxis( -180.0f, Vector3.right ), Quaternion.AngleAxis( 0.0f, Vector3.right ), scaledRotation );
            }
        }
    }

    public bool IsKeyDown
    {
        get
        {
            return m_KeyDown;
        }
    }

#region Touch Control

    public void SetKeyDown( bool a_State )
    {
        m_KeyDown = a_State;
    }

    public void DropBomb()
    {
        // Fires every bomb-door weapon in the list, not only m_BombDoor.
        if ( m_Weapons != null )
        {
            foreach ( var weapon in m_Weapons )
            {
                if ( weapon.WeaponType == eWeaponType.BombDoor )
                {
                    weapon.Shoot();
                }
            }
        }
    }

    public void ShootGun()
    {
        // Firing marks the guns as needing a reset, unless the primary gun is in the middle of a
        // burst.
        if ( m_Gun != null && !m_Gun.IsBursting )
        {
            m_GunsReset = false;
        }

        if ( m_Weapons != null )
        {
            foreach ( var weapon in m_Weapons )
            {
                if ( weapon.WeaponType == eWeaponType.Gun )
                {
                    weapon.Shoot();
                }
            }
        }
    }

    public void ResetGun()
    {
        if ( m_GunsReset )
        {
            return;
        }

        m_GunsReset = true;

        if ( m_Weapons != null )
        {
            foreach ( var weapon in m_Weapons )
            {
                if ( weapon.WeaponType == eWeaponType.Gun )
                {
                    // Burst-fire guns get their burst count restored when the trigger is released.
                    var gun = weapon.GetComponent< Gun >();

                    if ( gun.UseBurstFire )
                    {
                        gun.ResetBurstAmount();
                    }
                }
            }
        }
    }

    public Vector3 Velocity
    {
        get
        {
            return m_Velocity;
        }
    }

    public void SetThrottle( float a_Pos )
    {
        // Touch input sets the throttle directly, clamped to 0 to 1 like keyboard input.
        m_EngineThrottle = a_Pos;

        if ( m_EngineThrottle > 1.0f )
            m_EngineThrottle = 1.0f;

        if ( m_EngineThrottle < 0.0f )
            m_EngineThrottle = 0.0f;
    }

#endregion Touch Control

    private void OnCollisionEnter( Collision other )
    {
        var groundLayer = LayerMask.NameToLayer( "Ground" );

        // Touching any collider on the Ground layer kills the plane.
        if ( other.collider.gameObject.layer == groundLayer )
        {
            Kill();
        }

        // Every entry whose tag matches spawns its particle at the plane's position, using the
        // prefab's own rotation.
        foreach ( var particle in m_EnvironmentParticles )
        {
            if ( other.gameObject.CompareTag( particle.m_Tag ) )
            {
                Instantiate( particle.m_Particle, transform.position, particle.m_Particle.transform.rotation );
            }
        }
    }

    /// <summary>
    /// Null until UpdateSettings creates the pivot.
    /// </summary>
    public GameObject Pivot
    {
        get
        {
            return m_PlanePivot;
        }
    }

    public void AddSpeedUpgrade( float a_Amount )
    {
        // The amount is added to a signed speed. With the default of −20, an amount of −5 gives
        // −25 and a faster top speed along the negative right axis.
        m_EngineMaxRPMSpeed += a_Amount;
    }

    public void AddManuUpgrade( float a_Amount )
    {
        // Affects both how fast A and D move the target and how far UpdateRotation turns each
        // frame.
        m_RotationSpeed += a_Amount;
    }

    public bool IsFlipping
    {
        get
        {
            // True while the target and current directions differ.
            return m_TargetDirection == m_CurrentDirection ? false : true;
        }
    }

    /// <summary>
    /// Returns the signed value used as the full-throttle end of the speed lerp.
    /// </summary>
    public float MaxSpeed
    {
        get
        {
            return m_EngineMaxRPMSpeed;
        }
    }

    public float MinSpeed
    {
        get
        {
            return m_EngineMinRPMSpeed;
        }
    }

    public float RotationSpeed
    {
        get
        {
            return m_RotationSpeed;
        }
    }
}
