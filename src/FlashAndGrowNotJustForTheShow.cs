/*
 * Plays a hit effect on an object. It swaps each non-trail renderer in the object's hierarchy to a
 * Flash material, scales the object up and back down, then restores the materials and removes
 * itself. Start loads the material and captures the original materials and base scale. Update runs
 * a timer up to half of m_GrowTime and back to zero. Restart rewinds the timer, so a new hit
 * replays the effect on the same component.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashAndGrowNotJustForTheShow : MonoBehaviour
{
    private float m_CurrentTime;
    public float m_GrowTime = 0.3f;
    public float m_GrowPercent = 50.0f;
    /// <summary>
    /// Replaced in Start by m_GrowTime / 2.
    /// </summary>
    private float m_HalfGrowTime = 0.25f;

    private Vector3 m_BaseScale = Vector3.one;
    private List<cMaterialRenderer> m_Renderers;
    private Material m_FlashMaterial;

    private bool m_ScalingUp = true;

    // Use this for initialization
    void Start()
    {
        m_HalfGrowTime = m_GrowTime / 2.0f;
        m_Renderers = new List<cMaterialRenderer>();

        m_FlashMaterial = Resources.Load<Material>("Flash");

        // Without the material there is nothing to flash, so the component removes itself before
        // touching any renderer or the scale.
        if (m_FlashMaterial == null)
        {
            Destroy(this);
            return;
        }

        RecursiveMaterialFinder(gameObject);

        // Captured only here. Restart keeps it, so repeated hits grow from the original scale
        // instead of compounding.
        m_BaseScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_ScalingUp)
        {
            m_CurrentTime += Time.deltaTime;
            transform.localScale = GetCurrentScale();

            if (m_CurrentTime >= m_HalfGrowTime)
            {
                // Reflects the overshoot so the way down starts from the correct time: with a half
                // time of 0.15 and a timer of 0.17, the timer becomes 0.13.
                m_CurrentTime = m_HalfGrowTime - (m_CurrentTime - m_HalfGrowTime);
                m_ScalingUp = false;
            }
        }
        else
        {
            m_CurrentTime -= Time.deltaTime;
            transform.localScale = GetCurrentScale();

            if (m_CurrentTime <= 0.0f)
            {
                transform.localScale = m_BaseScale;
                MaterialRestorer();
                Destroy(this);
            }
        }
    }

    private Vector3 GetCurrentScale()
    {
        // InverseLerp clamps to 0..1, so the scale ranges from base to base × (1 + percent/100).
        // The defaults of 0.3s and 50 give 1.5× at 0.15s.
        return m_BaseScale * (1 + (Mathf.InverseLerp(0, m_HalfGrowTime, m_CurrentTime) * (m_GrowPercent / 100.0f)));
    }

    private void RecursiveMaterialFinder(GameObject a_GameObject)
    {
        Renderer objRenderer = a_GameObject.GetComponent<Renderer>();

        if (objRenderer != null)
        {
            TrailRenderer trail = a_GameObject.GetComponent<TrailRenderer>();

            // Renderers that have a TrailRenderer keep their own material.
            if (trail == null)
            {
                m_Renderers.Add(new cMaterialRenderer());
                m_Renderers[m_Renderers.Count - 1].m_Renderer = objRenderer;
                m_Renderers[m_Renderers.Count - 1].m_BaseMaterial = objRenderer.material;

                objRenderer.material = m_FlashMaterial;
            }
        }

        for (int I = 0; I < a_GameObject.transform.childCount; I++)
        {
            RecursiveMaterialFinder(a_GameObject.transform.GetChild(I).gameObject);
        }
    }

    private void MaterialRestorer()
    {
        foreach (cMaterialRenderer rend in m_Renderers)
        {
            rend.m_Renderer.material = rend.m_BaseMaterial;
        }
    }

    public void Restart()
    {
        // The scale drops back to base on the next Update. The flash materials stay in place,
        // because they are restored only when the timer reaches zero.
        m_CurrentTime = 0;
        m_ScalingUp = true;
    }

    internal class cMaterialRenderer
    {
        public Renderer m_Renderer;
        public Material m_BaseMaterial;
    }
}
