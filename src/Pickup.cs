/*
 * Makes a pickup that rises on its own and heals whatever picks it up. Each frame it sets its
 * Rigidbody velocity straight upward, starting at m_StartVelocity and speeding up to
 * m_MaxVelocity. When a non-trigger collider enters it, tag filters decide whether that object
 * counts. It then applies its effect to the first Entity that Helper finds on that object and
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( Rigidbody ) )]
public class Pickup : MonoBehaviour
{
	public ePickupType m_PickupType;
	public float m_Value = 10.0f;

	[ShowOnly] public float m_CurrentVelocity;
	[Space] public float m_StartVelocity = 1.0f;
	public float m_Acceleration = 2.0f;
	public float m_MaxVelocity = 8.0f;

	[HeaderAttribute( "Filtering" )]
	[SerializeField] private List< string > m_AcceptedTags;

	[SerializeField] private List< string > m_RejectedTags;

	private Rigidbody m_Rigidbody;

	private void Start()
	{
		m_Rigidbody = GetComponent< Rigidbody >();
		m_CurrentVelocity = m_StartVelocity;
	}

	private void Update()
	{
		// Once the speed equals the maximum, acceleration stops. The clamp below prevents
		// overshoot. With the defaults (1 + 2·t = 8), top speed is reached after 3.5 seconds.
		if ( !Mathf.Approximately( m_CurrentVelocity, m_MaxVelocity ) )
		{
			m_CurrentVelocity += m_Acceleration * Time.deltaTime;

			if ( m_CurrentVelocity > m_MaxVelocity )
				m_CurrentVelocity = m_MaxVelocity;
		}

		// The velocity is overwritten every frame, so gravity and collisions never change the
		// rising speed.
		m_Rigidbody.velocity = Vector3.up * m_CurrentVelocity;
	}

	private void ApplyToEntity( Entity a_Entity )
	{
		// Pickup types with no case here apply nothing, but OnTriggerEnter still destroys the
		// pickup.
		switch ( m_PickupType )
		{
			case ePickupType.Health:
				a_Entity.Heal( m_Value );
				break;
		}
	}

	private void OnTriggerEnter( Collider other )
	{
		// Trigger colliders are ignored, so only solid bodies collect the pickup.
		if ( other.isTrigger )
			return;

		if ( IsInvalidObject( other.gameObject ) )
			return;

		if ( IsRejectedObject( other.gameObject ) )
			return;

		Entity entity = Helper.GetFirstInstanceOfClass< Entity >( other.transform );

		if ( entity != null )
		{
			ApplyToEntity( entity );
			Destroy( gameObject );
		}
	}

	private bool IsInvalidObject( GameObject a_GameObject )
	{
		// An empty accepted list lets every object through. A non-empty list makes it a whitelist.
		if ( m_AcceptedTags.Count == 0 )
			return false;

		foreach ( var tag in m_AcceptedTags )
		{
			if ( a_GameObject.CompareTag( tag ) )
				return false;
		}

		return true;
	}

	private bool IsRejectedObject( GameObject a_GameObject )
	{
		// An empty rejected list rejects nothing. Otherwise, any tag match blocks collection.
		if ( m_RejectedTags.Count == 0 )
			return false;

		foreach ( var tag in m_RejectedTags )
		{
			if ( a_GameObject.CompareTag( tag ) )
				return true;
		}

		return false;
	}
}
