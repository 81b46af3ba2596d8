/*
 * Makes a bomb that is pushed along world +X on each OnProcess once it has first touched a
 * Water-tagged collider, and that detonates on any other collision. The water contact silences its
 * AudioSource and spawns one water effect. A non-water hit builds an explosion object from the
 * inherited bomb settings, spawns matching environment effects and destroys the torpedo.
 */
using UnityEngine;

public class Torpedo : Bomb {
    bool m_InWater = false;

    [Header("Torpedo")]
    public float m_TorpedoSpeed = 10.0f;

    public override void OnCreate() {
        base.OnCreate();
    }

    public override void OnProcess() {
        base.OnProcess();

        if (m_InWater) {
            // The push is along world +X whatever way the torpedo is facing.
            MyRigidbody.AddForce(Vector3.right * m_TorpedoSpeed, ForceMode.Force);
        }
    }

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.CompareTag("Water")) {
            // Only the first water contact acts, and later water hits are ignored.
            if (!m_InWater) {
                m_InWater = true;

                AudioSource mainBombSound = GetComponent<AudioSource>();

                if (mainBombSound != null) {
                    mainBombSound.enabled = false;
                }

                // Unlike the impact branch below, only the first entry tagged Water spawns here.
                foreach (cParticle particle in m_EnvironmentParticles) {
                    if (particle.m_Tag == "Water") {
                        Instantiate(particle.m_Particle, transform.position, particle.m_Particle.transform.rotation);
                        break;
                    }
                }
            }
        } else {
            GameObject obj = new GameObject("Explosion");
            obj.transform.position = transform.position;
            Helper_Explosion explosion = obj.AddComponent<Helper_Explosion>();
            explosion.Initialise(m_LayerMask, 0.0f, m_Length, m_Force, m_Radius, m_Explosion, true);
            explosion.SetDamageFalloff(m_DamageFalloff);
            explosion.SetDamage(m_Damage);

            foreach (cParticle particle in m_EnvironmentParticles) {
                if (other.gameObject.CompareTag(particle.m_Tag)) {
                    Instantiate(particle.m_Particle, transform.position, particle.m_Particle.transform.rotation);
                }
            }

            Destroy(gameObject);
        }
    }
}
