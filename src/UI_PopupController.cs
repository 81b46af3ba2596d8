/*
 * Animates three modal dialogs and a background blocker. Each dialog has its own state (Closed,
 * Opening, Open, Closing) and its own timer. OpenPopup and ClosePopup only set the state, and
 * Update advances any dialog that is opening or closing every frame, scaling it along the width
 * and height curves until its timer reaches the duration. The Image on this object is shown
 * whenever a popup opens and hidden when a close finishes. One stored callback lets a caller
 * attach an action that RunCallback performs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PopupController : MonoBehaviour
{
    [System.Serializable]
    public enum ePopupType
    {
        Confirmation = 0,
        Previous,
        CantAfford
    };

    [System.Serializable]
    public enum eState
    {
        Closed = 0,
        Opening,
        Open,
        Closing
    };

    [Header("Dialogs")]
    public GameObject       m_Confirmation;
    public GameObject       m_Previous;
    public GameObject       m_CantAfford;

    private eState          m_ConfirmationState;
    private eState          m_PreviousState;
    private eState          m_CantAffordState;
    private System.Action   m_ConfirmationCallback;

    private float           m_ConfirmationTimer;
    private float           m_PreviousTimer;
    private float           m_CantAffordTimer;

    private Image           m_Image;

    [Header("Animation")]
    public float            m_OpenTime = 0.7f;
    public float            m_CloseTime = 0.4f;
    /// <summary>
    /// Both curves map normalized time 0 to 1 onto a scale factor and end at key (1, 1), so a fully
    /// open dialog sits at unit scale; opening plays them forward and closing plays them backward.
    /// </summary>
    public AnimationCurve   m_WidthCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 1.456012f, 1.456012f), new Keyframe(1.0f, 1.0f));
    public AnimationCurve   m_HeightCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 2.669355f, 2.669355f), new Keyframe(0.1017852f, 0.1034016f, 0.005451298f, 0.005451298f), new Keyframe(0.7007539f, 0.19968f, 0.5987433f, 0.5987433f), new Keyframe(1.0f, 1.0f));

    // Singleton access
    public static UI_PopupController Instance = null;

    private void Start()
    {
        // Instance is assigned in Start, so code that reaches it before this Start runs sees null.
        Instance = this;

        m_Confirmation.SetActive(false);
        m_Previous.SetActive(false);
        m_CantAfford.SetActive(false);

        // The background Image must sit on this same GameObject, or GetComponent returns null and
        // the next line throws.
        m_Image = GetComponent<Image>();
        m_Image.enabled = false;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    private void Update()
    {
        // Run the opening animations for each dialog
        if(m_ConfirmationState == eState.Opening)
        {
            OpenAnim(ref m_Confirmation, ref m_ConfirmationTimer, ref m_ConfirmationState);
        }
        if(m_PreviousState == eState.Opening)
        {
            OpenAnim(ref m_Previous, ref m_PreviousTimer, ref m_PreviousState);
        }
        if(m_CantAffordState == eState.Opening)
        {
            OpenAnim(ref m_CantAfford, ref m_CantAffordTimer, ref m_CantAffordState);
        }
        
        // Run the closing animations for each dialog
        if(m_ConfirmationState == eState.Closing)
        {
            CloseAnim(ref m_Confirmation, ref m_ConfirmationTimer, ref m_ConfirmationState);
        }
        if(m_PreviousState == eState.Closing)
        {
            CloseAnim(ref m_Previous, ref m_PreviousTimer, ref m_PreviousState);
        }
        if(m_CantAffordState == eState.Closing)
        {
            CloseAnim(ref m_CantAfford, ref m_CantAffordTimer, ref m_CantAffordState);
        }
    }

    private void OpenAnim(ref GameObject a_Object, ref float a_Timer, ref eState a_State)
    {
        a_Timer += Time.deltaTime;
        // Example: with m_OpenTime 0.7, after 0.35 s both curves are read at 0.5; once the timer
        // passes 0.7 it is clamped, so the last frame reads exactly 1 and the state becomes Open.
        if(a_Timer >= m_OpenTime)
        {
            a_Timer = m_OpenTime;
            a_State = eState.Open;
        }

        a_Object.transform.localScale = new Vector3(m_WidthCurve.Evaluate(a_Timer / m_OpenTime), m_HeightCurve.Evaluate(a_Timer / m_OpenTime), 1.0f);
    }

    private void CloseAnim(ref GameObject a_Object, ref float a_Timer, ref eState a_State)
    {
        a_Timer += Time.deltaTime;
        if(a_Timer >= m_CloseTime)
        {
            a_Timer = m_CloseTime;
            a_State = eState.Closed;
            a_Object.SetActive(false);
            m_Image.enabled = false;
        }

        // Reading at 1 minus the fraction replays the opening curves in reverse: with m_CloseTime
        // 0.4, after 0.1 s they are read at 0.75, and at 0.4 s at 0, which gives zero scale.
        a_Object.transform.localScale = new Vector3(m_WidthCurve.Evaluate(1.0f - a_Timer / m_CloseTime), m_HeightCurve.Evaluate(1.0f - a_Timer / m_CloseTime), 1.0f);
    }

    public void OpenPopup(int a_Type)
    {
        // The timer and scale are reset to zero, so calling this on an open dialog replays its
        // animation; a number that matches no type opens nothing but still shows the background.
        if(a_Type == (int)ePopupType.Confirmation)
        {
            m_ConfirmationState = eState.Opening;
            m_ConfirmationTimer = 0.0f;
            m_Confirmation.transform.localScale = Vector3.zero;
            m_Confirmation.SetActive(true);
        }
        else if(a_Type == (int)ePopupType.Previous)
        {
            m_PreviousState = eState.Opening;
            m_PreviousTimer = 0.0f;
            m_Previous.transform.localScale = Vector3.zero;
            m_Previous.SetActive(true);
        }
        else if(a_Type == (int)ePopupType.CantAfford)
        {
            m_CantAffordState = eState.Opening;
            m_CantAffordTimer = 0.0f;
            m_CantAfford.transform.localScale = Vector3.zero;
            m_CantAfford.SetActive(true);
        }

        // Enable the background
        m_Image.enabled = true;
    }

    public void ClosePopup()
    {
        // Each call starts closing only the first Open dialog, in the order Confirmation,
        // Previous, CantAfford; a dialog still in its Opening state is skipped.
        if(m_ConfirmationState == eState.Open)
        {
            m_ConfirmationState = eState.Closing;
            m_ConfirmationTimer = 0.0f;
        }
        else if(m_PreviousState == eState.Open)
        {
            m_PreviousState = eState.Closing;
            m_PreviousTimer = 0.0f;
        }
        else if(m_CantAffordState == eState.Open)
        {
            m_CantAffordState = eState.Closing;
            m_CantAffordTimer = 0.0f;
        }
    }

    public void RunCallback()
    {
        // The callback is cleared after it runs, so it fires at most once per SetCallback.
        if(m_ConfirmationCallback != null)
        {
            m_ConfirmationCallback();
            m_ConfirmationCallback = null;
        }
    }

    public void SetCallback(System.Action a_Callback)
    {
        m_ConfirmationCallback = a_Callback;
    }
}
