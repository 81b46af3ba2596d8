/*
 * Keeps the camera following a target's x and y through a pivot object it creates, and tilts that
 * pivot as the target climbs. Start builds the pivot and, if PlaneHeightLimiter.Instance exists at
 * that moment, records a level rotation and a maximum tilt rotation. LateUpdate moves the pivot
 * after every Update has run. It then eases the pivot between those two rotations through
 * m_TiltSmoothing.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject m_FollowTarget;
	public float m_RotationSpeed = 0.4f;
	[Space]
	[ShowOnly] public float m_TargetRotation = 0f;
	[ShowOnly] public float m_CurrentRotation = 0f;
	/// <summary>
	/// Maps tilt progress 0..1 to a blend factor; both default keys have zero tangents, so the tilt
	/// eases in and out at the ends.
	/// </summary>
	public AnimationCurve m_TiltSmoothing = new AnimationCurve(new Keyframe(0f,0f,0f,0f),new Keyframe(1f,1f,0f,0f));

	private GameObject m_Pivot;
	private Quaternion m_InitialRotation = Quaternion.identity;
	private Quaternion m_MaximumRotation = Quaternion.identity;

	void Start() {
		if(m_FollowTarget != null) {
			m_Pivot = new GameObject("Camera Pivot");
			m_Pivot.transform.position = m_FollowTarget.transform.position;
            transform.parent = m_Pivot.transform;
			transform.localPosition = new Vector3 (0, 0, transform.position.z);
            if (PlaneHeightLimiter.Instance != null) {
                m_InitialRotation = m_Pivot.transform.rotation;
                // The maximum tilt is the starting rotation turned m_CameraTileAngle degrees about
                // the pivot's own x axis.
                m_MaximumRotation = m_Pivot.transform.rotation * Quaternion.AngleAxis(PlaneHeightLimiter.Instance.m_CameraTileAngle, Vector3.right);
            }
		}
	}

	void LateUpdate () {
		if(m_Pivot != null && m_FollowTarget != null) {
			Vector3 l_Position = m_Pivot.transform.position;
			l_Position.x = m_FollowTarget.transform.position.x;
			l_Position.y = m_FollowTarget.transform.position.y;
			m_Pivot.transform.position = l_Position;
            if (PlaneHeightLimiter.Instance != null) {
                if (m_Pivot.transform.position.y > PlaneHeightLimiter.Instance.GetCameraTiltHeight()) {
                    // InverseLerp clamps to 0..1: with a tilt height of 100, an end of 200 and the
                    // pivot at 150, the target is 0.5.
                    m_TargetRotation = Mathf.InverseLerp(PlaneHeightLimiter.Instance.GetCameraTiltHeight(), PlaneHeightLimiter.Instance.GetCameraTiltHeightEnd(), m_Pivot.transform.position.y);
                }
                else {
                    m_TargetRotation = 0f;
                    if (m_Pivot.transform.rotation != m_InitialRotation) {
                        // This snap is overwritten further down in the same frame while
                        // m_CurrentRotation is still above 0, so the tilt keeps easing back.
                        m_Pivot.transform.rotation = m_InitialRotation;
                    }
                }
                if (!Mathf.Approximately(m_CurrentRotation, m_TargetRotation)) {
                    // Progress moves by at most m_RotationSpeed per second; at 0.4 a full 0-to-1
                    // tilt takes 2.5 seconds.
                    m_CurrentRotation = Mathf.MoveTowards(m_CurrentRotation, m_TargetRotation, m_RotationSpeed * Time.deltaTime);
                    m_Pivot.transform.rotation = Quaternion.Lerp(m_InitialRotation, m_MaximumRotation, m_TiltSmoothing.Evaluate(m_CurrentRotation));
                }
            }
		}
	}
}
