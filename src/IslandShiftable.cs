/*
 * Registers the object with IslandController for its lifetime. When ShiftObject is called, it
 * moves the object left by the offset, along with any world-space particles already emitted by its
 * children.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandShiftable : MonoBehaviour
{
    public virtual void ShiftObject(float a_Offset)
    {
        //Just shift our position really.
        transform.position -= Vector3.right * a_Offset;

        //Loop through all particle systems and shift their particles as well.
        foreach (var particleSystem in m_ParticleSystems)
        {
            // Copies out the live particles, offsets each one, and writes them back; without this,
            // emitted particles would be left at their old world positions.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.particleCount];
            particleSystem.GetParticles(particles);
            for (int i = 0; i < particleSystem.particleCount; ++i)
            {
                particles[i].position -= Vector3.right * a_Offset;
            }
            particleSystem.SetParticles(particles, particles.Length);
        }
    }

#region Private Methods

    private List<ParticleSystem> m_ParticleSystems;

    private void Start()
    {
        IslandController.AddObject(this);

        m_ParticleSystems = new List<ParticleSystem>();
        var childSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (var particleSystem in childSystems)
        {
            // Local-space particles follow their transform, so only world-space systems need their
            // particles moved by hand.
            if (particleSystem.simulationSpace == ParticleSystemSimulationSpace.World)
            {
                m_ParticleSystems.Add(particleSystem);
            }
        }
    }

    private void OnDestroy()
    {
        IslandController.RemoveObject(this);
    }

#endregion
}
