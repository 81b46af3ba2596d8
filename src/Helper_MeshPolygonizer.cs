/*
 * Holds a mesh type (Fill or Barrier), a loop flag and read-only rebuild state for an object that
 * must carry a MeshRenderer and MeshFilter, and runs in the editor too. Its only behaviour is
 * clearing the dirty flag, which the constructor triggers.
 */
using UnityEngine;

[ RequireComponent(typeof(MeshRenderer)) ]
[ RequireComponent(typeof(MeshFilter)) ]
[ ExecuteInEditMode ]
public class Helper_MeshPolygonizer : MonoBehaviour
{

	////////////////////////////////////////////////////////////////////
   	
	[ Header("Settings") ]
	[ SerializeField ]
	private eMeshType m_MeshType;
   
	[ Header("Barrier Settings") ]
	[ SerializeField ]
	private bool m_Loop;
	
	[ SerializeField ]
	[ Header("Rebuild") ]
	[ ShowOnly ]
	private float m_RebuildTimer;
   
	[ SerializeField ]
	[ ShowOnly ]
	private bool m_MeshIsDirty;
   
	/////////////////////////////////////////////////////////////////////
	
	private Helper_MeshPolygonizer()
   	{
		RebuildMesh();
   	}
	
   	/////////////////////////////////////////////////////////////////////
	
   	// Use this for initialization
   	void Start()
   	{
		
   	}
	
   	/////////////////////////////////////////////////////////////////////
	
	// Clears the dirty flag of the mesh
	private void RebuildMesh()
	{
		// Only place the flag is written, and the constructor calls this, so every new instance
		// starts with the flag false.
		m_MeshIsDirty = false;
	}
	
	///////////////////////////////////////////////////////////////////// 
	
   	public enum eMeshType { Fill, Barrier }
	
	/////////////////////////////////////////////////////////////////////
	


}
