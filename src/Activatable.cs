/*
 * Base contract for scene reactions that an Activator switches on and off.
 */
using UnityEngine;

public abstract class Activatable : MonoBehaviour
{
	public abstract void Activate(cActivatableArgs a_Args);
	public abstract void Deactivate();
}
