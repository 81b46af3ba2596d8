using UnityEngine;

public class SpecialBombDoor : BombDoor {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
