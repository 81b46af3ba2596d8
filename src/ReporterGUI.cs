/*
 * Relays each OnGUI call to the Reporter component on the same GameObject; Awake caches it, so
 * OnGUI throws when no Reporter is attached there.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
    // Reference to root script
    private Reporter reporter;

    // Use this for initialization
    void Awake()
    {
        // Root script attached to the same gameobject
        reporter = gameObject.GetComponent<Reporter>();
    }

    /// <summary>
    /// OnGUI event trigger window draw => excute log list gui render function.
    /// </summary>
    void OnGUI()
    {
        reporter.OnGUIDraw();
    }
}
