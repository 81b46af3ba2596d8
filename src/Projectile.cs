/*
 * Moves a physics projectile, steers it, and applies hit damage, area damage and effects.
 * Initialise must run after spawning: it caches the Rigidbody that FixedUpdate uses and applies
 * the launch impulse. Each physics step can push the projectile toward a tracked Entity, and can
 * turn a chosen local axis to follow its motion. Trigger enter and exit events set and clear that
 * target. Collisions deal damage, spawn particles and, once the projectile is spent, hide and stop
 * it and set m_HasHit, which OnDestroy reads to decide on timeout effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Projectile : MonoBehaviour 
{
    public enum eForwardDirection
    {
        Up,
        Down,
        Left,
        Right,
        Forward,
        Backward,
    }

    public enum eInheritMode
    {
        None,       //No inherit
        Speed,      //Inherit speed as a value + direction
        Velocity,   //Inherit velocity (speed + direction) as applied forces
    }

    [System.Serializable]
    public class cParticle
    {
        public GameObject   m_Particle;
        public string       m_Tag = string.Empty;
    }

    [SerializeField]
	private GameObject		m_CollisionParticle;
    [SerializeField]
    private GameObject      m_TimeOutParticle;
    [SerializeField]
    private bool            m_IsReusable;
    /// <summary>
    /// Number of collisions a reusable projectile survives before it is spent; 0 means it is never
    /// spent by hits.
    /// </summary>
    [SerializeField]
    private int             m_Uses = 4;
    [SerializeField]
    [ShowOnly]
    private int             m_Used;

    [SerializeField]
    private Projectile.eInheritMode m_InheritMode;

    [Header("Speed")]
	[SerializeField]
	private float	        m_Velocity = 20.0f;
    [SerializeField]
    private bool            m_UseVelocityAsMotor;
    [SerializeField]
    private bool            m_UseVelocityFromStart = true;

    [Header("Rocket Propelled")]
    [SerializeField]
    private float           m_MotorVelocity = 20.0f;
    [Header("Rocket Detection")]
    [SerializeField]
    private List<string>    m_AcceptedTags;
    [SerializeField]
    private float           m_RotationSpeed = 180.0f;

    [Header("Damage")]
    [SerializeField]
    private float           m_InstantDamage = 1.0f;
    /// <summary>
    /// Every entry whose tag matches the collided object spawns its particle, so several matching
    /// entries each spawn one.
    /// </summary>
    public List<cParticle>  m_EnvironmentParticles;
    
    [SerializeField]
    private bool            m_UseExplosion;
    [SerializeField]
    private float		    m_ExplosionRadius = 10.0f;
    [SerializeField]
    private float		    m_ExplosionFullDamageRadius = 1.0f;

    [Space]
    public bool             m_UseVelocityAsRotation;
    public eForwardDirection m_ForwardDirection = eForwardDirection.Forward;

	private Rigidbody	    m_Rigidbody;

	private int			    m_TeamID;
	/// <summary>
	/// Set when the projectile is spent by a collision, so OnDestroy skips the timeout particle and
	/// a second explosion.
	/// </summary>
	private bool		    m_HasHit;

    private Entity          m_CurrentlyTracking;

	public float InstantDamage
	{
		get { return m_InstantDamage; }
	}

    void FixedUpdate()
    {
        if(m_UseVelocityAsMotor)
        {
            //Rotate towards enemy
            if(m_CurrentlyTracking != null)
            {
                // Turns at most m_RotationSpeed degrees per second, for example 180 * 0.02 = 3.6
                // degrees on a 0.02 s step.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(m_CurrentlyTracking.transform.position - transform.position), m_RotationSpeed * Time.fixedDeltaTime);
            }

            m_Rigidbody.AddForce(transform.forward * (m_MotorVelocity * Time.fixedDeltaTime), ForceMode.Force);
        }

        // Aligns the chosen axis with the velocity; the Down, Left and Backward cases negate the
        // velocity so that axis points against the motion.
        if(m_UseVelocityAsRotation)
        {
            //Rotate towards motion
            switch (m_ForwardDirection)
            {
                case eForwardDirection.Up:
                    transform.up = m_Rigidbody.velocity;
                    break;
                case eForwardDirection.Down:
                    transform.up = -m_Rigidbody.velocity;
                    break;
                case eForwardDirection.Left:
                    transform.right = -m_Rigidbody.velocity;
                    break;
                case eForwardDirection.Right:
                    transform.right = m_Rigidbody.velocity;
                    break;
                case eForwardDirection.Forward:
                    transform.forward = m_Rigidbody.velocity;
                    break;
                case eForwardDirection.Backward:
                    transform.forward = -m_Rigidbody.velocity;
                    break;
            }
        }
    }

	void OnDestroy()
	{
		// Only a projectile that was never spent by a collision times out with its particle and
		// explosion here.
		if(!m_HasHit)
		{
			if(m_TimeOutParticle != null)
			{
				Instantiate(m_TimeOutParticle, transform.position, transform.rotation);
			}

            if(m_UseExplosion)
            {
                DoRadialDamage();
            }
		}
	}

	void OnCollisionEnter(Collision other)
	{
		Entity	entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

		if(entity != null)
		{
			//hit an enemy
			entity.Damage(m_TeamID, m_InstantDamage);
		}
        
        // Runs on every collision, so a reusable projectile explodes on each bounce as well as on
        // its last.
        if(m_UseExplosion)
        {
            DoRadialDamage();
        }

		if(m_CollisionParticle != null)
		{
			//Particle
			Instantiate(m_CollisionParticle, transform.position, transform.rotation);
		}
        
        //Environment particles
        foreach (cParticle particle in m_EnvironmentParticles)
        {
            if(other.gameObject.CompareTag(particle.m_Tag))
            {
                // Uses the particle prefab's own rotation rather than the projectile's.
                Instantiate(particle.m_Particle, transform.position, particle.m_Particle.transform.rotation);
            }
        }

        //End
        if (m_IsReusable)
        {
            // With m_Uses = 4, hits one to three only raise the count, and the fourth hit spends
            // the projectile.
            m_Used++;

		    if(m_Uses != 0 && m_Used >= m_Uses)
		    {
                // A spent projectile is hidden, stopped and made non-colliding rather than
                // destroyed here, and any DelayedDestroyer is told to skip its finish particle.
                Light lLight = GetComponent<Light>();
                if (lLight != null)
                {
                    lLight.enabled = false;
                }

		        Renderer [] lRenderers = GetComponentsInChildren<Renderer>();
		        foreach(Renderer renderer in lRenderers)
		        {
			        renderer.enabled = false;
		        }

		        Rigidbody lRigidbody = GetComponent<Rigidbody>();
		        if(lRigidbody != null)
		        {
			        lRigidbody.velocity = Vector3.zero;
		        }

		        BoxCollider lBox = GetComponent<BoxCollider>();
		        if(lBox != null)
		        {
			        lBox.enabled = false;
		        }

		        DelayedDestroyer lDelayedDestroyer = GetComponent<DelayedDestroyer>();
		        if(lDelayedDestroyer != null)
		        {
			        lDelayedDestroyer.UseFinishParticle = false;
		        }

		        m_HasHit = true;
		    }
        }
        else
        {
		    // A non-reusable projectile is spent on its first collision with the same steps as a
		    // spent reusable one.
		    Light lLight = GetComponent<Light>();
		    if(lLight != null)
		    {
			    lLight.enabled = false;
		    }
		    
		    Renderer [] lRenderers = GetComponentsInChildren<Renderer>();
		    foreach(Renderer renderer in lRenderers)
		    {
			    renderer.enabled = false;
		    }
		    
		    Rigidbody lRigidbody = GetComponent<Rigidbody>();
		    if(lRigidbody != null)
		    {
			    lRigidbody.velocity = Vector3.zero;
		    }
		    
		    BoxCollider lBox = GetComponent<BoxCollider>();
		    if(lBox != null)
		    {
			    lBox.enabled = false;
		    }

		    DelayedDestroyer lDelayedDestroyer = GetComponent<DelayedDestroyer>();
		    if(lDelayedDestroyer != null)
		    {
			    lDelayedDestroyer.UseFinishParticle = false;
		    }
		    
		    m_HasHit = true;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (!IsValidObject(other.gameObject))
        {
            return;
        }

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        if(entity != null)
        {
            // The most recent valid Entity to enter replaces any earlier target.
            m_CurrentlyTracking = entity;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!IsValidObject(other.gameObject))
        {
            return;
        }

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        // Clears the target only when the Entity leaving is the one being tracked, so other
        // objects leaving do not drop it.
        if(entity != null && entity == m_CurrentlyTracking)
        {
            m_CurrentlyTracking = null;
        }
    }

    bool    IsValidObject(GameObject a_GameObject)
    {
        if (m_AcceptedTags.Count == 0)
        {
            return true;
        }

        foreach (string acceptedTag in m_AcceptedTags)
        {
            if (a_GameObject.CompareTag(acceptedTag))
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Launch speed along forward is m_Velocity (if m_UseVelocityFromStart) plus the inherited
	/// speed in Speed mode plus the variance. Example: m_Velocity 20, inherit (3,0,4) with
	/// magnitude 5 and variance 1 gives 26 in Speed mode. In Velocity mode the vector itself is
	/// added as a velocity change and 21 goes along forward; in None the result is 21.
	/// </summary>
	public void Initialise(int a_TeamID, Vector3 a_InheritVelocity, float a_VelocityVariance = 0.0f)
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_TeamID = a_TeamID;

        float velocity = 0.0f;
        if(m_UseVelocityFromStart)
        {
            velocity += m_Velocity;
        }
        if(m_InheritMode == eInheritMode.Speed)
        {
            velocity += a_InheritVelocity.magnitude;
        }
        if(m_InheritMode == eInheritMode.Velocity)
        {
            m_Rigidbody.AddForce(a_InheritVelocity, ForceMode.VelocityChange);
        }
        m_Rigidbody.AddForce(transform.forward * (velocity + a_VelocityVariance), ForceMode.VelocityChange);
    }

	private void DoRadialDamage()
    {
        // Area damage starts from every collider overlapping the explosion radius around the
        // projectile.
        Collider[] hits = Physics.OverlapSphere(transform.position, m_ExplosionRadius);
        foreach (Collider hit in hits)
        {
			Entity entity = Helper.GetFirstInstanceOfClass<Entity>(hit.transform);

			if(entity != null)
			{
                //Find vector length from explosion to entity
				float length = (transform.position - entity.transform.position).magnitude;
                if(length < m_ExplosionFullDamageRadius)
                {
                    //too close
                    length = m_ExplosionFullDamageRadius;
                }
                else if(length > m_ExplosionRadius)
                {
                    //too far
                    length = m_ExplosionRadius;
                }
                
                //Percentage of length of full damage to max distance
                float	percent = (length - m_ExplosionFullDamageRadius) / (m_ExplosionRadius - m_ExplosionFullDamageRadius);
                
                // Area damage peaks at 1.0 regardless of m_InstantDamage.
                entity.Damage(m_TeamID, 1.0f - percent);
			}
		}
	}
}
