/*
 * Waits m_Delay seconds after activation and then activates every target in m_Targets, passing on
 * the original invoker and itself as caller. Each activation starts its own coroutine, so repeated
 * calls produce separate delayed waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Activatable_Delay : Activatable
{
    [SerializeField]
    private List<Activatable> m_Targets;

    [SerializeField]
    private float m_Delay = 1.0f;

    public override void Activate(cActivatableArgs a_Args)
    {
        StartCoroutine(StartDelay(a_Args.Invoker));
    }

    public override void Deactivate()
    {

    }

    private IEnumerator StartDelay(GameObject a_Invoker)
    {
        yield return new WaitForSeconds(m_Delay);
        foreach (Activatable target in m_Targets)
        {
            target.Activate(new cActivatableArgs(a_Invoker, gameObject));
        }
    }
}
