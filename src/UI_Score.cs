/*
 * Mirrors GameController.Score into the attached Text. Each physics step it compares the score
 * with the last value shown and rewrites the text only when they differ, using m_Format, so "D6"
 * turns 42 into "000042".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class UI_Score : MonoBehaviour
{
    [Tooltip("For Fomat Types Google: Standard Numeric Format Strings")]
    public string m_Format = "D6";

    private GameController m_GameController;
    private Text m_Text;
    /// <summary>
    /// This starts at 0, so the authored text stays until the score differs from zero.
    /// </summary>
    private int m_LastScore;

	// Use this for initialization
	void Start ()
    {
        m_GameController = FindObjectOfType<GameController>();
        m_Text = GetComponent<UnityEngine.UI.Text>();
	}

    void FixedUpdate()
    {
        if(m_Text != null && m_GameController != null)
        {
            if(m_LastScore != m_GameController.Score)
            {
                m_LastScore = (int)m_GameController.Score;
                m_Text.text = m_LastScore.ToString(m_Format);
            }
        }
    }
}
