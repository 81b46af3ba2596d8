/*
 * Stand-ins for the standard camera image effects (outside code that cannot be had). They are a
 * renderer's work, so each is a plain component that can be switched on and off.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : MonoBehaviour { }
	public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
	public class GlobalFog : MonoBehaviour { }
	public class VignetteAndChromaticAberration : MonoBehaviour { }
}
