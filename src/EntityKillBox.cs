/*
 * Kills entities whose non-trigger colliders enter this object's trigger, using the same accepted
 * and rejected tag filter as EntityDamageBox. Nothing here sets isTrigger, so the collider must
 * already be in trigger mode for OnTriggerEnter to fire.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityKillBox : MonoBehaviour
{
    [Header("Filtering")]
    [SerializeField]
    private List<string> m_AcceptedTags;

    [SerializeField]
    private List<string> m_RejectedTags;

    void OnTriggerEnter(Collider other)
    {
        if (other.isTrigger)
            return;

        if (IsInvalidObject(other.gameObject))
            return;

        if (IsRejectedObject(other.gameObject))
            return;

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        if (entity != null)
        {
            // Kill zeroes health and runs OnDeath at once, but it still returns early for
            // invulnerable entities.
            entity.Kill();
        }
    }

    private bool IsInvalidObject(GameObject a_GameObject)
    {
        if (m_AcceptedTags.Count == 0)
            return false;

        foreach (string tag in m_AcceptedTags)
        {
            if (a_GameObject.CompareTag(tag))
                return false;
        }

        return true;
    }

    private bool IsRejectedObject(GameObject a_GameObject)
    {
        if (m_RejectedTags.Count == 0)
            return false;

        foreach (string tag in m_RejectedTags)
        {
            if (a_GameObject.CompareTag(tag))
                return true;
        }

        return false;
    }
}
