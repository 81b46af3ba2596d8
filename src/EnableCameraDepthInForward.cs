/*
 * Makes the attached camera render a depth texture only when it has none, so any depth mode
 * already requested is left untouched.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    void Start()
    {
        Set();
    }

    void Set()
    {
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
