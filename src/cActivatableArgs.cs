/*
 * Carries the object that set off an activation (Invoker) and the object that passed it on
 * (Caller).
 */
using UnityEngine;

public class cActivatableArgs
{
	public GameObject Invoker;
	public GameObject Caller;

	public cActivatableArgs(GameObject a_Invoker, GameObject a_Caller)
	{
		Invoker = a_Invoker;
		Caller = a_Caller;
	}
}
