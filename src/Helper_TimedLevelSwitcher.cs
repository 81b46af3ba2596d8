/*
 * Counts down from the set time in fixed physics steps and loads the named level once the
 * countdown reaches zero.
 */
using UnityEngine;

// Changes levels in the specified time
public class Helper_TimedLevelSwitcher: MonoBehaviour
{
	// The level to switch to
	[ SerializeField ]
	private string m_LevelName = string.Empty;
	
	// Time in seconds to wait before switching
	[ SerializeField ]
	private float m_Time = 60f;
	
	// Countdown timer
	[ ShowOnly ]
	[ SerializeField ]
	private float m_Timer = 0f;
	
	////////////////////////////////////////////////////////////////////////
		
	// Use this for initialization.
	private void Start ()
	{
		// The countdown always restarts from m_Time, so any value typed into m_Timer is
		// overwritten.
		m_Timer = m_Time;
	}
	
	////////////////////////////////////////////////////////////////////////////
	
	// Update is called once per fixed framerate frame.
	private void FixedUpdate ()
	{
		// With a 0.02 s step and m_Time of 60, the level loads after about 3000 steps.
		m_Timer -= Time.fixedDeltaTime;
		
		// If the timer is 0 or under, change the level
		if(m_Timer <= 0.0f)
		{
			Application.LoadLevel(m_LevelName);
		}
	}
	
	////////////////////////////////////////////////////////////////////////////
}
