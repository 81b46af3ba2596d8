/*
 * Turns each of four Standard Assets image effects on the same GameObject on or off. Every method
 * looks up its effect component and sets enabled to the passed value.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class DEBUG_MenuEffectsTest : MonoBehaviour {
	public void ChangeFisheye(bool a_Value) {
		Fisheye l_FishEye = GetComponent<Fisheye>();
		l_FishEye.enabled = a_Value;
	}

	public void ChangeSSAO(bool a_Value) {
		ScreenSpaceAmbientOcclusion SSAO = GetComponent<ScreenSpaceAmbientOcclusion>();
		SSAO.enabled = a_Value;
	}

	public void ChangeGlobalFog(bool a_Value) {
		GlobalFog GlobalFog = GetComponent<GlobalFog>();
		GlobalFog.enabled = a_Value;
	}

	public void ChangeVignette(bool a_Value) {
		VignetteAndChromaticAberration l_Vignette = GetComponent<VignetteAndChromaticAberration>();
		l_Vignette.enabled = a_Value;
	}
}
