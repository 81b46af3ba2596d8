/*
 * Base for anything that fires Activatable reactions. A subclass decides when to call Activate or
 * Deactivate, and each call fans out to every target in m_Activatables. Unity's callbacks are
 * forwarded to protected virtual hooks such as OnCreate and OnProcess, and subclasses override
 * those hooks to add behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Activator : MonoBehaviour
{
    [Header("Targets")]
    [SerializeField]
    private List<Activatable> m_Activatables;

    [Header("Activator")]
    [SerializeField]
    private bool m_IsActive = false;

    void Awake()
    {
        if (m_Activatables == null)
            m_Activatables = new List<Activatable>();

        // With no targets set in the Inspector, falls back to an Activatable on this same
        // GameObject, so an activator and its reaction can share one object.
        if (m_Activatables.Count == 0)
        {
            Activatable currentActivatable = GetComponent<Activatable>();
            if (currentActivatable != null)
                m_Activatables.Add(currentActivatable);
        }

        // Runs after the target list is settled, so subclass setup can rely on it.
        OnCreate();
    }

    void Update()
    {
        OnProcess();
    }

    void FixedUpdate()
    {
        OnFixedProcess();
    }

    void LateUpdate()
    {
        OnLateProcess();
    }

    void OnDestroy()
    {
        OnShutdown();
    }

    void OnDrawGizmos()
    {
        OnGizmos();
    }

    void OnDrawGizmosSelected()
    {
        // Draws a line from this activator to each target while it is selected in the editor.
        foreach (Activatable obj in m_Activatables)
        {
            if (obj != null)
                Debug.DrawLine(transform.position, obj.transform.position);
        }
        OnGizmosSelected();
    }

    protected virtual void OnCreate()
    {

    }

    protected virtual void OnShutdown()
    {

    }

    protected virtual void OnProcess()
    {

    }

    protected virtual void OnFixedProcess()
    {

    }

    protected virtual void OnLateProcess()
    {

    }

    protected virtual void OnGizmos()
    {

    }

    protected virtual void OnGizmosSelected()
    {

    }
    /// <summary>
    /// Sets m_IsActive and activates each non-null target, with this object as caller. With an
    /// empty list it returns early and m_IsActive is left unchanged.
    /// </summary>
    protected void Activate(GameObject a_Invoker)
    {
        if (m_Activatables == null)
            return;

        if (m_Activatables.Count == 0)
            return;

        m_IsActive = true;

        foreach (Activatable obj in m_Activatables)
        {
            if (obj != null)
                obj.Activate(new cActivatableArgs(a_Invoker, gameObject));
        }
    }
    /// <summary>
    /// Mirrors Activate: clears m_IsActive and deactivates each non-null target, and does nothing
    /// when the list is empty.
    /// </summary>
    protected void Deactivate()
    {
        if (m_Activatables == null)
            return;

        if (m_Activatables.Count == 0)
            return;

        m_IsActive = false;

        foreach (Activatable obj in m_Activatables)
        {
            if (obj != null)
                obj.Deactivate();
        }
    }
    /// <summary>
    /// True after the last effective Activate, until the next effective Deactivate.
    /// </summary>
    public bool IsActive
    {
        get { return m_IsActive; }
    }
}
