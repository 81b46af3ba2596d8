/*
 * Shakes its own transform in the local XY plane for a set time, with a strength that fades
 * linearly to zero. Call UpdateShake to set the time and scale before Activate starts the shake.
 * When the timer runs out, X and Y snap back to 0 and Z is kept.
 */
using UnityEngine;

public class Activatable_CameraShake : Activatable
{
	private float m_Timer;
	private float m_Time;

	private float m_ShakeScale;
	private float m_ShakeScaleCurrent;

	private bool m_IsShaking = false;
		
	public override void Activate(cActivatableArgs a_Args)
	{
		m_IsShaking = true;
	}
	public override void Deactivate()
	{
		
	}

	/// <summary>
	/// Only ever lengthens the remaining time, never shortens it. A scale above the current decayed
	/// strength replaces the peak scale.
	/// </summary>
	public void UpdateShake(float a_Time, float a_Scale)
	{
		if(a_Time > m_Timer)
		{ 
			m_Timer = a_Time;
			m_Time = a_Time;
		}
		
		if(a_Scale > m_ShakeScaleCurrent)
			m_ShakeScale = a_Scale;
	}

	void FixedUpdate()
	{
		if(m_IsShaking == true)
		{
			m_Timer -= Time.fixedDeltaTime;
		
			DoRandomShakePosition();
		
			if(m_Timer <= 0.0f)
			{
				transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
				m_IsShaking = false;	
			}
		}
	}

	private void DoRandomShakePosition()
	{
		// Fades linearly from full scale to zero; e.g. m_Time 1 and m_Timer 0.25 give InverseLerp
		// 0.75, so the strength is 0.25 times m_ShakeScale.
		m_ShakeScaleCurrent = m_ShakeScale * (1.0f - Mathf.InverseLerp(m_Time, 0, m_Timer));

		Vector2 v = Random.insideUnitCircle * m_ShakeScaleCurrent;
		transform.localPosition = new Vector3(v.x, v.y, transform.localPosition.z);
	}
}
