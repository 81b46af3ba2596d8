/*
 * Starts loading the scene named by the static m_LevelName, falling back to a fixed name when it
 * is empty. It then widens a bar in step with load progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public static string m_LevelName = string.Empty;
    public RectTransform m_BarThing;

    private AsyncOperation m_Operation;
    private float m_FullWidth;

#region Private Methods

    private void Start()
    {
        if (m_BarThing != null)
        {
            //Zero on us!
            m_FullWidth = m_BarThing.rect.width;
            m_BarThing.sizeDelta = new Vector2(0.0f, m_BarThing.sizeDelta.y);
        }

        if (m_LevelName == string.Empty)
        {
            m_LevelName = "Mainmenuy";
        }

        m_Operation = SceneManager.LoadSceneAsync(m_LevelName);
        m_Operation.allowSceneActivation = true;
    }

    private void FixedUpdate()
    {
        if (m_BarThing != null)
        {
            m_BarThing.sizeDelta = new Vector2(m_Operation.progress * m_FullWidth, m_BarThing.sizeDelta.y);
        }
    }

#endregion
}
