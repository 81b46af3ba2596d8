/*
 * Drives an expanding blast over m_Duration seconds. Each physics tick it maps elapsed time
 * through curves to a radius and a damage value, resizes two ring meshes to match, and damages
 * objects found within the radius. Each GameObject is hit at most once, with the damage that
 * applies on the first tick it falls inside. With the default falloff curve, objects reached later
 * take less damage. When the time runs out, the component destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class NuclearDamageController : MonoBehaviour
{
    [ShowOnly] public float m_Timer;
    [ShowOnly] public float m_EffectiveRadius;
    [ShowOnly] public float m_EffectiveDamage;

    [Header("Explosion")]
    public float m_Duration = 10.0f;
    public float m_EndRadius = 100.0f;
    [Space]
    public float m_StartRadius = 0.0f;
    [Space]
    public float m_MaxDamage = 100.0f;

    [Space]
    public AnimationCurve m_Size = new AnimationCurve(new Keyframe(0.0f, 0.0f, 2.376781f, 2.376781f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
    public AnimationCurve m_Damage = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

    [Header("Radial Expansion")]
    public Material m_ExpansionMat;
    public Vector3 m_PositonOffset = Vector3.zero;
    public Vector3 m_RotationOffset = Vector3.zero;
    public AnimationCurve m_Alpha = new AnimationCurve(new Keyframe(0.0f, 1.0f, -0.3399256f, -0.3399256f), new Keyframe(1.0f, 0.0f, -4.143911f, -4.143911f));

    /// <summary>
    /// Objects already hit, checked before damaging so that an object with several colliders is
    /// still damaged only once.
    /// </summary>
    private List<GameObject> m_AlreadyDamaged;

    private RadialMesh m_ExpansionRing;
    private RadialMesh m_ExpansionRing2;

#region Private Methods

    private void Awake()
    {
        m_AlreadyDamaged = new List<GameObject>();

        var ring = new GameObject("ExpansionRing");
        ring.transform.parent = transform;
        ring.transform.localPosition = m_PositonOffset;
        ring.transform.localRotation = Quaternion.Euler(m_RotationOffset);

        m_ExpansionRing = ring.AddComponent<RadialMesh>();
        m_ExpansionRing.Initialise(m_StartRadius, 5.0f, 36, 0.8f, 100.0f);
        m_ExpansionRing.MeshMaterial = m_ExpansionMat;

        ring = new GameObject("ExpansionRing");
        ring.transform.parent = transform;
        ring.transform.localPosition = m_PositonOffset;
        ring.transform.localRotation = Quaternion.Euler(m_RotationOffset);

        m_ExpansionRing2 = ring.AddComponent<RadialMesh>();
        m_ExpansionRing2.Initialise(m_StartRadius, 5.0f, 36, 0.8f, 100.0f);
        m_ExpansionRing2.MeshMaterial = m_ExpansionMat;
    }

    private void FixedUpdate()
    {
        m_Timer += Time.fixedDeltaTime;

        if (m_Timer > m_Duration)
        {
            //Timer done, misson complete
            Destroy(this);
            return;
        }

        //Work out our new size
        m_EffectiveRadius = Mathf.Lerp(m_StartRadius, m_EndRadius, m_Size.Evaluate(Mathf.InverseLerp(0.0f, m_Duration, m_Timer)));
        m_EffectiveDamage = Mathf.Lerp(0.0f, m_MaxDamage, m_Damage.Evaluate(Mathf.InverseLerp(0.0f, m_Duration, m_Timer)));

        m_ExpansionRing.UpdateSize(m_EffectiveRadius, 5.0f * m_Alpha.Evaluate(Mathf.InverseLerp(0.0f, m_Duration, m_Timer)));
        m_ExpansionRing.UpdateMesh();

        // The outer ring sits 25% further out and evaluates alpha at 1.5 times the elapsed time,
        // so it reaches the curve's end after two thirds of the duration and stays there, because
        // InverseLerp clamps.
        m_ExpansionRing2.UpdateSize(m_EffectiveRadius * 1.25f, 2.0f * m_Alpha.Evaluate(Mathf.InverseLerp(0.0f, m_Duration, m_Timer * 1.5f)));
        m_ExpansionRing2.UpdateMesh();

        //Grab a list of all colliders in a radius
        Collider[] hits = Physics.OverlapSphere(transform.position, m_EffectiveRadius);

        //Go through them and see if we've damaged this guy yet
        foreach (var hit in hits)
        {
            if (!m_AlreadyDamaged.Contains(hit.gameObject))
            {
                m_AlreadyDamaged.Add(hit.gameObject);

                //Not damaged this guy yet, attempt to grab an entity
                var entity = hit.gameObject.GetComponent<Entity>();
                if (entity != null)
                {
                    //Hit him with everything!
                    entity.Damage(-1, m_EffectiveDamage);
                }
            }
        }
    }

#endregion
}
