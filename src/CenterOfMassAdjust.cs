/*
 * Replaces the attached Rigidbody's center of mass, in local space, with m_CenterOfMass once at
 * Start.
 */
using UnityEngine;

public class CenterOfMassAdjust : MonoBehaviour {

	public Vector3 m_CenterOfMass = Vector3.zero;

	// Use this for initialization
	void Start () {
		Rigidbody l_RigidBody = GetComponent<Rigidbody>();
		l_RigidBody.centerOfMass = m_CenterOfMass;
	}
}
