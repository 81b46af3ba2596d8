/*
 * Provides height thresholds for the plane, all measured from this object's own y position.
 * GetMaximumHeight is that y value, and the other getters lie below it by their fields. For
 * example, at y = 100, GetUpwardsSlowdown returns 95. Instance is only set in Start, so it stays
 * null until then.
 */
using UnityEngine;

public class PlaneHeightLimiter : MonoBehaviour
{
    public static PlaneHeightLimiter Instance;
    [Header("Plane")]
    public float m_UpwardsSlowdown = 5.0f;

    [Header("Camera")]
    public float m_CameraTiltStart = 20.0f;

    public float m_CameraTiltEnd = 8.0f;

    public float m_CameraTileAngle = 40.0f;

    private void Start()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public float GetMaximumHeight()
    {
        return transform.position.y;
    }

    public float GetUpwardsSlowdown()
    {
        return transform.position.y - m_UpwardsSlowdown;
    }

    public float GetCameraTiltHeight()
    {
        return transform.position.y - m_CameraTiltStart;
    }

    public float GetCameraTiltHeightEnd()
    {
        return transform.position.y - m_CameraTiltEnd;
    }
}
