/*
 * Destroys the object of any non-trigger collider entering this trigger; trigger colliders are
 * ignored.
 */
using UnityEngine;

public class KillBox : MonoBehaviour
{
#region Private Methods

    private void OnTriggerEnter(Collider other)
    {
        if (other.isTrigger)
        {
            return;
        }

        Destroy(other.gameObject);
    }

#endregion
}
