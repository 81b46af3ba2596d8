/*
 * Centres a small group of UI children inside its parent. When this object has one to three
 * children and its parent has a RectTransform, it disables any ScrollRect on the parent and sets
 * its own pivot and anchors to the middle with zero offset. Otherwise it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class UI_Menu_ChildrenAutoCentre : MonoBehaviour {
    /// <summary>
    /// This is the child count at or below which centring applies.
    /// </summary>
    private int m_NoOfChildForCentring = 3;

    // Use this for initialization
    void Start () {
		if (transform.childCount <= m_NoOfChildForCentring && transform.childCount > 0) {
            RectTransform parentRect = null;
            
            if (transform.parent != null) {
                parentRect = transform.parent.GetComponent<RectTransform>();
            }

            if (parentRect == null) {
                return;
            }


            // Turn off scrolling if present
            ScrollRect rectComp = parentRect.GetComponent<ScrollRect>();

            if (rectComp != null) {
                rectComp.enabled = false;
            }


            // Fix rect transform settings
            RectTransform rect = GetComponent<RectTransform>();
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.anchorMin = new Vector2(0.5f, 0.5f);
            rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.anchoredPosition = new Vector2(0.0f, 0.0f);
		}
	}
}
