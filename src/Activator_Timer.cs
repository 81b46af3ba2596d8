/*
 * Activates its targets every m_ActivateTime seconds, or after a random span between m_MinimumTime
 * and m_MaximumTime. It stops once it has fired m_TimesToActivate times, and a count of 0 means it
 * never stops. The first countdown is rolled in OnCreate and re-rolled after each firing.
 */
using UnityEngine;

public class Activator_Timer : Activator
{
	[ShowOnly]
	[SerializeField]
	float m_ActivateTimer;

	[SerializeField]
	[ShowOnly]
	int m_TimesActivated;

		
	[Header("Randomness")]
	[SerializeField]
	bool m_UseRandomTimer;
	[Space]
	[SerializeField]
	bool m_UseRandomCount;


	[Header("Timer")]
	[SerializeField]
	float m_ActivateTime = 2.0f;

	[Header("Execution")]
	[SerializeField]
	int m_TimesToActivate = 1;

	[SerializeField]
	float m_MinimumTime = 1.0f;
	[SerializeField]
	float m_MaximumTime = 3.0f;

	[SerializeField]
	int m_MinimumCount = 1;
	[SerializeField]
	int m_MaximumCount = 3;

	protected override void OnCreate()
	{
		base.OnCreate();

		m_ActivateTimer = m_UseRandomTimer == true ? (Random.Range(m_MinimumTime, m_MaximumTime)) : (m_ActivateTime);

		if(m_UseRandomCount == true)
		{
			// Integer Random.Range excludes the maximum, so the defaults 1 and 3 give either 1 or
			// 2 activations.
			m_TimesToActivate = Random.Range(m_MinimumCount, m_MaximumCount);
		}
	}

	protected override void OnProcess()
	{
		base.OnProcess();

		if(m_TimesToActivate != 0)
		{
			if(m_TimesActivated >= m_TimesToActivate)
			{
				return;
			}
		}

		// The timer is checked before it is decreased, so with m_ActivateTime 2 the first
		// activation comes on the first frame after about 2 seconds have passed.
		if(m_ActivateTimer <= 0.0f)
		{
			Activate(gameObject);
			m_ActivateTimer = m_UseRandomTimer == true ? (Random.Range(m_MinimumTime, m_MaximumTime)) : (m_ActivateTime);
			m_TimesActivated ++;
		}
		else
		{
			m_ActivateTimer -= Time.deltaTime;
		}
	}
}
