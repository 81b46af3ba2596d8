/*
 * Destroys its GameObject m_Delay seconds after it comes in, spawning the finish particle where it
 * stands unless UseFinishParticle has been turned off. With flashing on, the object's renderers
 * blink from m_FlashTime seconds on until it goes. The countdown runs in Update alone.
 */
using UnityEngine;

public class DelayedDestroyer : MonoBehaviour
{
	[SerializeField]
	protected float m_Delay = 5.0f;

	[Header("Flashing")]
	[SerializeField]
	protected bool m_ShouldFlash = false;
	[SerializeField]
	protected float m_FlashTime = 3.0f;

	[Header("Finish")]
	[SerializeField]
	private GameObject m_FinishParticle;

	private bool m_UseFinishParticle = true;
	private float m_Timer;

	void Update()
	{
		m_Timer += Time.deltaTime;

		if (m_ShouldFlash && m_Timer >= m_FlashTime)
		{
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
			{
				renderer.enabled = !renderer.enabled;
			}
		}

		if (m_Timer >= m_Delay)
		{
			if (m_UseFinishParticle && m_FinishParticle != null)
			{
				Instantiate(m_FinishParticle, transform.position, transform.rotation);
			}

			Destroy(gameObject);
		}
	}

	public bool UseFinishParticle
	{
		get { return m_UseFinishParticle; }
		set { m_UseFinishParticle = value; }
	}
}
