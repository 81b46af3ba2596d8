/*
 * Damages entities whose non-trigger colliders enter this object's collider, by a fixed amount.
 * Start forces that collider into trigger mode. OnTriggerEnter then filters the other object by
 * tag before calling Entity.Damage on the entity that Helper.GetFirstInstanceOfClass finds from
 * its transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityDamageBox : MonoBehaviour
{
    [Header("Filtering")]
    [SerializeField]
    private List<string> m_AcceptedTags;

    [SerializeField]
    private List<string> m_RejectedTags;

    [SerializeField]
    private float m_DamageAmount = 10.0f;

    // Use this for initialization
    void Start()
    {
        Collider col = GetComponent<Collider>();
        col.isTrigger = true;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Call");
        // Other trigger volumes are ignored, so only solid colliders are damaged.
        if (other.isTrigger)
            return;

        if (IsInvalidObject(other.gameObject))
            return;

        if (IsRejectedObject(other.gameObject))
            return;

        Debug.Log("Valid Objects");

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        if (entity != null)
        {
            Debug.Log("Valid Entity");
            entity.Damage(9, m_DamageAmount);
        }
    }

    private bool IsInvalidObject(GameObject a_GameObject)
    {
        // An empty list accepts every object. Otherwise an object is invalid unless its tag
        // matches an entry: with accepted {Player}, an object tagged Enemy is invalid.
        if (m_AcceptedTags.Count == 0)
            return false;
        
        foreach(string tag in m_AcceptedTags)
        {
            if (a_GameObject.CompareTag(tag))
                return false;
        }

        return true;
    }

    private bool IsRejectedObject(GameObject a_GameObject)
    {
        // Checked after acceptance, so a tag that is in both lists is still rejected.
        if (m_RejectedTags.Count == 0)
            return false;

        foreach (string tag in m_RejectedTags)
        {
            if (a_GameObject.CompareTag(tag))
                return true;
        }

        return false;
    }

    public float Damage
    {
        get { return m_DamageAmount; }
        set { m_DamageAmount = value; }
    }
}
