/*
 * Empty component that only requires a UI Text on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DebugOutput : MonoBehaviour {



}
