/*
 * Weapon that drops bombs in bursts. Shoot arms a burst of m_BombsPerDrop bombs only when no burst
 * is under way and the reload has finished. Update then drops one bomb every m_BombDropDelay
 * seconds, and the last bomb starts the reload timer. Bombs take on the owner's velocity when
 * OwnerRef is set, and ResetBombReload reports each reload start once.
 */
using UnityEngine;

public class BombDoor : Weapon
{
	[Header("Bomb Settings")]
	public GameObject m_Bomb;
	
	//Properties	
	[ShowOnly]
	public int m_BombsRemainingToDrop;
	
	[ShowOnly]
	public float m_BombDropTimer;
	[ShowOnly]
	public float m_BombReloadTimer;
	
	PlayerController m_Owner;
	
	bool m_ReloadTriggered = false;

	public bool m_UseRotation = true;
	
	public int m_BombsPerDrop = 1;
	public float m_BombDropDelay = 0.4f;
	
	[Space]
	public float m_BombReloadDelay = 2.0f;

	void Start()
	{
		if(m_WeaponType == eWeaponType.None)
		{
			m_WeaponType = eWeaponType.BombDoor;
		}
	}
	
	void Update()
	{
		if(m_BombReloadTimer > 0.0f)
		{
			m_BombReloadTimer -= Time.deltaTime;
			
			if(m_BombReloadTimer < 0.0f)
			{
				m_BombReloadTimer = 0.0f;
			}
		}
		
		if(m_BombsRemainingToDrop > 0)
		{
			// A single-bomb burst drops at once, without waiting on the drop timer.
			if(m_BombsPerDrop == 1)
			{
				DropBomb();
			}
			else
			{
				// For a burst, e.g. 3 bombs with a 0.4 s delay: the first bomb drops at once
				// because the timer starts at 0, and the others follow at about 0.4 s and 0.8 s.
				if(m_BombDropTimer > 0.0f)
				{
					m_BombDropTimer -= Time.deltaTime;
					
					if(m_BombDropTimer < 0.0f)
					{
						m_BombDropTimer = 0.0f;
					}
				}
				else
				{
						DropBomb();
				}
			}
		}
	}

	public override void Shoot()
	{
		// The exact comparison holds because Update clamps the reload timer to exactly 0.
		if(m_BombReloadTimer != 0.0f)
		{
			return;
		}
		
		if(m_BombsRemainingToDrop != 0)
		{
			return;
		}
		
		m_BombsRemainingToDrop = m_BombsPerDrop;
	}
	
	void DropBomb()
	{
		GameObject obj; 

		if(m_UseRotation == true)
		{
			// Combines the door's rotation with the prefab's own rotation, so the bomb keeps its
			// authored orientation relative to the door.
			obj = Instantiate(m_Bomb, transform.position, (transform.rotation * m_Bomb.transform.rotation)) as GameObject;
		}
		else
		{
			obj = Instantiate(m_Bomb, transform.position, m_Bomb.transform.rotation) as GameObject;
		}

		Rigidbody body = obj.GetComponent<Rigidbody>();	
		if(m_Owner != null && body != null)
		{
			body.velocity = m_Owner.Velocity;
		}
		
		m_BombsRemainingToDrop --;
		m_BombDropTimer = m_BombDropDelay;
		
		// Only the last bomb of a burst starts the reload and raises the reload flag.
		if(m_BombsRemainingToDrop == 0)
		{
			m_BombDropTimer = 0.0f;
			m_BombReloadTimer = m_BombReloadDelay;
			m_ReloadTriggered = true;
		}
		
		Projectile projectile = obj.GetComponent<Projectile>();
		if(projectile != null)
		{
			int teamID = 1;
			projectile.Initialise(teamID, Vector3.zero, 0.0f);
		}
	}
	
	/// <summary>
	/// Returns whether a reload has started since the last call and clears the flag, so each reload
	/// is reported only once.
	/// </summary>
	public bool ResetBombReload()
	{
		bool value = m_ReloadTriggered;
		m_ReloadTriggered = false;
		
		return value;
	}
	
	public PlayerController OwnerRef
	{
		get{ return m_Owner; }
		set{ m_Owner = value; }
	}
}
