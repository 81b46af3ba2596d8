/*
 * Draws the seconds since play began in the top-left corner on each GUI pass while m_ShowGameTime
 * is on.
 */
using UnityEngine;

namespace AltaNo.Debug
{
    public class GameStats : MonoBehaviour
    {
        [SerializeField]
        private bool m_ShowGameTime = true;

        void Start()
        {

        }
        
        void Update()
        {

        }

        void OnGUI()
        {
            if (m_ShowGameTime)
            {
                Rect rect = new Rect(10, 10, 100, 100);
                // The format f4 shows four decimal places, such as 12.3457.
                GUI.Label(rect, Time.time.ToString("f4"));
            }
        }
    }
}
