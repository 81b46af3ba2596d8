/*
 * Destroys every listed GameObject on activation; a null list does nothing, and Deactivate never
 * undoes the removal.
 */
using System.Collections.Generic;
using UnityEngine;

public class Activatable_Destroyer : Activatable
{
	[SerializeField]
	private List<GameObject> m_Targets;
	
	public override void Activate(cActivatableArgs a_Args)
	{
		if(m_Targets != null)
		{
			foreach(GameObject target in m_Targets)
			{
				Destroy(target);
			}
		}
	}
	
	public override void Deactivate()
	{
		
	}
}
