/*
 * Turns physics trigger contacts into activations. An entering object that passes the filters
 * activates the targets as invoker, and a passing object that leaves deactivates them.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Activator_Trigger : Activator
{	
	[Header("Trigger")]
	[SerializeField]
	private bool m_DoOnce = false;

	[SerializeField]
	[Header("Filtering")]
	private bool m_UseLayerMask = false;
	[SerializeField]
	private LayerMask m_LayerMask;
	[SerializeField]
	private List<string> m_Tags;
	[SerializeField]
	private List<GameObject> m_GameObjects;

	void OnTriggerEnter(Collider other)
	{
		if (IsValidObject(other.gameObject) == true)
		{
			Activate(other.gameObject);

			// Destroying the trigger object after the first valid entry means no later exit or
			// entry is ever handled.
			if (m_DoOnce == true)
				Destroy(gameObject);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (IsValidObject(other.gameObject) == true)
		{
			Deactivate();
		}
	}

	private bool IsValidObject(GameObject a_GameObject)
	{
		// With no filter set at all every object passes; otherwise passing any one filter (layer,
		// tag or listed object) is enough.
		if (m_UseLayerMask == false && m_GameObjects.Count == 0 && m_Tags.Count == 0)
		{
			return true;
		}

		if(m_UseLayerMask == true)
		if ((m_LayerMask & 1 << a_GameObject.layer) == 1 << a_GameObject.layer)
		{
			return true;
		}

		foreach (string tag in m_Tags)
		{
			if (a_GameObject.CompareTag(tag))
			{
				return true;
			}
		}

		foreach (GameObject go in m_GameObjects)
		{
			if (a_GameObject == go)
			{
				return true;
			}
		}

		return false;
	}
}
