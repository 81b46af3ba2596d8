/*
 * After m_Delay seconds, gives the required Rigidbody a single push of m_Direction times m_Force,
 * then removes this component so the push never repeats.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Helper_ExplosionForce : MonoBehaviour
{
    [HeaderAttribute("Timing")]
    [SerializeField]
    private float m_Delay = 5.0f;
    [SerializeField]
    [ShowOnly]
    private float m_Timer = 0;

	[HeaderAttribute("Explosion")]
	[SerializeField]
	private float m_Force = 1.0f;
	[SerializeField]
	private ForceMode m_ForceMode = ForceMode.Impulse;
	[SerializeField]
	private Vector3 m_Direction = Vector3.forward;
	[SerializeField]
	private Vector3 m_Offset = Vector3.zero;

	private Rigidbody m_Rigidbody;

	// Use this for initialization
	void Start ()
	{
		// Grab the rigidbody which is required anyway
		m_Rigidbody = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
        // A delay of zero stops the timer from running, so no push happens.
        if (m_Delay != 0)
        {
            m_Timer += Time.deltaTime;

            if (m_Timer >= m_Delay)
            {
                Explode();
            }
        }
	}

    private void Explode()
    {
        // The force is applied at the object's position moved by m_Offset.
        m_Rigidbody.AddForceAtPosition(m_Direction * m_Force, transform.position + m_Offset, m_ForceMode);

        // Only this component is removed; the Rigidbody and the object remain.
        Destroy(this);
    }
}
