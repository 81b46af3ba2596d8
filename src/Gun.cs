/*
 * Turns trigger pulls into projectiles and casings, with clip and reserve ammo, timed reloads,
 * optional burst fire and an optional forward line-of-sight test. Shoot checks the burst cap, the
 * ammo, the line-of-sight raycast and the fire timer, in that order, before calling Fire. Fire
 * spends one clip round and spawns projectiles and casings from the gun itself or from its
 * barrels. Update advances the fire and reload timers every frame, keeps auto-fire and unfinished
 * bursts going by calling Shoot, and starts a reload when a finished burst leaves the clip empty.
 * Reload waits out ReloadDelay, then ReloadClip moves reserve ammo into the clip.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Gun : Weapon
{
    [SerializeField]
    private int m_ProjectilesPerShot = 1;

	[HeaderAttribute("Gun Settings")]
	[SerializeField]
	private float m_FireRate;
	[SerializeField]
	private float m_ReloadDelay;

	/// <summary>
	/// Reserve ammo held outside the clip; ReloadClip drains it into m_ClipAmmo.
	/// </summary>
	[SerializeField]
	private int m_CurrentAmmo;
	[SerializeField]
	private int m_ClipSize;
	/// <summary>
	/// Rounds left in the clip; Fire spends one per shot and Shoot only fires while this is above
	/// zero.
	/// </summary>
	[SerializeField]
	private int m_ClipAmmo;

	/// <summary>
	/// When set, ReloadClip refills the clip without touching the reserve, and Shoot never stops
	/// for an empty reserve.
	/// </summary>
	[SerializeField]
	private bool m_IgnoreAmmo;
	/// <summary>
	/// When set, Shoot refills an empty clip at once instead of starting the timed Reload.
	/// </summary>
	[SerializeField]
	private bool m_IgnoreReload;
	[SerializeField]
	private bool m_AutoFire;

	[HeaderAttribute("Burst Fire")]
	[SerializeField]
	private bool m_UseBurstFire;
	/// <summary>
	/// Set by Shoot; while it is true, Update keeps calling Shoot until m_ProjectilesPerBurst
	/// rounds have gone.
	/// </summary>
	[SerializeField]
	[ShowOnly]
	private bool m_IsBursting;
	[SerializeField]
	private int m_ProjectilesPerBurst = 3;
	[ShowOnly]
	[SerializeField]
	private int m_ProjectilesUsedInBurst;
	/// <summary>
	/// Set by ResetBurstAmount; a full burst is cleared in Update only after this is set, so a new
	/// burst cannot start until a caller asks for one.
	/// </summary>
	private bool m_ResetBurst;

	/// <summary>
	/// Synchronous fires every barrel on each shot; RoundRobin fires one barrel per shot and moves
	/// m_NextBarrel on to the next.
	/// </summary>
	internal enum eBarrelMode
	{
		Synchronous,
		RoundRobin
	}
	[HeaderAttribute("Barrel Settings")]
	[SerializeField]
	private eBarrelMode m_BarrelMode;

	[SerializeField]
	private List<GunBarrel> m_Barrels;
	/// <summary>
	/// Index into m_Barrels of the barrel the next round-robin shot uses; it wraps back to 0.
	/// </summary>
	[SerializeField]
	[ShowOnly]
	private int m_NextBarrel;

	[HeaderAttribute("Projectile Settings")]
	[SerializeField]
	private GameObject m_Projectile;
	[SerializeField]
	private Vector3 m_ProjectileSpawnOffset = Vector3.zero;
	[SerializeField] 
	[Range(-90.0f, 90.0f)]
	private float m_ProjectileAngleOffset = 0;
	/// <summary>
	/// Spread width that GetRandomHeading turns into a random direction.
	/// </summary>
	[SerializeField]
    [Range(0, 360)]
	private float m_ProjectileVariance = 5.0f;

    [HeaderAttribute("Casing Settings")]
    [SerializeField]
    private GameObject m_Casing;
    [SerializeField]
    private int m_CasingsPerShot = 1;
    [SerializeField]
    [Range(0.0f, 30.0f)]
    private float m_CasingForce = 5.0f;
    [SerializeField]
    private Vector3 m_CasingDirection = Vector3.zero;
    [SerializeField]
    private Vector3 m_CasingOffset = Vector3.zero;

    [HeaderAttribute("Sounds")]
	[SerializeField]
	private List<AudioClip> m_ShotSound;
	[SerializeField]
	private List<AudioClip> m_ReloadingSound;
	[SerializeField]
	private List<AudioClip> m_RecoilSound;
	private AudioSource m_AudioSource;

	private bool m_IsReloading;

	/// <summary>
	/// Seconds since the last shot; a shot needs it to have reached m_FireRate.
	/// </summary>
	private float m_FireTimer;
	private float m_ReloadTimer;

	/// <summary>
	/// Passed to every spawned Projectile; Initialise and ChangeOwner both set it.
	/// </summary>
	private int m_TeamID;

	private bool m_LineOfSightCheck;

	/// <summary>
	/// Latched true whenever a timed reload starts and held until ResetGunReload reads it.
	/// </summary>
	private bool m_ReloadTriggered;

	/// <summary>
	/// Default range of the line-of-sight ray; Start replaces it with a SphereCollider's radius
	/// when one is present.
	/// </summary>
	private float m_RayCastCheckDistance = 10.0f;

	private void Start()
	{
		if (m_WeaponType == eWeaponType.None)
			m_WeaponType = eWeaponType.Gun;

		m_AudioSource = GetComponent<AudioSource>();
		if (m_AudioSource == null)
			m_AudioSource = gameObject.AddComponent<AudioSource>();

		SphereCollider col = GetComponent<SphereCollider>();

		if (col != null)
			m_RayCastCheckDistance = col.radius;

		// With both ammo and reload ignored, each instant refill in Shoot loads exactly one round.
		if (m_IgnoreAmmo && m_IgnoreReload) {
			m_ClipSize = 1;
		}
	}

	private void Update()
	{
		// Growth stops once the timer reaches the fire rate, so the timer stays bounded while the
		// gun sits idle.
		if (m_FireTimer < m_FireRate)
			m_FireTimer += Time.deltaTime;
		
		if (m_IsReloading)
        {
			Reload();
        }

		if (m_AutoFire)
			Shoot();

		// Until m_ProjectilesPerBurst rounds are used, each frame calls Shoot again, still limited
		// by the fire rate; a full burst then waits for ResetBurstAmount.
		if (m_IsBursting)
        {
		    if (m_ProjectilesUsedInBurst >= m_ProjectilesPerBurst)
            {
                if (m_ResetBurst)
		        {
		            m_ProjectilesUsedInBurst = 0;
		            m_IsBursting = false;
		            m_ResetBurst = false;

		            // A burst that emptied the clip starts the timed reload here, the same steps
		            // as in Shoot but without the reload sound.
		            if (m_ClipAmmo <= 0)
		            {

						m_IsReloading = true;
						m_ReloadTriggered = true;
						m_ReloadTimer = 0.0f;
						Reload();
		            }
		        }
		    }
		    else
		    {
		        Shoot();
		    }
        }
    }

    public void Initialise (int a_TeamID)
    {
		m_TeamID = a_TeamID;
    }

	public override void Shoot()
	{
		// A burst that has used its quota turns away extra calls; while reloading, the cap is
		// skipped and the empty-clip branch below handles the call.
		if (m_UseBurstFire && !m_IsReloading)
        {
		    m_IsBursting = true;

		    if (m_ProjectilesUsedInBurst >= m_ProjectilesPerBurst)
			    return;
        }

        // With clip and reserve both empty there is nothing to fire or reload from, unless ammo is
        // ignored.
        if (m_ClipAmmo == 0 && m_CurrentAmmo == 0 && !m_IgnoreAmmo)
			return;

		// If the Line of Sight check is being done, this commits the check here
		if (m_LineOfSightCheck)
		{
			// RaycastAll returns hits in no set order, so every hit is tested, and any one
			// blocking collider stops the shot.
			RaycastHit[] hits = Physics.RaycastAll (transform.position, transform.forward, m_RayCastCheckDistance);

			// If there are hits present
			if (hits.Length > 0)
			{
				// Check all hits found
				for (int i = 0; i < hits.Length; ++i)
				{
					// Ignore any trigger colliders
					if (hits [i].collider.isTrigger)
						continue;

					// If a solid object IS found (that is NOT a player), then don't shoot
					if (!hits[i].collider.gameObject.CompareTag("Player"))
						return;
				}
			}
		}

		// Example: with m_FireRate 0.2 at 60 frames a second, a held trigger fires about once
		// every 12 frames.
		if (m_ClipAmmo > 0) {
			if (m_FireTimer >= m_FireRate) {
				Fire();
				m_FireTimer = 0.0f;
			}
		} else if (!m_IsReloading) {
			if (m_IgnoreReload) {
				ReloadClip ();
			}
            else
            {
				m_IsReloading = true;
				m_ReloadTriggered = true;
				m_ReloadTimer = 0.0f;
				// Calling Reload at once counts this frame's time; with a zero ReloadDelay the
				// clip refills inside this call.
				Reload();

				if (m_ReloadingSound != null && m_ReloadingSound.Count > 0)
					m_AudioSource.PlayOneShot(m_ReloadingSound[UnityEngine.Random.Range(0, m_ReloadingSound.Count)]);
			}
		}
	}

	private void Fire()
	{
		// One round is spent per Fire, however many barrels or projectiles it spawns: two
		// synchronous barrels with 3 projectiles per shot give 6 projectiles for one round.
		--m_ClipAmmo;

		// Increase the burst amount used
		if (m_UseBurstFire)
            m_ProjectilesUsedInBurst++;

        // Play shooting sound
        if (m_ShotSound != null && m_ShotSound.Count > 0)
			m_AudioSource.PlayOneShot(m_ShotSound[UnityEngine.Random.Range(0, m_ShotSound.Count)]);
		
		// Play recoil sound
		if (m_RecoilSound != null && m_RecoilSound.Count > 0)
			m_AudioSource.PlayOneShot(m_RecoilSound[UnityEngine.Random.Range(0, m_RecoilSound.Count)]);

		// If no barrels are present, fire off from the default position
		if (m_Barrels == null ||
			m_Barrels.Count == 0)
		{
            CreateProjectiles(transform, m_ProjectileSpawnOffset, m_ProjectileAngleOffset, m_CasingOffset, m_CasingForce, m_CasingDirection);
		}
		// ELSE, fire off according to barrel mode
		else
		{
			switch (m_BarrelMode)
			{
			case eBarrelMode.Synchronous:
				
                // For every barrel present, fire a projectile and activate recoil
				foreach (GunBarrel barrel in m_Barrels)
				{
					CreateProjectiles(barrel.transform, barrel.m_ProjectileSpawnOffset, barrel.m_ProjectileAngleOffset, barrel.m_CasingOffset, barrel.m_CasingForce, barrel.m_CasingDirection);
                    barrel.ActivateRecoil();
				}

				break;
			case eBarrelMode.RoundRobin:

                // Create projectile from the next barrel
                // & activate recoil
				CreateProjectiles(m_Barrels[m_NextBarrel].transform, m_Barrels[m_NextBarrel].m_ProjectileSpawnOffset, m_Barrels[m_NextBarrel].m_ProjectileAngleOffset, m_Barrels[m_NextBarrel].m_CasingOffset, m_Barrels[m_NextBarrel].m_CasingForce, m_Barrels[m_NextBarrel].m_CasingDirection);
				m_Barrels[m_NextBarrel].ActivateRecoil();

				// With 3 barrels the index runs 0, 1, 2, 0.
				++m_NextBarrel;
				if (m_NextBarrel >= m_Barrels.Count)
					m_NextBarrel = 0;

				break;
			}
		}
    }

    /// <summary>
    /// Spawns m_ProjectilesPerShot projectiles and m_CasingsPerShot casings, placing both at
    /// offsets taken in a_Target's local space.
    /// </summary>
    private void CreateProjectiles(Transform a_Target, Vector3 a_ProjectileOffset, float a_ProjectAngleOffset, Vector3 a_CasingLocation, float a_CasingForce, Vector3 a_CasingDirection)
    {
        // If a projectile has been defined...
        if (m_Projectile != null)
        {
            // For every projectile that needs to be fired off this trigger
            for (int i = 0; i < m_ProjectilesPerShot; ++i)
            {
                GameObject projectileObj = Instantiate(m_Projectile);
                projectileObj.transform.position = a_Target.TransformPoint(a_ProjectileOffset);
                Vector3 heading = GetRandomHeading();
                // The random local heading is turned by the target's rotation, then tilted about
                // the target's right axis by the angle offset.
                projectileObj.transform.rotation = Quaternion.AngleAxis(a_ProjectAngleOffset, a_Target.right) * (a_Target.rotation * Quaternion.LookRotation(heading));

                // The velocity of a PlayerController found anywhere under the barrel's root object
                // is handed to the projectile; without one, the projectile gets zero.
                PlayerController pc = Helper.GetTopMostParent(a_Target).gameObject.GetComponentInChildren<PlayerController>();
                Projectile projectile = projectileObj.GetComponent<Projectile>();

                if (projectile != null)
                {
                    if (pc != null)
                    {
                        projectile.Initialise(m_TeamID, pc.Velocity, 0.0f);
                    }
                    else 
                    {
                        projectile.Initialise(m_TeamID, Vector3.zero, 0.0f);
                    }
                        
                }
            }
        }

        // If a casing object is defined...
        if (m_Casing != null)
        {
            // Spawn X in amount of casings per shot.
            for (int i = 0; i < m_CasingsPerShot; ++i)
            {
                GameObject casingObj = Instantiate(m_Casing);
                casingObj.transform.position = a_Target.TransformPoint(a_CasingLocation);

                Rigidbody rb = casingObj.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    // The impulse is the direction scaled by the force, in world space; the
                    // default zero direction gives no push.
                    rb.AddForce(a_CasingDirection * a_CasingForce, ForceMode.Impulse);
                }
            }

        }
    }

    /// <summary>
    /// x and y are each uniform within plus or minus half the variance, over 90; z is 1 minus up to
    /// variance over 180. With variance 5, x and y fall within ±0.028 and z within 0.972 to 1. With
    /// variance 0, the heading is straight ahead.
    /// </summary>
    private Vector3 GetRandomHeading()
	{
		float halfVariance = m_ProjectileVariance / 2.0f;
		return new Vector3 ((UnityEngine.Random.Range(0.0f, m_ProjectileVariance) - halfVariance) / 90.0f, (UnityEngine.Random.Range(0.0f, m_ProjectileVariance) - halfVariance) /90.0f, 1 - UnityEngine.Random.Range (0.0f, m_ProjectileVariance) / 180.0f );
	}

	private void Reload()
	{
		// Called every frame while m_IsReloading is set; the timer was zeroed when the reload
		// began.
		m_ReloadTimer += Time.deltaTime;

		if (m_ReloadTimer >= m_ReloadDelay) {
			ReloadClip ();
			m_IsReloading = false;
		}
	}

	/// <summary>
	/// Sets the clip rather than adding to it, since callers only reach it with an empty clip. With
	/// clip size 10: a reserve of 25 gives clip 10 and reserve 15, and a reserve of 4 gives clip 4
	/// and reserve 0.
	/// </summary>
	private void ReloadClip()
	{
		if (m_IgnoreAmmo) {
			m_ClipAmmo = m_ClipSize;
		} else if (m_CurrentAmmo < m_ClipSize) {
			m_ClipAmmo = m_CurrentAmmo;
			m_CurrentAmmo = 0;
        } else {
			m_ClipAmmo = m_ClipSize;
			m_CurrentAmmo -= m_ClipSize;
		}
	}

	public void ChangeOwner(int a_PlayerID)
    {
        m_TeamID = a_PlayerID;
    }

    public void ResetBurstAmount()
    {
        m_ResetBurst = true;
    }

    /// <summary>
    /// Reads and clears the flag, so each triggered reload is reported once.
    /// </summary>
    public bool ResetGunReload()
    {
        bool result = m_ReloadTriggered;

        m_ReloadTriggered = false;

        return result;
    }

    public bool IsBursting
    {
        get { return m_IsBursting; }
    }

	public bool RequireLineOfSight
	{
		get { return m_LineOfSightCheck; }
		set { m_LineOfSightCheck = value; }
	}

	public float ReloadDelay
	{
		get { return m_ReloadDelay; }
	}
	public int ClipAmmo
	{
		get { return m_ClipAmmo; }
	}
	public bool HasInfiniteAmmo
	{
		get { return m_IgnoreAmmo; }
	}
	public bool IgnoreReload
	{
		get { return m_IgnoreReload; }
	}
	public bool UseBurstFire
	{
		get { return m_UseBurstFire; }
	}
}
