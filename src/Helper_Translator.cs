/*
 * Animates the object's world position, rotation or both from start values to end values over
 * m_TransitionTime seconds. Each channel is eased by its own AnimationCurve, sampled at elapsed
 * time divided by transition time. Other code sets everything through the properties and may
 * register a callback. The callback fires once when the time has run out, and the component can
 * then remove itself.
 */
using System;
using UnityEngine;

// Translates/Rotates the GameObject this script is attached to
public class Helper_Translator : MonoBehaviour
{
	[ SerializeField ]
	private bool m_DeleteScriptWhenFinished;
	
	[ SerializeField ] [ Header("Position") ]
	private bool m_UsePosition = true;
	
	[ SerializeField ]
	private Vector3 m_StartLocation;
	
	[ SerializeField ]
	private Vector3 m_EndLocation;

	[ SerializeField ]
	private AnimationCurve m_PosTransition;
	
	/////////////////////////////////////////////////////
	
	[ SerializeField ] [ Header("Rotation") ]
	private bool m_UseRotation;
	
	[ SerializeField ]
	private Quaternion m_StartRotation;
	
	[ SerializeField ]
	private Quaternion m_EndRotation;
	
	[ SerializeField ]
	private AnimationCurve m_RotTransition;

	/////////////////////////////////////////////////////
	
	[ SerializeField ]
	private float m_TransitionTime = 0.5f;
	/// <summary>
	/// Starts at zero and is never reset, so one component plays its transition only once.
	/// </summary>
	private float m_TransitionTimer;

	/// <summary>
	/// Update keeps running after the end, and this flag keeps the completion block from running
	/// again.
	/// </summary>
	private bool m_IsFinished;
	
	// Callback for when we finish
	private Action m_CompletionAction;
	
	//////////////////////////////////////////////////////////
	
    // Update is called once per frame
    private void  Update ()
    {	
		// For example, with a transition time of 0.5 s, after 0.25 s both curves are sampled at
		// 0.5.
		m_TransitionTimer += Time.deltaTime;
		
		// Position
	   	if(m_UsePosition)
		{
			// Vector3.Lerp clamps its factor to 0..1, so curve values outside that range hold the
			// object at the start or end location; past the end, the position is still written
			// every frame.
			gameObject.transform.position = Vector3.Lerp(
				m_StartLocation, m_EndLocation, m_PosTransition.Evaluate(m_TransitionTimer/m_TransitionTime));
		}
		
		/////////////////////////////////////
		
		// Rotation
		if(m_UseRotation)
		{
			// Quaternion.Lerp also clamps its factor and returns a normalized rotation, so the
			// same holding rule applies here.
			gameObject.transform.rotation = Quaternion.Lerp(
				m_StartRotation, m_EndRotation, m_RotTransition.Evaluate(m_TransitionTimer/m_TransitionTime));
		}
		
		/////////////////////////////////////
		
		// Check for completion
		if(m_TransitionTimer >= m_TransitionTime && m_IsFinished == false)
		{
			// Set before the callback runs, so a callback that triggers another Update cannot fire
			// the completion twice.
			m_IsFinished = true;
			
			// Fire off the completion function we have stored, if available
			if(m_CompletionAction != null)
			{
				// The callback runs before any self-removal, so it can still read this component's
				// properties.
				m_CompletionAction();
			}
			
			// Destroy ourselves if we are finished
			if(m_DeleteScriptWhenFinished)
			{
				// Removes only this component, at the end of the frame; the GameObject stays at
				// its final pose.
				Destroy(this);
			}
		}
	}
	
	// Set the completion function, is it is called on completion
	public void SetCompletionFunction(Action a_Action)
	{
		// Replaces any earlier callback; passing null turns completion notification off.
		m_CompletionAction = a_Action;
	}
	
	////////////////////////////////////////////////////////
	// Getters & Setters
	public float TransitionTime
	{
		get{ return m_TransitionTime; }
		set{ m_TransitionTime = value; }
	}
	
	public bool DeleteScriptWhenFinished
	{
		get{ return m_DeleteScriptWhenFinished; }
		set{ m_DeleteScriptWhenFinished = value; }
	}
	
	public bool UsePosition
	{
		get{ return m_UsePosition; }
		set{ m_UsePosition = value; }
	}
	
	public Vector3 StartLocation
	{
		get{ return m_StartLocation; }
		set{ m_StartLocation = value; }
	}
	
	public Vector3 EndLocation
	{
		get{ return m_EndLocation; }
		set{ m_EndLocation = value; }
	}
	
	public AnimationCurve PosTransition
	{
		get{ return m_PosTransition; }
		set{ m_PosTransition = value; }
	}
	
	public bool UseRotation
	{
		get{ return m_UseRotation; }
		set{ m_UseRotation = value; }
	}
	
	public Quaternion StartRotation
	{
		get{ return m_StartRotation; }
		set{ m_StartRotation = value; }
	}
	
	public Quaternion EndRotation
	{
		get{ return m_EndRotation; }
		set{ m_EndRotation = value; }
	}
	
	public AnimationCurve RotTransition
	{
		get{ return m_RotTransition; }
		set{ m_RotTransition = value; }
	}
}
