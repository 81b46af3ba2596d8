/*
 * Activator with no behaviour of its own; it carries only the base target list and hooks.
 */
using UnityEngine;

public class Activator_Button : Activator
{

}
