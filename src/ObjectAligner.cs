/*
 * Every frame, including in the editor, places this object at the followed object's world position
 * plus a fixed offset; rotation is left alone.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class ObjectAligner : MonoBehaviour 
{
	// Object to move this object around with
 	[ SerializeField ] private GameObject m_ObjectToAlign;
	
	// Offset from the other object
	[ SerializeField ] private Vector3 m_Offset;
	
	// Update is called once per frame
	void Update () 
	{
		// Follow the other object if it is set
		if(m_ObjectToAlign != null)
		{
			gameObject.transform.position = m_ObjectToAlign.transform.position + m_Offset;
		}
	}
}
