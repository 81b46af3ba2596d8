/*
 * Drives an Animator from activation events. Activate fires the activate trigger, sets the
 * activate bool, or both. Deactivate does the same with the deactivate names. m_UseTrigger and
 * m_UseBool choose which of the two paths run, and any empty name is skipped.
 */
using UnityEngine;

public class Activatable_Animation : Activatable
{
	[SerializeField]
	private Animator m_AnimTarget;

	[SerializeField]
	[Space]
	private bool m_UseTrigger;
	[SerializeField]
	private string m_ActivateTriggerName = string.Empty;
	[SerializeField]
	private string m_DeactivateTriggerName = string.Empty;

	[SerializeField]
	[Space]
	private bool m_UseBool;
	[SerializeField]
	private string m_ActivateBoolName = string.Empty;
	[SerializeField]
	private string m_DeactivateBoolName = string.Empty;

	[SerializeField]
	private bool m_InvertOperation = false;

	public override void Activate(cActivatableArgs a_Args)
	{
		if (m_UseTrigger)
		{
			if (m_ActivateTriggerName != string.Empty)
				m_AnimTarget.SetTrigger(m_ActivateTriggerName);
		}

		if (m_UseBool)
		{
			// Writes true normally and false when m_InvertOperation is set; Deactivate writes the
			// opposite value to its own bool name.
			if (m_ActivateBoolName != string.Empty)
				m_AnimTarget.SetBool(m_ActivateBoolName, m_InvertOperation == true ? false : true);
		}
	}
	public override void Deactivate()
	{
		if (m_UseTrigger)
		{
			if (m_DeactivateTriggerName != string.Empty)
				m_AnimTarget.SetTrigger(m_DeactivateTriggerName);
		}

		if (m_UseBool)
		{
			if (m_DeactivateBoolName != string.Empty)
				m_AnimTarget.SetBool(m_DeactivateBoolName, m_InvertOperation == true ? true : false);
		}
	}
}
