/*
 * Instantiates m_Object at this object's position on every activation. Each axis whose flag is set
 * gets a random angle from 0 to 360 degrees; by default only Y is set.
 */
using UnityEngine;

public class Activatable_Spawner : Activatable
{
	[SerializeField]
	[Header("Spawner")]
	private GameObject m_Object;
	
	[SerializeField]
	[Header("Rotation Offset")]
	private bool m_UseX = false;
	[SerializeField]
	private bool m_UseZ = false;
	[SerializeField]
	private bool m_UseY = true;
	
	public override void Activate(cActivatableArgs a_Args)
	{
		GameObject obj = Instantiate(m_Object, transform.position, Quaternion.Euler(m_UseX == true ? Random.Range(0.0f, 360.0f) : 0.0f, m_UseY == true ? Random.Range(0.0f, 360.0f) : 0.0f, m_UseZ == true ? Random.Range(0.0f, 360.0f) : 0.0f)) as GameObject;
		obj.transform.position = transform.position;

		// Toggles off and on the spawned object's NavMeshAgent, when it has one, so it is re-placed.
		NavMeshAgent agent = obj.GetComponent<NavMeshAgent>();
		if(agent != null)
		{
			agent.enabled = false;
			agent.enabled = true;
		}
	}
	
	public override void Deactivate()
	{
		
	}
}
