/*
 * Finds the scene's Activatable_CameraShake once at creation and shakes it right away with m_Timer
 * and m_ShakeScale. After that, on each frame where m_Trigger is set, it clears the flag and
 * shakes the camera again.
 */
using UnityEngine;

public class Activator_CameraShake : Activator
{
	public bool m_Trigger = false;

	Activatable_CameraShake m_Camera;
	public float m_Timer = 1.0f;
	public float m_ShakeScale = 1.0f;
		
	protected override void OnCreate()
	{
		base.OnCreate();

		m_Camera = FindObjectOfType<Activatable_CameraShake>();
		if(m_Camera != null)
		{
			m_Camera.UpdateShake(m_Timer, m_ShakeScale);
			m_Camera.Activate(new cActivatableArgs(gameObject, gameObject));
		}
	}
	
	protected override void OnProcess()
	{
		base.OnProcess();
		
		if(m_Trigger == true)
		{
			m_Trigger = false;
			
			if(m_Camera != null)
			{
				m_Camera.UpdateShake(m_Timer, m_ShakeScale);
				m_Camera.Activate(new cActivatableArgs(gameObject, gameObject));
			}
		}
	}
}
