/*
 * Flips each listed GameObject's own active flag on every activation, so two activations restore
 * the starting state; a null list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Activatable_Toggle : Activatable
{
	[SerializeField]
	private List<GameObject> m_Targets;
	
	public override void Activate(cActivatableArgs a_Args)
	{
		if(m_Targets != null)
		{
			foreach(GameObject target in m_Targets)
			{
				target.SetActive(!target.activeSelf);
			}
		}
	}
	
	public override void Deactivate()
	{
		
	}
}
