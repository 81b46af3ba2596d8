/*
 * Pushes the object's Rigidbody once at Start, using the chosen force mode, then removes this
 * component whether or not a Rigidbody exists.
 */
using UnityEngine;

public class InitialVelocity : MonoBehaviour
{
	///////////////////////////////////////////////
	
	public Vector3 m_Velocity = Vector3.zero;
	/// <summary>
	/// Impulse divides by the body's mass; VelocityChange would ignore mass.
	/// </summary>
	public ForceMode m_Mode = ForceMode.Impulse;
	
	// Use this for initialization
	void Start ()
	{
		Rigidbody rb = GetComponent<Rigidbody>();

		if(rb != null)
		{
			rb.AddForce(m_Velocity, m_Mode);
		}

		Destroy(this);
	}
}
