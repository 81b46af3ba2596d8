/*
 * Sets the Canvas on the same object to m_RenderMode at Start, then destroys this component while
 * the Canvas keeps that setting.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class ChangeUIRenderModeAtRuntime : MonoBehaviour {

	public RenderMode m_RenderMode = RenderMode.ScreenSpaceCamera;

	void Start () {
		Canvas l_Canvas = GetComponent<Canvas>();
		l_Canvas.renderMode = m_RenderMode;
		Destroy(this);
	}
}
