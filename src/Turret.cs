/*
 * Aims and fires child guns at entities that enter its trigger collider. Trigger enter and exit,
 * filtered by m_AcceptedTags, maintain m_Targets. When no target is held, Update picks the first
 * remaining one; otherwise it points the transform at the target and calls Shoot on every gathered
 * Gun, optionally only when two parallel rays find nothing solid except the Player. Separately,
 * m_RotationalTarget is eased in pitch toward m_TargetHeading whenever the two headings differ.
 */
using System.Collections.Generic;
using UnityEngine;

public class Turret : MonoBehaviour {
    [Header("Rotation")]
    public GameObject m_RotationalTarget;
    public float m_RotationalSpeed = 180.0f;
    [ShowOnly]
    public float m_CurrentHeading;
    [ShowOnly]
    public float m_TargetHeading;

    [Header("Detection")]
    [SerializeField]
    private List<string> m_AcceptedTags;
    public float m_Range = 12.0f;
    [Range(15.0f, 155.0f)]
    public float m_HorizontalSpread = 45.0f;
    [Range(15.0f, 90.0f)]
    private float m_VerticalSpread = 90.0f;

    [Header("Clearance")]
    public bool m_UseClearGap;
    public float m_ClearDistance = 8.0f;
    public float m_ClearGap = 0.75f;

    private List<Weapon> m_Weapons;
    private List<Entity> m_Targets;
    private Entity m_Target;
	// Use this for initialization
	void Start () {
        m_Targets = new List<Entity>();
        m_Weapons = new List<Weapon>();

        // Guns are gathered only here, so guns added later are not fired.
        Gun[] allGuns = GetComponentsInChildren<Gun>();

        foreach (Gun gun in allGuns) {
            m_Weapons.Add(gun);
            // When the turret casts its own clear-gap rays, the guns' own line-of-sight
            // requirement is switched off.
            gun.RequireLineOfSight = m_UseClearGap ? false : true;
        }

        if (m_RotationalTarget == null) {
            m_RotationalTarget = this.gameObject;
        }

        Vector3 forward = m_RotationalTarget.transform.forward;
        // Zeroing x keeps only the Y and Z parts, and eulerAngles.x of that direction is the pitch
        // used as the heading.
        forward.x = 0.0f;

        m_CurrentHeading = Quaternion.LookRotation(forward).eulerAngles.x;
        // Matching the target heading means no rotation happens until m_TargetHeading is changed.
        m_TargetHeading = m_CurrentHeading;

    }
	
	// Update is called once per frame
	void Update () {
        if (!Mathf.Approximately(m_CurrentHeading, m_TargetHeading)) {
            UpdateRotation();
        }
        
        // A destroyed Unity object compares equal to null, so a destroyed target falls to the else
        // branch and gets replaced.
        if (m_Target != null) {
            transform.LookAt(m_Target.transform);

            if (m_UseClearGap) {
                // The rays start half the gap above and below the turret and run along its
                // forward; with gap 0.75 and distance 8 they start 0.375 up and 0.375 down and
                // reach 8 units.
                RaycastHit[] hits = Physics.RaycastAll(transform.position + transform.up * (m_ClearGap / 2.0f), transform.forward, m_ClearDistance);
                RaycastHit[] otherHits = Physics.RaycastAll(transform.position + transform.up * -(m_ClearGap / 2.0f), transform.forward, m_ClearDistance);

                if (hits.Length > 0) {
                    for (int i = 0; i < hits.Length; i++) {
                        if (hits[i].collider.isTrigger) {
                            continue;
                        }

                        if (!hits[i].collider.gameObject.CompareTag("Player")) {
                            // Any non-trigger hit not tagged Player leaves Update early, so
                            // nothing fires this frame.
                            return;
                        }
                    }
                }

                if (otherHits.Length > 0) {
                    for (int i = 0; i < otherHits.Length; i++) {
                        if (otherHits[i].collider.isTrigger) {
                            continue;
                        }

                        if (!otherHits[i].collider.gameObject.CompareTag("Player")) {
                            return;
                        }
                    }
                }
            }

            foreach (Weapon weapon in m_Weapons) {
                weapon.Shoot();
            }
        } else {
            // Targets destroyed inside the trigger send no exit, so they are dropped here.
            m_Targets.RemoveAll(a_Entity => a_Entity == null);

            if (m_Targets.Count > 0) {
                m_Target = m_Targets[0];
            }
        }
	}

    void OnTriggerEnter(Collider other) {
        if (!IsValidObject(other.gameObject)) {
            return;
        }

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        // Contains stops one entity with several colliders from being listed twice.
        if (entity != null && !m_Targets.Contains(entity)) {
            m_Targets.Add(entity);
        }
    }

    void OnTriggerExit(Collider other) {
        if (!IsValidObject(other.gameObject)) {
            return;
        }

        Entity entity = Helper.GetFirstInstanceOfClass<Entity>(other.transform);

        if (entity != null && m_Targets.Contains(entity)) {
            // Clearing the current target lets Update pick a new one on the next frame.
            if (entity == m_Target) {
                m_Target = null;
            }

            m_Targets.Remove(entity);
        }
    }

    private bool IsValidObject(GameObject a_GameObject) {
        // An empty tag list accepts every object.
        if (m_AcceptedTags.Count == 0) {
            return true;
        }

        foreach (string tag in m_AcceptedTags) {
            if (a_GameObject.CompareTag(tag)) {
                return true;
            }
        }

        return false;
    }

    private void UpdateRotation() {
        Vector3 forward = m_RotationalTarget.transform.forward;
        forward.x = 0.0f;

        m_CurrentHeading = Quaternion.LookRotation(forward).eulerAngles.x;

        // MoveTowardsAngle takes the short way round and limits each step; at 180 degrees per
        // second and 60 frames per second, that is 3 degrees per frame.
        float newRotation = Mathf.MoveTowardsAngle(m_CurrentHeading, m_TargetHeading, m_RotationalSpeed * Time.deltaTime);

        m_RotationalTarget.transform.localRotation = Quaternion.Euler(newRotation, 0.0f, 0.0f);
    }
}
