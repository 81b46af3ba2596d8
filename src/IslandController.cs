/*
 * In the editor, turns each island's integer weight into a displayed percentage and keeps m_Limit
 * at least m_Slowdown. In play mode, it registers itself as the static instance and spawns
 * m_IslandCount weighted-random islands edge to edge along x. Whenever the player's pivot passes
 * m_ShiftDistance, it destroys the first island and spawns a new one at the end. It then moves
 * every remaining island and every registered IslandShiftable back by the removed island's width
 * plus gap. m_NextFreeLocation links spawning and shifting as the x position for the next island's
 * left edge.
 */
using System.Collections.Generic;
using UnityEngine;

// Controls the flow of islands in the world, randomly creating them and managing them
// Also controls the limit of the plane (how far back it can go)
[ ExecuteInEditMode ]
public class IslandController : MonoBehaviour 
{
	////////////////////////////////////////////////////////////

	// Island to spawn
	[ System.Serializable ]
	public class cIsland
	{
		public GameObject m_Island;

		[ ShowOnly ]
		public float m_PercentChance;
		public int m_Chance = 1;
	}
	[ Header("Islands to Spawn") ]
	public List<cIsland> m_Islands;
	
	// Currently live islands
	private List<Island> m_Level;
	/// <summary>
	/// Advances by each spawned island's total width and drops by each shift amount.
	/// </summary>
	private float m_NextFreeLocation = 0.0f;
	/// <summary>
	/// Summed once in Start, so weight changes made during play do not affect selection.
	/// </summary>
	private int m_Total = 0;

	// IslandShiftable objects
	private List<IslandShiftable> m_Objects;
	
	[ Header("Island Spacing") ]
	public float m_MinimumDistance = 10f;
	public float m_MaximumDistance = 100f;

	// Forward limit considerations
	[ SerializeField ]
	[ Header("Plane Reverse Limit") ] 
	private float m_Limit = 10f;
	
	[ SerializeField ]
	private float m_Slowdown = 5f;
	
	// Instance
	private static IslandController m_Instance = null;

	//////////////////////
	
	public float Limit{ get{ return -m_Limit; } }
	/// <summary>
	/// Both values are returned negated, as positions behind the origin on x.
	/// </summary>
	public float Slowdown{ get{ return -m_Slowdown; } }
	public static IslandController Instance{ get{ return m_Instance; } }
	
	////////////////////////////////////////////////////////////

	// Shift islands ahead when player is this far away
	[ Header("Island Gen") ]
	public float m_ShiftDistance = 100f;
	public int m_IslandCount = 10;

	// Use this for initialization
	void Start ()
	{
		if(Application.isPlaying)
		{
			// The instance is set only in play mode, so the static add and remove wrappers do
			// nothing outside play mode or after OnDestroy.
			m_Instance = this;
			m_Objects = new List<IslandShiftable>();
			m_Level = new List<Island>();

			// Get the total chance for all our spawns
			foreach(cIsland isle in m_Islands)
			{
				m_Total += isle.m_Chance;
			}

			// Spawn our initial islands
			for(int i = 0; i < m_IslandCount; i++)
			{
				// The first island's left edge lands at x 0, and each following island chains on
				// from the previous one.
				SpawnNextIsland();
			}
		}
	}
	
	// Called when unloaded
	private void OnDestroy()
	{
		m_Instance = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Check for calculating chances in the editor
		if(!Application.isPlaying)
		{
			if(m_Islands != null)
			{
				// Get the total chance of all objects
				int total = 0;
				foreach(cIsland isle in m_Islands)
				{
					// Make sure the chance is not negative!
					if(isle.m_Chance < 0)
					{
						// Negative weights are clamped to zero here so they cannot lower the
						// total.
						isle.m_Chance = 0;
					}

					total += isle.m_Chance;
				}

				// Calc the percentage chance of each object
				foreach(cIsland isle in m_Islands)
				{
					// For example, weights 1 and 3 give 25 and 75 percent; if every weight is
					// zero, the division is 0/0 and each shows NaN.
					isle.m_PercentChance = (float)isle.m_Chance / (float)total * 100.0f;
				}
			}

			// Make it so that we can't set a deceleration point past our speed limit
			if(m_Slowdown > m_Limit)
			{
				// Raises the limit to the slowdown value rather than lowering the slowdown.
				m_Limit = m_Slowdown;
			}

		} else if(GameController.m_PlayerController != null)
		{
			// Otherwise we are in play mode, so create and destroy the island
			if(m_Level.Count > 0 && GameController.m_PlayerController.Pivot.transform.position.x > m_ShiftDistance)
			{
				// Get the width of the first island (which will be our amount to shift)
				float shift = m_Level[0].GetTotalWidth();
				// The shift is read from the first island before UpdateIslands destroys it, and
				// islands are removed and spawned before everything is moved.
				UpdateIslands(shift);
				UpdatesObjects(shift);
			}
		}
	}
	
