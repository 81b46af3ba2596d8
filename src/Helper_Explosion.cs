/*
 * Waits m_Delay seconds, then sets off a blast centred on the position plus m_Offset. A zero
 * m_Length blasts once; any other length repeats the blast every frame until m_Length seconds
 * pass. Either way the object can then destroy itself. Each blast pushes rigidbodies on or above
 * non-trigger colliders within m_Radius on the mask. Distance-scaled damage and the optional
 * particle effect come from the first blast only. Initialise, SetDamage and SetDamageFalloff let a
 * spawner configure it from code.
 */
using UnityEngine;

public class Helper_Explosion : MonoBehaviour
{
	[SerializeField]
	private float m_Length;
	[SerializeField]
    [ShowOnly]
	private float m_DelayTimer = 0;
    [SerializeField]
    [ShowOnly]
	private float m_LengthTimer;

	[HeaderAttribute("Timing")]
	[SerializeField]
	private float m_Delay = 1.0f;
	[SerializeField]
	private bool m_DestroySelf = true;

	[SerializeField]
	private float m_Force = 1.0f;
	[SerializeField]
	private float m_Radius = 4.0f;
	[SerializeField]
	private Vector3 m_Offset = Vector3.zero;

	[Space]
	[SerializeField]
	private float m_Damage = 100.0f;
	[SerializeField]
	private AnimationCurve m_DamageFallOff = new AnimationCurve (new Keyframe[] { new Keyframe (0.0f, 1.0f), new Keyframe (1.0f, 0.0f) });

	[HeaderAttribute("Explosion")]
	[SerializeField]
	private GameObject m_ExplosionParticle;
	[SerializeField]
	private LayerMask m_LayerMask;

	/// <summary>
	/// Set by the first Explode call; it gates the damage, the particle and a zero-length blast.
	/// </summary>
	private bool m_HasCreatedParticle;

	[SerializeField]
	private bool m_DrawRadiusAlways;

	void Update()
	{
		// The delay timer grows only while below the delay, so a delay of 0 blasts on the first
		// frame.
		if (m_DelayTimer >= m_Delay) {

			// instant explosions for length of 0
			if (m_Length == 0) {
				if (!m_HasCreatedParticle)
					Explode ();
				if (m_DestroySelf)
					Destroy (gameObject);
			}
			// length explosions for explosion like ABP
			else {
                // Blasts every frame until the length has passed; with a length of 0.5 at 60
                // frames a second, that is about 30 blasts.
                if (m_LengthTimer >= m_Length)
				{
                    if (m_DestroySelf)
                        Destroy(gameObject);
                }
                else
				    Explode ();

                m_LengthTimer += Time.deltaTime;
			}
		} else {
			m_DelayTimer += Time.deltaTime;
		}
	}

	public void Initialise(LayerMask a_Mask, float a_Delay, float a_Length, float a_Force, float a_Radius, GameObject a_ExplosionParticle = null, bool a_DestroySelf = true)
	{
		m_LayerMask = a_Mask;
		m_Delay = a_Delay;
		m_Length = a_Length;
		m_Force = a_Force;
		m_Radius = a_Radius;
		m_ExplosionParticle = a_ExplosionParticle;
		m_DestroySelf = a_DestroySelf;
	}

	public void SetDamageFalloff(AnimationCurve a_DamageFalloff)
	{
		m_DamageFallOff = a_DamageFalloff;
	}

	public void SetDamage(float a_Damage)
	{
		m_Damage = a_Damage;
	}

	private void Explode()
	{
		// Each collider is handled on its own, so an object with several colliders in range is
		// pushed and damaged once per collider.
		Collider[] hits = Physics.OverlapSphere ( transform.position + m_Offset, m_Radius, m_LayerMask);
		foreach (Collider hit in hits)
        {
            if (hit.isTrigger) continue;
			
			// The rigidbody is looked for on the collider's object first, then on its ancestors.
			Rigidbody rb = Helper.GetFirstInstanceOfClass<Rigidbody> (hit.transform);

            if (rb != null)
            {
                // AddExplosionForce weakens the push with distance from the centre out to
                // m_Radius.
                rb.AddExplosionForce(m_Force, transform.position + m_Offset, m_Radius);
            }

			Entity entity = Helper.GetFirstInstanceOfClass<Entity>(hit.transform);
			
			// Distance to the collider's transform over the radius, clamped to 0..1, picks the
			// falloff value: radius 4 at distance 1 gives 0.25, the default curve gives 0.75, and
			// 100 damage becomes 75.
			if (entity != null && !m_HasCreatedParticle)
				entity.Damage(-1, m_DamageFallOff.Evaluate( Mathf.InverseLerp( 0.0f, m_Radius, (transform.position + m_Offset - hit.transform.position).magnitude ) ) * m_Damage );
		}

        // Both branches set the flag, so the first blast always ends damage for later ones, with
        // or without a particle.
        if (m_ExplosionParticle != null && !m_HasCreatedParticle)
        {
            m_HasCreatedParticle = true;
            Instantiate(m_ExplosionParticle, transform.position, m_ExplosionParticle.transform.rotation);
        }
        else if (!m_HasCreatedParticle)
        {
            m_HasCreatedParticle = true;
        }
    }

	public Vector3 Offset
	{
		get { return m_Offset; }

		set { m_Offset = value; }
	}
}
