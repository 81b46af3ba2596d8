/*
 * Static lookups over the transform hierarchy: find the root of a hierarchy, or the nearest
 * component of a type on an object or its ancestors.
 */
using UnityEngine;

public static class Helper
{
	public static Transform GetTopMostParent(Transform a_Child)
	{
		// Climbs one parent per call; a transform with no parent returns itself.
		if (a_Child.parent != null) return GetTopMostParent (a_Child.parent);

		else return a_Child;
	}

	public static T GetFirstInstanceOfClass<T>(Transform a_Child) where T : class
	{
		if (a_Child != null) {
			T result = a_Child.GetComponent<T> ();
			if (result != null) return result;
			// Otherwise the search climbs a level; passing above the root gives a null transform,
			// which ends the search with null.
			return GetFirstInstanceOfClass<T> (a_Child.parent);
		}
		return null;
	}

	public static T GetFirstInstanceOfClassFromParent<T>(Transform a_Child) where T : class
	{
		// Starts at the parent, so the child's own components are never matched.
		if (a_Child.parent != null) {
			return GetFirstInstanceOfClass<T> (a_Child.parent);
		}

		return null;
	}
}
