/*
 * Spins the object around one of its local axes at a fixed rate in degrees per second. Start fills
 * a list according to the rotation mode, but FixedUpdate always rotates this object's own
 * transform, whatever the mode.
 */
using System.Collections.Generic;
using UnityEngine;

// Rotates the GameObject this script is attached to, in a specific way
public class Helper_Rotator : MonoBehaviour 
{
	///////////////////////////////////////////////////////////////////////
	
	public enum eRotationAxis { X, Y, Z }          // Axis to rotate around
	/// <summary>
	/// The mode field is private and not serialized, so it stays at its default value, SELF.
	/// </summary>
	public enum eRotationMode { SELF, ALL_CHILDREN, SPECIFIC_CHILD } // How to rotate the object
	
	///////////////////////////////////////////////////////////////////////

	// What axis to rotate around
	[ SerializeField ]
	private eRotationAxis m_RotationAxis = eRotationAxis.Y; 
	
	// Speed in degrees per second
	[ SerializeField ]
	private float m_RotationSpeed = 30f;
	
	// Mode to rotate in
	private eRotationMode m_RotationMode;

	// Objects to spin
	private List<GameObject> m_ObjectsToRotate;
	
	///////////////////////////////////////////////////////////////////////
	
	// Use this for initialization
	void Start () 
	{
		// Create this list
		m_ObjectsToRotate = new List<GameObject>();
		
		// Add the correct objects based on what mode we have set
		switch(m_RotationMode)
		{
			// SELF puts this object in the list; the other two cases add nothing.
			case eRotationMode.SELF:
				m_ObjectsToRotate.Add(gameObject);
				break;
			
			case eRotationMode.ALL_CHILDREN:
			{
				break;
			}
			
		    case eRotationMode.SPECIFIC_CHILD:
			{
				break;
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////
	
	// Called once per fixed framerate frame
	private void  FixedUpdate () 
	{
		// Each physics step turns the object by step length times speed; for example, a 0.02 s
		// step at 30 degrees per second gives 0.6 degrees per step and 30 degrees per second,
		// whatever the frame rate.
		switch(m_RotationAxis)
		{
			case eRotationAxis.X:
				transform.Rotate(Time.fixedDeltaTime * m_RotationSpeed, 0f, 0f, Space.Self);
				break;
			
			case eRotationAxis.Y:
				transform.Rotate(0f, Time.fixedDeltaTime * m_RotationSpeed,0f, Space.Self);
				break;
			
			case eRotationAxis.Z:
				transform.Rotate(0f, 0f, Time.fixedDeltaTime * m_RotationSpeed, Space.Self);
				break;
		}
	}
	
	///////////////////////////////////////////////////////////////////////
	
}
