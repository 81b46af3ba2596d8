/*
 * Ticking the box, also in edit mode, creates an invisible cube named "Target" at this object's
 * position and rotation.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class Helper_TargetCreator : MonoBehaviour 
{
	[ SerializeField ]
	private bool m_CreateTarget = false;
	
	void Update () 
	{
		if(m_CreateTarget)
		{
			// The flag is reset before the cube is created, so each tick makes exactly one cube.
			m_CreateTarget = false;
			
			GameObject gmTarget = GameObject.CreatePrimitive( PrimitiveType.Cube );
			
			gmTarget.GetComponent<Renderer>().enabled = false;
			gmTarget.transform.position = gameObject.transform.position;
			gmTarget.transform.rotation = gameObject.transform.rotation;
			
			gmTarget.transform.name = "Target";
		}
	}
}
