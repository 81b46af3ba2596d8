/*
 * Rocks the object about m_Axis relative to its starting local rotation, with one there-and-back
 * swing every m_Length seconds. m_Rotation shapes the swing.
 */
using UnityEngine;

public class Helper_Bobtator : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float m_InitialOffset = 0;

    private float m_Timer;

	public Vector3 m_Axis = Vector3.up;

	public float m_Angle = 90.0f;

	public float m_Length = 2.0f;
	private float m_HalfLength;

	private float m_HalfAngle;

	public AnimationCurve m_Rotation = new AnimationCurve (new Keyframe[] {
		new Keyframe (0.0f, 0.0f, 0.0f, 0.0f),
		new Keyframe (1.0f, 1.0f, 0.0f, 0.0f)
	});

	private Quaternion m_InitialRotation = Quaternion.identity;

	// Use this for initialization
	void Start ()
	{
		m_InitialRotation = transform.localRotation;

		m_HalfLength = m_Length / 2.0f;

		m_HalfAngle = m_Angle / 2.0f;

        // Use initial offset to start timer within cycle
        m_Timer = m_Length * m_InitialOffset;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Add timer
        m_Timer += Time.deltaTime;

        // Check if length has passed, then rewind time
        if (m_Timer > m_Length) m_Timer -= m_Length;

        // Apply rotation
		transform.localRotation = m_InitialRotation * Quaternion.AngleAxis (GetAngle (), m_Axis);
	}

	private float GetAngle()
	{
		float animationTime = m_Timer;

		// The second half of the cycle plays the curve backwards by mirroring time about the
		// midpoint: with m_Length 2, a timer of 1.5 becomes 0.5.
		if (m_Timer > m_HalfLength) {
			animationTime = m_HalfLength - (m_Timer - m_HalfLength);
		}

		// Subtracting half the angle centres the swing on the start rotation: with 90 degrees it
		// runs from -45 to +45 and back.
		return m_Rotation.Evaluate( animationTime / m_HalfLength) * m_Angle - m_HalfAngle;
	}
}
