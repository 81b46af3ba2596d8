/*
 * Shows a reload bar that fills over a given time and then hides itself. Reactivate shows it with
 * an empty bar. Each Update counts down and sets the bar height to the elapsed fraction of the
 * height captured in Start.
 */
using UnityEngine;

public class UI_BombReload : MonoBehaviour {
    public RectTransform m_BarThing;

    private float m_FullHeight;
    private float m_Timer;
    private float m_FullTime;

	// Use this for initialization
	void Start () {
        if (m_BarThing != null) {
            m_FullHeight = m_BarThing.rect.height;
        }

        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        m_Timer -= Time.deltaTime;

        if (m_Timer <= 0.0f) {
            gameObject.SetActive(false);
        }

        if (m_BarThing != null) {
            // For example, a 2 s reload with 1.5 s left gives 0.25 of the full height.
            m_BarThing.sizeDelta = new Vector2(m_BarThing.sizeDelta.x, (m_FullTime - m_Timer) / m_FullTime * m_FullHeight);
        }
    }

    public void Reactivate(float a_Time) {
        m_Timer = a_Time;
        m_FullTime = a_Time;
        gameObject.SetActive(true);

        m_BarThing.sizeDelta = new Vector2(m_BarThing.sizeDelta.x, 0.0f);
    }
}
