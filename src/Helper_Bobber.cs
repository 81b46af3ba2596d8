/*
 * Moves the object back and forth along m_Axis as a sine wave around its starting local position.
 * It completes one cycle every m_CycleTime seconds, advanced in physics steps.
 */
using UnityEngine;

public class Helper_Bobber : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    [SerializeField]
    private float m_CycleOffset;

    [SerializeField]
    private float m_HalfDistance = 100.0f;
    [SerializeField]
    private float m_CycleTime = 5.0f;
    [SerializeField]
    private Vector3 m_Axis = Vector3.up;	// Default: Up Axis

    private Vector3 m_PositionOffset = Vector3.zero;

    private float m_TwoPi = 2.0f * Mathf.PI;

    private float m_CycleTimer;

    // Use this for initialization
    void Start ()
    {
        m_PositionOffset = gameObject.transform.localPosition;
        // The offset is a fraction of a cycle: 0.25 with a 5-second cycle starts at 1.25 seconds,
        // at the top of the swing.
        m_CycleTimer += m_CycleOffset * m_CycleTime;
    }
	
	void FixedUpdate ()
    {
        m_CycleTimer += Time.fixedDeltaTime;

        // Wrapping keeps the timer between 0 and the cycle time.
        if (m_CycleTimer >= m_CycleTime) m_CycleTimer -= m_CycleTime;

        // Travel is m_HalfDistance either side of the start; the axis is used as given, so its
        // length also scales the travel.
        gameObject.transform.localPosition =
            m_Axis * (Mathf.Sin(TimeToPie()) * m_HalfDistance) + m_PositionOffset;
	}

    private float TimeToPie()
    {
        // Maps the cycle time onto 0 to 2π; Lerp clamps the fraction to 0..1.
        return Mathf.Lerp(0.0f, m_TwoPi, m_CycleTimer / m_CycleTime);
    }
}
