/*
 * Empty class declaring no fields or methods.
 */
using UnityEngine;

public class cPlayerSettings {

}
