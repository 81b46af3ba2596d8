/*
 * On each activation creates a child GameObject named Explosion and adds a Helper_Explosion to it.
 * The helper is set up with this component's layer mask, delay, length, force, radius and particle
 * prefab.
 */
using UnityEngine;

public class Activatable_Explosive : Activatable
{
	[Header("Explosion")]
	[SerializeField]
	private GameObject m_ExplosionParticle;
	[SerializeField]
	private LayerMask m_LayerMask;
	[SerializeField]
	private bool m_DrawRadiusAlways = false;

	[Header("Timing")]
	[SerializeField]
	private float m_Delay = 1.0f;
	[SerializeField]
	private float m_Length = 1.0f;

	[SerializeField]
	private float m_Force = 1.0f;
	[SerializeField]
	private float m_Radius = 4.0f;

	[SerializeField]
	private Vector3 m_Offset = Vector3.zero;

	public override void Activate(cActivatableArgs a_Args)
	{
		GameObject obj = new GameObject("Explosion");
		// Parenting before zeroing localPosition puts the helper exactly at this object's position
		// and makes it follow the object.
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		
		Helper_Explosion i_ExplosionHelper = obj.AddComponent<Helper_Explosion>();
		i_ExplosionHelper.Initialise(m_LayerMask, m_Delay, m_Length, m_Force, m_Radius, m_ExplosionParticle, true);
	}

	public override void Deactivate()
	{
		
	}
}