	//////////////////////////////////////////////////////
	// Adding and removing islandshiftable objects
	
	private void AddObjectToList(IslandShiftable a_Object)
	{
		// Make sure we don't have the object added twice
		if(!m_Objects.Contains(a_Object))
		{
			// The Contains check keeps each object in the list once, so one shift moves it only
			// once.
			m_Objects.Add( a_Object );
		}
	}
	private void RemoveObjectFromList(IslandShiftable a_Object)
	{
		// Make sure we have the object before taking it out
		if(m_Objects.Contains(a_Object))
		{	
			m_Objects.Remove( a_Object );
		}
	}
	
	// Wrapper for removing and adding
	public static void AddObject(IslandShiftable a_Object)
	{
		// Calls made while no instance exists are silently ignored.
		if(m_Instance != null)
		{
			m_Instance.AddObjectToList( a_Object );
		}
	}
	public static void RemoveObject(IslandShiftable a_Object)
	{
		if(m_Instance != null)
		{
			m_Instance.RemoveObjectFromList ( a_Object );
		}
	}

	//////////////////////////////////////////////////////
	// Get a random island based on the chances of each object being selected
	
	private cIsland GetRandomIsland()
	{
		// The integer Range excludes its upper bound, so with weights 1 and 3 (total 4), 0 picks
		// the first island and 1 to 3 pick the second; a zero weight is never picked.
		int randomValue = Random.Range(0, m_Total);
		int total = 0;
		foreach(cIsland isle in m_Islands)
		{
			if(randomValue < (total + isle.m_Chance))
			{
				return isle;
			}

			total += isle.m_Chance;
		}

		return null;
	}

	//////////////////////////////////////////////////////
	// Shift the first island to the end of the list
	
	// Shift the islands to the left, deleting the first and adding a new one at the end
	private void UpdateIslands(float a_Offset)
	{
		// Delete the first island
		Destroy(m_Level[0].gameObject);
		// After removal, the next island on the left becomes index 0 for the next shift.
		m_Level.RemoveAt(0);

		// Create the new island
		SpawnNextIsland();

		// Update the next island location
		m_NextFreeLocation -= a_Offset;
	}
	
	//////////////////////////////////////////////////////
	// Update all of the islands and objects positions
	
	private void UpdatesObjects(float a_Offset)
	{
		// Update the islands
		for(int i = 0; i < m_Level.Count; i++)
		{
			// Moves every island along world x by the same amount, keeping their spacing.
			m_Level[i].transform.position -= (Vector3.right * a_Offset);
		}

		// Update the objects
		for(int i = 0; i < m_Objects.Count; i++)
		{
			// Each registered object gets the same offset through its own ShiftObject.
			m_Objects[i].ShiftObject(a_Offset);
		}
	}

	//////////////////////////////////////////////////////
	// Create the next island and add it to the level

	private void SpawnNextIsland()
	{
		// Create an island
		cIsland isle = GetRandomIsland();
		// With every weight at zero there is nothing to pick, and no island is spawned.
		if(isle == null)
			return;
		// Spawned at the origin with the prefab's rotation, so y and z stay 0 and only x is set
		// afterward.
		GameObject newIsland = (GameObject)GameObject.Instantiate(isle.m_Island, Vector3.zero, isle.m_Island.transform.rotation);
		// The pivot goes to m_NextFreeLocation minus m_Neg, so the left edge sits on that spot:
		// with a free location of 50 and m_Neg −3, the pivot is at 53; with a width of 8 and a gap
		// of 20, the free location then becomes 78.
		Island island = newIsland.GetComponent<Island>();

		// Position it next to the previous one
		newIsland.transform.position += new Vector3( (m_NextFreeLocation + -island.m_Neg), 0, 0 );

		// Add the trailing gap
		island.TrailingGap = Random.Range(m_MinimumDistance, m_MaximumDistance);

		// Update the next free location
		m_NextFreeLocation += island.GetTotalWidth();
		
		// Islands are appended in left-to-right order, which is what lets Update treat index 0 as
		// the leftmost island.
		m_Level.Add( island );
	}
	
}
