/*
 * On start, turns off the object's Renderer and Collider, each only when its flag is set and the
 * component exists. The object stays in the scene but cannot be seen or collided with.
 */
using UnityEngine;

public class Helper_HideInPlayMode : MonoBehaviour
{
	public bool m_DisableRenderer = true;
	public bool m_DisableCollider = true;
	void Start ()
	{
		if (m_DisableRenderer) {
			Renderer renderer = GetComponent<Renderer> ();

			if (renderer != null) {
				renderer.enabled = false;
			}
		}

		if (m_DisableCollider) {
			Collider collider = GetComponent<Collider> ();

			if (collider != null) {
                collider.enabled = false;
            }
        }
	}
}
