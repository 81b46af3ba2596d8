/*
 * Empty component; its Awake and Update do nothing.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	void Awake()
	{
	}

	void Update()
	{
	}
}
