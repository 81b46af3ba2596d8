/*
 * Loads the scene named m_LevelName through Application.LoadLevel whenever activated; Deactivate
 * does nothing.
 */
using UnityEngine;

public class Activatable_LevelSwitcher : Activatable
{
	[SerializeField]
	private string m_LevelName = string.Empty;
	
	public override void Activate(cActivatableArgs a_Args)
	{
		Application.LoadLevel(m_LevelName);
	}
	
	public override void Deactivate()
	{
		
	}
}
