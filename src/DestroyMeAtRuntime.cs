/*
 * Empty component with no fields or methods and no behaviour of its own.
 */
using UnityEngine;

public class DestroyMeAtRuntime : MonoBehaviour
{
}
