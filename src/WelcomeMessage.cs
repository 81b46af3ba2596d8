/*
 * Shows a welcome panel only on the first run: that run's Start stores a PlayerPrefs flag, and
 * every later run hides the object at once.
 */
using UnityEngine;

public class WelcomeMessage : MonoBehaviour
{
    private void Start()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("WelcomeMessage")))
        {
            // First time playing, show the welcome message
            PlayerPrefs.SetString("WelcomeMessage", "Done");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void CloseMessage()
    {
        gameObject.SetActive(false);
    }
}
