/*
 * Holds the per-barrel spawn and casing settings that Gun reads when it fires from this barrel,
 * and plays a recoil kick. ActivateRecoil starts a countdown of m_RecoilTime seconds. While the
 * countdown runs, Update moves the barrel along m_Direction from its starting local position by a
 * curve-shaped share of m_RecoilDistance. DrawHelpers draws debug lines for the spawn point, the
 * casing point and the recoil path.
 */
using UnityEngine;

public class GunBarrel : MonoBehaviour
{
    [SerializeField]
	[HeaderAttribute("Projectile")]
	[Range(-90.0f, 90.0f)]
	public float m_ProjectileAngleOffset = 0;

    [SerializeField]
    [HeaderAttribute("Casing")]
    [Range(0.0f, 30.0f)]
    public float m_CasingForce = 5.0f;
    [SerializeField]
    public Vector3 m_CasingDirection = Vector3.zero;
    [SerializeField]
    public Vector3 m_CasingOffset = Vector3.zero;

    [SerializeField]
    public Vector3 m_ProjectileSpawnOffset = Vector3.zero;

    [HeaderAttribute("Recoil")]
	public float m_RecoilDistance;
	/// <summary>
	/// Counts down from m_RecoilTime to 0 during a kick.
	/// </summary>
	public float m_RecoilTimer = 0;
	private bool m_Moving = false;
	/// <summary>
	/// Maps kick progress from 0 to 1 onto a share of the distance: it rises to full at 0.2 and
	/// eases back to 0 by 1, a fast snap out and a slow return.
	/// </summary>
	public AnimationCurve m_RecoilPos = new AnimationCurve (new Keyframe[] {
		new Keyframe (0.0f, 0.0f, 0.0f, 11.1074915f),
		new Keyframe (0.2f, 1.0f, 0.022476632f, 0.022476632f),
		new Keyframe (1.0f, 0.0f, -0.019470261f, -0.019470261f)
	});

	public float m_RecoilTime = 0.3f;

	public Vector3 m_Direction = Vector3.forward;

	private Vector3 m_InitialPosition = Vector3.zero;

	void Start ()
	{
		// Captured once; every recoil offset is measured from this position.
		m_InitialPosition = transform.localPosition;
		m_Direction.Normalize ();
	}

	void Update ()
	{
		if (m_Moving) {
			m_RecoilTimer -= Time.deltaTime;

			if (m_RecoilTimer <= 0.0f) {
				m_RecoilTimer = 0.0f;
				m_Moving = false;
			}


			// Progress is 1 minus remaining over total: with m_RecoilTime 0.3 and 0.24 left it is
			// 0.2, the curve peak, so the barrel sits at full distance. On the last frame the
			// timer is clamped to 0, giving progress 1, curve 0 and the start position.
			transform.localPosition = m_InitialPosition + (transform.localRotation * m_Direction * m_RecoilDistance * m_RecoilPos.Evaluate(1 - (m_RecoilTimer / m_RecoilTime)));
		}
	}

	public void ActivateRecoil ()
	{
		// A zero distance would move nothing, so no kick is started.
		if (m_RecoilDistance == 0.0f)
			return;

		m_Moving = true;
		m_RecoilTimer = m_RecoilTime;
	}

	public void DrawHelpers ()
	{
		float lineLength = 1.0f;

		// Draws three lines from the spawn point: forward tilted by the angle offset at length 1,
		// then right and tilted up at 0.2, matching how Gun orients projectiles.
		Debug.DrawLine (transform.TransformPoint (m_ProjectileSpawnOffset),
			transform.TransformPoint (m_ProjectileSpawnOffset) + Quaternion.AngleAxis (m_ProjectileAngleOffset, transform.right) * (transform.forward * lineLength));

		Debug.DrawLine (transform.TransformPoint (m_ProjectileSpawnOffset),
			transform.TransformPoint (m_ProjectileSpawnOffset) + (transform.right * (lineLength / 5.0f)));

		Debug.DrawLine (transform.TransformPoint (m_ProjectileSpawnOffset),
			transform.TransformPoint (m_ProjectileSpawnOffset) + Quaternion.AngleAxis (m_ProjectileAngleOffset, transform.right) * (transform.up * ((lineLength) / 5.0f)));

        // A small yellow cross, 0.2 across each axis, marks the casing point when it is not at the
        // origin.
        if (m_CasingOffset != Vector3.zero)
        {
            Debug.DrawLine(transform.TransformPoint(m_CasingOffset) + (-transform.forward * (lineLength / 10.0f)),
                transform.TransformPoint(m_CasingOffset) + (transform.forward * (lineLength / 10.0f)), Color.yellow);
            Debug.DrawLine(transform.TransformPoint(m_CasingOffset) + (-transform.right * (lineLength / 10.0f)),
                transform.TransformPoint(m_CasingOffset) + (transform.right * (lineLength / 10.0f)), Color.yellow);
            Debug.DrawLine(transform.TransformPoint(m_CasingOffset) + (-transform.up * (lineLength / 10.0f)),
                transform.TransformPoint(m_CasingOffset) + (transform.up * (lineLength / 10.0f)), Color.yellow);
        }

        Debug.DrawLine(transform.position,
            transform.position + transform.TransformDirection(m_Direction.normalized * m_RecoilDistance), Color.green);

    }
}
