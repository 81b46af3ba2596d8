/*
 * At Start, destroys every GameObject that carries a DestroyMeAtRuntime component, then removes
 * itself, so it acts once per scene load.
 */
using UnityEngine;

public class RuntimeDestroyer : MonoBehaviour
{
	////////////////////////////////////////////
	
	// Use this for initialization
	void  Start ()
	{
		// Find all objects carrying the flag script
		DestroyMeAtRuntime[] list = (DestroyMeAtRuntime[])FindObjectsOfType(typeof(DestroyMeAtRuntime));
		
		// Destroy any objects that have the flag set
		for (int i = 0; i < list.Length; i++)
		{
			// FindObjectsOfType returns only active objects, so inactive flagged objects survive.
			Destroy( list[i].gameObject );
		}
		
		// Destroy ourselves too.
		Destroy( this );
	}
}
