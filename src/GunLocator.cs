/*
 * Component with empty Start and Update; it adds no state or behaviour.
 */
using UnityEngine;

public class GunLocator : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
