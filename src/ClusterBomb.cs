/*
 * A Bomb that casts a ray of length m_Distance on each OnProcess call, either straight down in
 * world space or along the direction chosen by m_ForwardDirection. When a non-trigger collider
 * passes the tag filter, the bomb bursts. Detonate spawns a random number of m_Clusterlet copies.
 * Each copy gets a velocity inside a cone around transform.forward, plus the bomb's own Rigidbody
 * velocity, and then the bomb is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClusterBomb : Bomb {

	public enum eDetectionMode {
		DistanceFromGround = 0,
		DistanceToGround,
	}

	/// <summary>
	/// An empty list accepts any object; otherwise the hit object must carry one of these tags.
	/// </summary>
	public List<string> m_AcceptedTags;
	[Header("Clusterlets")]
	public GameObject m_Clusterlet;
	[Header("Detection")]
	public ClusterBomb.eDetectionMode m_Mode = ClusterBomb.eDetectionMode.DistanceToGround;
	public float m_Distance = 10.0f;
	public float m_Spread = 40.0f;
	public float m_MinimumCount = 10.0f;
	public float m_MaximumCount = 20.0f;
	public float m_MinimumForce = 2.0f;
	public float m_MaximumForce = 8.0f;

	public override void OnProcess () {
		base.OnProcess();

		RaycastHit[] l_RayHits;

		if(m_Mode == ClusterBomb.eDetectionMode.DistanceFromGround) {
			l_RayHits = Physics.RaycastAll(transform.position, Vector3.down, m_Distance);
		}
		else {
			Vector3 l_RayDir = GetForward();
			l_RayHits = Physics.RaycastAll(transform.position, l_RayDir, m_Distance);
		}

		if(l_RayHits.Length > 0) {
			for(int i = 0; i < l_RayHits.Length; i++) {
				// Trigger colliders never set the bomb off. The first solid hit with an accepted
				// tag does, and the return makes Detonate run once per call.
				if(l_RayHits[i].collider.isTrigger) continue;
				if(IsValidObject(l_RayHits[i].collider.gameObject)) {
					Detonate();
					return;
				}
			}
		}
	}

	private void Detonate() {

		GameObject tClusterlet = null;
		Rigidbody tRigidbody = null;
		Vector3 tRandHeading;
		Rigidbody parentRB = GetComponent<Rigidbody>();

		// The count is a float, and the loop spawns its ceiling: 12.3 gives 13 clusterlets.
		float tCount = Random.Range(m_MinimumCount, m_MaximumCount);

		for(int i = 0; i < tCount; i++) {
			tRandHeading = GetRandomHeading();
			if(m_Clusterlet != null) {
				tClusterlet = Instantiate(m_Clusterlet, transform.position, Quaternion.identity) as GameObject;
				tRigidbody = tClusterlet.GetComponent<Rigidbody>();
				// Adding the parent velocity keeps the burst moving along with the bomb.
				if(tRigidbody != null) tRigidbody.velocity = (tRandHeading * Random.Range(m_MinimumForce, m_MaximumForce)) + parentRB.velocity;
			}
		}
		Destroy(gameObject);
	}
	
	private Vector3 GetRandomHeading() {
		float l_HalfSpread = m_Spread / 2.0f;
		// Yaw about up and pitch about right, each within half the spread: 40 gives up to 20
		// degrees either way around transform.forward, whatever m_ForwardDirection is.
		return Quaternion.AngleAxis(Random.Range(-l_HalfSpread,l_HalfSpread), transform.right) * Quaternion.AngleAxis(Random.Range(-l_HalfSpread,l_HalfSpread), transform.up) * transform.forward;
	}

	private Vector3 GetForward() {
		switch(m_ForwardDirection) {
			case Bomb.eForwardDirection.Up: {
				return transform.up;
			}
			case Bomb.eForwardDirection.Down: {
				return -transform.up;
			}
			case Bomb.eForwardDirection.Left: {
				return -transform.right;
			}
			case Bomb.eForwardDirection.Right: {
				return transform.right;
			}
			case Bomb.eForwardDirection.Forward: {
				return transform.forward;
			}
			case Bomb.eForwardDirection.Backward: {
				return -transform.forward;
			}
		}
		// Reached only for enum values outside the six cases above.
		return transform.forward;
	}

	private bool IsValidObject(GameObject a_GameObject) {
		if(m_AcceptedTags.Count == 0) return true;
		foreach(string tTag in m_AcceptedTags) {
			if(a_GameObject.CompareTag(tTag)) return true;
		}
		return false;
	}
}
