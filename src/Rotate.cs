/*
 * Spins the object about the Y axis at 100 degrees per second and keeps its starting X and Z
 * angles.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	Vector3 angle;
	// Use this for initialization
	void Start()
	{
		angle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update()
	{
		angle.y += Time.deltaTime * 100.0f;
		transform.eulerAngles = angle;
	}
}
