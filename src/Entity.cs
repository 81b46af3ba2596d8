/*
 * Tracks health for a scene object derived from Actor, shows hit feedback and handles its death.
 * OnCreate registers the object's objective with GameController. Damage, Heal, ResetHealth and
 * Kill change m_CurrentHealth, and OnFixedProcess shows or hides damage particles against that
 * value. OnProcess calls OnDeath once health reaches zero, and OnDeath reports the kill and score
 * to the scene's GameController, spawns death particles and marks the actor for removal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Entity : Actor
{
    [Header("Scoring")]
    [SerializeField]
    private float m_Points;

    [SerializeField]
    private eObjectiveType m_ObjectiveType = eObjectiveType.None;

    [Header("Entity")]
    [SerializeField]
    private float m_StartingHealth = 50.0f;

    [SerializeField]
    private bool m_IsInvunrable;

    [SerializeField]
    [ShowOnly]
    private float m_CurrentHealth;

    [SerializeField]
    private List<GameObject> m_DeathParticles;

    [SerializeField]
    private Vector3 m_DeathParticleOffset = Vector3.zero;

    [Header("DamageParticles")]
    [SerializeField]
    private bool m_UseDamageSquidge = true;

    [SerializeField]
    private List<cDamageParticle> m_DamageParticles;



    private Rigidbody m_RigidBody;

    private eEntityType m_EntityType;
    /// <summary>
    /// Makes OnDeath report, score and spawn particles once, even though OnProcess keeps seeing
    /// health at or below zero and Kill can also call it.
    /// </summary>
    private bool m_TriggeredDeath;

    protected override void OnCreate()
    {
        m_RigidBody = GetComponent<Rigidbody>();
        m_CurrentHealth = m_StartingHealth;

        // Hides every damage particle at the start, so that OnFixedProcess turns each one on only
        // when its health threshold is crossed.
        if (m_DamageParticles != null)
        {
            foreach(cDamageParticle particle in m_DamageParticles)
            {
                if (particle.m_Particle != null)
                {
                    particle.m_Particle.gameObject.SetActive(false);
                }
            }
        }

        // Pairs with KilledEntity in OnDeath: a Main entity adds one to the remaining count here
        // and takes one off when it dies.
        GameController.AddObjective(m_ObjectiveType);
    }

    protected override void OnProcess()
    {
        base.OnProcess();

        // Death is checked here rather than in Damage, so an entity dies on the next process call
        // after its health drops to zero or below.
        if (m_CurrentHealth <= 0.0f && !m_IsInvunrable)
        {
            OnDeath();
            return;
        }
    }

    protected override void OnFixedProcess()
    {
        base.OnFixedProcess();

        // Each particle shows while health is at or below its m_ActivateAtHealth and hides again
        // once healing lifts health above it. m_IsActive records the state, so SetActive runs only
        // on a change. For example, with a threshold of 10, health going from 50 to 8 turns the
        // particle on, and healing to 12 turns it off.
        if (m_DamageParticles != null)
        {
            foreach (cDamageParticle particle in m_DamageParticles)
            {
                if (!particle.m_IsActive)
                {
                    if (particle.m_ActivateAtHealth >= m_CurrentHealth)
                    {
                        if (particle.m_Particle != null)
                        {
                            particle.m_Particle.gameObject.SetActive(true);
                        }

                        particle.m_IsActive = true;
                    }
                }
                else if (particle.m_ActivateAtHealth < m_CurrentHealth)
                {
                    if (particle.m_Particle != null)
                    {
                        particle.m_Particle.gameObject.SetActive(false);
                    }

                    particle.m_IsActive = false;
                }
            }
        }
    }

    protected virtual void OnDeath()
    {
        if (m_TriggeredDeath)
            return;

        // Looks up the controller in the scene instead of using GameController.Instance. With no
        // controller, scoring and objective counting are skipped, but particles and removal still
        // happen.
        GameController controller = FindObjectOfType<GameController>();

        if (controller != null)
        {
            controller.KilledEntity(m_ObjectiveType);
            controller.AddScore(m_Points);
        }

        if (m_DeathParticles != null)
        {
            foreach (GameObject particle in m_DeathParticles)
            {
                // Each prefab spawns at the entity's position plus the offset, and keeps the
                // prefab's own rotation rather than the entity's.
                Instantiate(particle, transform.position + m_DeathParticleOffset, particle.transform.rotation);
            }
        }

        MarkActorForRemoval();
        m_TriggeredDeath = true;
    }

    public void Heal(float a_Amount)
    {
        // Clamped to m_StartingHealth: health 45 healed by 10 becomes 50, not 55. There is no
        // lower clamp.
        m_CurrentHealth += a_Amount;

        if (m_CurrentHealth > m_StartingHealth)
        {
            m_CurrentHealth = m_StartingHealth;
        }
    }

    public void Damage(int a_PlayerID, float a_Amount)
    {
        // do the damage
        if (m_IsInvunrable)
            return;

        m_CurrentHealth -= a_Amount;

        // An existing flash component is restarted, so repeated hits don't stack components. The
        // first hit adds one, and its Start then runs the effect.
        if (m_UseDamageSquidge)
        {
            FlashAndGrowNotJustForTheShow squidge = GetComponent<FlashAndGrowNotJustForTheShow>();

            if (squidge != null)
            {
                squidge.Restart();
            }
            else
            {
                gameObject.AddComponent<FlashAndGrowNotJustForTheShow>();
            }
        }
    }

    public void ResetHealth()
    {
        m_CurrentHealth = m_StartingHealth;
    }

    public void Kill()
    {
        if (m_IsInvunrable)
            return;

        // Zeroing health would also lead OnProcess to death, but OnDeath runs at once here;
        // m_TriggeredDeath stops a second run.
        m_CurrentHealth = 0.0f;
        OnDeath();
    }

    public eEntityType EntityType { get { return m_EntityType; } }
    public Rigidbody MyRigidbody { get { return m_RigidBody; } }
    public GameObject DeathParticle { get { return m_DeathParticles[0]; } }
    public Vector3 DeathParticleOffset { get { return m_DeathParticleOffset; } }
    public float Health { get { return m_CurrentHealth; } }
    public float MaxHealth { get { return m_StartingHealth; } }

    public bool IsInvunrable
    {
        get { return m_IsInvunrable; }
        set { m_IsInvunrable = value; }
    }

    [Serializable]
    public class cDamageParticle
    {
        public ParticleSystem m_Particle;
        [HideInInspector]
        public bool m_IsActive;
        public float m_ActivateAtHealth = 10.0f;
    }
}
