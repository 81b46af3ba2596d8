/*
 * Turns touches on this control into a steering heading. A press or drag moves the thumbstick to
 * the pointer and clamps it to a circle of radius m_Range times the canvas scale around its
 * resting position. The offset is then turned into an angle for SetTargetRotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    public GameObject m_Thumbstick;
    public float m_Range = 90.0f;
    public float m_DeadZone = 25.0f;
    [SerializeField, ShowOnly]
    private float m_Scale = 1.0f;
    private Vector3 m_StartPosition;
    private PlayerController m_Player;

    void Start()
    {
        // The scale is read from the grandparent's RectTransform, so this object needs two
        // ancestors; with m_Range 90 and a scale of 0.5, the limit is 45 units.
        m_Scale = transform.parent.parent.GetComponent<RectTransform>().localScale.x;

        if(m_Thumbstick != null)
        {
            m_StartPosition = m_Thumbstick.transform.position;
        }

        m_Player = GameController.m_PlayerController;
    }

    public void OnDrag(PointerEventData eventData)
    {
        UpdatePosition(eventData.position);
    }

    public void UpdatePosition(Vector2 a_Position)
    {
        if(m_Thumbstick != null)
        {
            m_Thumbstick.transform.position = a_Position;

            float range = m_Range * m_Scale;

            Vector3 distance = m_Thumbstick.transform.position - m_StartPosition;
            // Example: with the rest at (100, 100) and a limit of 90, a pointer at (250, 100) is
            // 150 away, so the stick is placed at (190, 100).
            if(distance.magnitude > range)
            {
                m_Thumbstick.transform.position = m_StartPosition + (m_Thumbstick.transform.position - m_StartPosition).normalized * range;
            }
        }

        if(GameController.m_PlayerController != null && m_Thumbstick != null)
        {
            // x is negated so angles run counter-clockwise from up: up gives 0, left 90 and down
            // 180, while right gives -90 from Atan2, which the first branch turns into 270.
            float x = -(m_Thumbstick.transform.position - m_StartPosition).x;
            float y = (m_Thumbstick.transform.position - m_StartPosition).y;

            // A centred stick sends nothing, which keeps the last heading.
            if(x != 0.0f || y != 0.0f)
            {
                if(x < 0.0f)
                {
                    GameController.m_PlayerController.SetTargetRotation(360.0f - Mathf.Atan2(x, y) * Mathf.Rad2Deg * -1.0f);
                }
                else
                {
                    GameController.m_PlayerController.SetTargetRotation(Mathf.Atan2(x, y) * Mathf.Rad2Deg);
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        UpdatePosition(eventData.position);
    }
}
