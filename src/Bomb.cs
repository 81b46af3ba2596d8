/*
 * Projectile that keeps one axis aligned with its Rigidbody velocity on every physics step. On its
 * first collision it spawns an undelayed Helper_Explosion, plus any environment particles whose
 * tag matches the object it hit, and then destroys itself. Subclasses extend it through the
 * OnCreate, OnProcess and OnFixedProcess hooks. Start fetches the Rigidbody before OnCreate runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bomb : MonoBehaviour
{
	/// <summary>
	/// Pairs an effect prefab with the tag of the surface it should appear on.
	/// </summary>
	[System.Serializable]
	public class cParticle
	{
		public GameObject m_Particle;
		public string m_Tag = string.Empty;
	}

	public enum eForwardDirection
	{
		Up,
		Down,
		Left,
		Right,
		Forward,
		Backward
	}

	public LayerMask m_LayerMask;

	[Space]
	public GameObject m_Explosion;
	public List<cParticle> m_EnvironmentParticles;
	
	public float m_Length = 0.2f;
	public float m_Force = 10.0f;
	public float m_Radius = 0.4f;
	public float m_Damage = 100.0f;
	/// <summary>
	/// Falls from 1 at 0 to 0 at 1 and is handed to the explosion helper on impact.
	/// </summary>
	public AnimationCurve m_DamageFalloff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));


	[Space]
	public bool m_UseVelocityAsRotation = true;
	public eForwardDirection m_ForwardDirection = eForwardDirection.Forward;

	Rigidbody m_Rigidbody;
	
	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		OnCreate();
	}
	
	void Update()
	{
		OnProcess();
	}
	
	void FixedUpdate()
	{	
		OnFixedProcess();
		
		// Points the chosen local axis along the velocity. Down, Left and Backward use the negated
		// velocity, so that side faces the direction of travel.
		if(m_UseVelocityAsRotation == true)
		{
			switch(m_ForwardDirection)
			{
				case eForwardDirection.Up: transform.up = m_Rigidbody.velocity; break;
				case eForwardDirection.Down: transform.up = -m_Rigidbody.velocity; break;
				case eForwardDirection.Left: transform.right = -m_Rigidbody.velocity; break;
				case eForwardDirection.Right: transform.right = m_Rigidbody.velocity; break;
				case eForwardDirection.Forward: transform.forward = m_Rigidbody.velocity; break;
				case eForwardDirection.Backward: transform.forward = -m_Rigidbody.velocity; break;
			}
		}
	}
	
	public virtual void OnCreate()
	{
		
	}

	public virtual void OnProcess()
	{
		
	}

	public virtual void OnFixedProcess()
	{
		
	}

	void OnCollisionEnter(Collision other)
	{
		// The explosion object has no parent, so it remains after the bomb is destroyed below; the
		// damage falloff is passed in after Initialise.
		GameObject obj = new GameObject("Explosion");
		obj.transform.position = transform.position;

		Helper_Explosion i_ExplosionHelper = obj.AddComponent<Helper_Explosion>();
		i_ExplosionHelper.Initialise(m_LayerMask, 0, m_Length, m_Force, m_Radius, m_Explosion, true);
        i_ExplosionHelper.SetDamageFalloff(m_DamageFalloff);
        i_ExplosionHelper.SetDamage(m_Damage);
		
		// Every entry whose tag matches spawns its particle, so one hit can produce several
		// effects; each effect uses its prefab's own rotation.
		foreach(cParticle item in m_EnvironmentParticles)
		{
			if(other.gameObject.CompareTag(item.m_Tag))
			{
				Instantiate(item.m_Particle, transform.position, item.m_Particle.transform.rotation);
			}
		}
		
		Destroy(gameObject);
	}
	
	public Rigidbody MyRigidbody
	{
		get{ return m_Rigidbody; }
	}
}
