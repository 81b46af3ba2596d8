/*
 * Shows a gun reload bar that fills over a set time and then hides itself, plus an ammo count
 * label. Reactivate resets the bar to empty and shows it, and Update fills it by the elapsed
 * fraction of the height captured in Start. UpdateAmmo rewrites the label only when the count
 * changes. SetInfiniteAmmo(true) blanks the label and makes UpdateAmmo do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GunReload : MonoBehaviour {
    public RectTransform m_BarThing;
    public Text m_Ammo;

    private float m_FullHeight;
    private float m_Timer;
    private float m_FullTime;
    private bool m_InfiniteAmmo;
    /// <summary>
    /// -1 differs from any count of zero or more, so the first UpdateAmmo always writes the label.
    /// </summary>
    private int m_LastAmmo = -1;

    // Use this for initialization
    void Start() {
        if (m_BarThing != null) {
            m_FullHeight = m_BarThing.rect.height;
        }

        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        m_Timer -= Time.deltaTime;

        if (m_Timer <= 0.0f) {
            gameObject.SetActive(false);
        }

        if (m_BarThing != null) {
            m_BarThing.sizeDelta = new Vector2(m_BarThing.sizeDelta.x, (m_FullTime - m_Timer) / m_FullTime * m_FullHeight);
        }
    }

    public void Reactivate(float a_Time) {
        m_Timer = a_Time;
        m_FullTime = a_Time;
        gameObject.SetActive(true);

        m_BarThing.sizeDelta = new Vector2(m_BarThing.sizeDelta.x, 0.0f);
    }

    public void UpdateAmmo(int a_Ammo) {
        if (m_InfiniteAmmo) {
            return;
        }

        if (m_Ammo != null) {
            if (a_Ammo != m_LastAmmo) {
                m_LastAmmo = a_Ammo;
                m_Ammo.text = m_LastAmmo.ToString();
            }
        }
    }

    public void SetInfiniteAmmo(bool a_IsInfinite) {
        m_InfiniteAmmo = a_IsInfinite;

        if (m_InfiniteAmmo) {
            if (m_Ammo != null) {
                m_Ammo.text = string.Empty;
            }
        }
    }
}
