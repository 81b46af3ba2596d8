/*
 * Every frame, including in the editor, copies this object's position and rotation onto the
 * assigned target; with no target it does nothing.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class Helper_TargetUpdater : MonoBehaviour 
{
	[ SerializeField ]
	private GameObject m_Target;
	
	void Update () 
	{
		if(m_Target != null)
		{
			m_Target.transform.position = gameObject.transform.position;
			m_Target.transform.rotation = gameObject.transform.rotation;
		}
	}
}
