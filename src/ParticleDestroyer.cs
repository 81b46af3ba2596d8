/*
 * Sets the inherited delay from the particle system's length and a play count, and turns off the
 * inherited flash settings.
 */
using UnityEngine;

[ RequireComponent( typeof(ParticleSystem) ) ]
public class ParticleDestroyer : DelayedDestroyer
{
	public bool m_EndFix = false;
	public int m_PlayCount = 1;

	// Use this for initialization
	void  Start ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		// For example, a 2 s system played 3 times gives 6 s, or 5.94 s with m_EndFix set.
		m_Delay = ps.duration * m_PlayCount * (m_EndFix ? 0.99f : 1.0f);

		m_ShouldFlash = false;		// Disable the flashing code
		m_FlashTime = 1000.0f;
	}
}
