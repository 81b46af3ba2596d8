/*
 * Records the object's world rotation at Start and writes it back every frame, so the object keeps
 * that rotation even when a parent turns.
 */
using UnityEngine;

public class Helper_RotationStay : MonoBehaviour 
{
	private Quaternion m_Rotation = Quaternion.identity;
	
	// Use this for initialization
	void Start ()
	{
		m_Rotation = gameObject.transform.rotation;
	}
	
	
	// Update is called once per frame
	void  Update ()
	{	
		gameObject.transform.rotation = m_Rotation;
	}
}
