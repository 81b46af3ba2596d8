/*
 * Stores an island's horizontal extents relative to its own pivot, used to space islands side by
 * side. In the editor, outside play mode, ticking m_UpdateWidth collects the direct children that
 * have a MeshFilter. It then scans every vertex in world space and keeps the largest and smallest
 * x offsets from the pivot. The width from that scan, plus a trailing gap set at runtime, is the
 * total span that GetTotalWidth reports.
 */
using System.Collections.Generic;
using UnityEngine;

[ ExecuteInEditMode ]
public class Island : MonoBehaviour 
{
	///////////////////////////////////////////////////////
	// Positional extents

	// Total width of the island
	public float m_Width = 0.0f;

	// Positive and negative boundaries (with respect to x component of the island's position)
	public float m_Pos = 0.0f;
	/// <summary>
	/// Usually negative when the mesh extends left of the pivot; the spawner offsets by the negated
	/// value to line up the island's left edge.
	/// </summary>
	public float m_Neg = 0.0f;
	
	///////////////////////////////////////////////////////
	// Other data

	// Trailing gap between this and the next island
	private float m_TrailingGap = 0.0f;
	/// <summary>
	/// Private and not serialized, so every instance starts at zero until the spawner assigns a
	/// gap.
	/// </summary>
	public float TrailingGap { get{ return m_TrailingGap; } set{ m_TrailingGap = value; } }

	// Check edited box to force an update
	public bool m_UpdateWidth = false;

	// Subobjects, used for calculating boundaries
	internal class cSubObject
	{
		///////////////////////////////////////////////////////
		// Subobjects in the object
		public cSubObject(GameObject a_GameObject, MeshFilter a_Filter, Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale)
		{
			m_GameObject = a_GameObject;
			m_Filter = a_Filter;
			m_Position = a_Position;
			m_Rotation = a_Rotation;
			m_Scale = a_Scale;
		}
		
		// GameObject
		public GameObject m_GameObject;
		public MeshFilter m_Filter;
		
		// Transform
		public Vector3 		m_Position 	= Vector3.zero;
		public Quaternion	m_Rotation 	= Quaternion.identity;
		public Vector3 		m_Scale 	= Vector3.one;
	}
	/// <summary>
	/// Created lazily in Update, so it stays null until the first editor measurement.
	/// </summary>
	private List<cSubObject> m_SubObjects;

	// Child in the level
	private int m_Children = -1;
	
	///////////////////////////////////////////////////////
	// Methods

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	void Update () 
	{
		// Measurement happens only in the editor outside play mode; during play the island uses
		// the extents saved with the prefab.
		if(Application.isEditor && !Application.isPlaying && m_UpdateWidth)
		{	
			// Create the list of subobjects if we need to
			if(m_SubObjects == null)
			{
				m_SubObjects = new List<cSubObject>();
			}

			// The flag is cleared before measuring, so one tick produces one measurement.
			m_UpdateWidth = false;
			UpdateSubObjects();			// Update the list of subobjects
			UpdateLength();				// Update the length based on the subobjects
		}
	}

	//////////////////////////////////////////////////////
	// Collect all of the children mesh filters and their components

	private void UpdateSubObjects()
	{
		m_SubObjects.Clear();

		// Get all of the direct children of this transform
		for(int i = 0; i < gameObject.transform.childCount; i++)
		{
			// Only direct children are checked; meshes on deeper descendants do not count toward
			// the extents.
			GameObject gmChild = gameObject.transform.GetChild(i).gameObject;
			MeshFilter mfFilter = gmChild.GetComponent<MeshFilter>();

			// If it has a mesh filter, it is a subobject, so add it to the list
			if(mfFilter != null)
			{
				// The stored local transform values are kept with each entry, but UpdateLength
				// reads each child's live transform instead.
				m_SubObjects.Add( new cSubObject(gmChild, mfFilter, 
				                                 gmChild.transform.localPosition, 
				                                 gmChild.transform.localRotation, 
				                                 gmChild.transform.localScale));
			}
		}
	}

	//////////////////////////////////////////////////////
	// Calculate the length of the mesh

	private void UpdateLength()
	{
		// Reset the positions
		m_Pos = -1000f;
		// Start values that any vertex inside ±1000 replaces; with no mesh children they stay as
		// they are, and the width comes out as 2000.
		m_Neg = 1000f;

		// Loop through the subobjects, looking for the highest and lowest positions
		foreach(cSubObject obj in m_SubObjects)
		{
			// Mesh vertices are in the mesh's own space; TransformPoint below applies the child's
			// full world transform, including parent rotation and scale.
			Vector3[] vertices = obj.m_Filter.sharedMesh.vertices;

			// Check the world position of every vertex
			foreach(Vector3 v in vertices)
			{
				// The offset is measured along world axes from the island's pivot; for example,
				// vertices at world x 7 and 15 with the pivot at 10 give offsets −3 and 5.
				Vector3 vertPosition = (obj.m_GameObject.transform.TransformPoint(v) - transform.position);

				// Check for an update
				if(vertPosition.x > m_Pos)
				{
					m_Pos = vertPosition.x;
				}

				if(vertPosition.x < m_Neg)
				{
					m_Neg = vertPosition.x;
				}
			}
		}

		// Continuing the example, m_Pos 5 and m_Neg −3 give a width of 8.
		m_Width = Mathf.Abs(m_Pos - m_Neg);
	}

	///////////////////////////////////////////////////////
	// Return the total width of this island and the trailing gap

	public float GetTotalWidth()
	{
		// For example, a width of 8 and a gap of 20 make the next island start 28 units on.
		return (m_Width + m_TrailingGap);
	}

	///////////////////////////////////////////////////////
	// Debug

	private void OnDrawGizmos()
	{
		// The three lines mark both extents and the base between them in the scene view.
		Debug.DrawLine(transform.position + new Vector3(m_Pos, 1, 0), transform.position + new Vector3(m_Pos, -1, 0), Color.yellow);
		Debug.DrawLine(transform.position + new Vector3(m_Neg, 1, 0), transform.position + new Vector3(m_Neg, -1, 0), Color.yellow);
		Debug.DrawLine(transform.position + new Vector3(m_Pos, -1, 0), transform.position + new Vector3(m_Neg, -1, 0), Color.yellow);
	}
}
