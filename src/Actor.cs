/*
 * Base for game actors that relays Unity's frame callbacks to protected virtual hooks and holds a
 * GameController reference and an ID, both set from outside.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
	private bool m_IsRemovable = false;
	private int m_ActorID = -1;
	
	private GameController m_GameController;
	
	void Awake()
	{
		OnCreate();
	}
	
	void Update()
	{
		OnProcess();
	}
	
	void FixedUpdate()
	{	
		OnFixedProcess();
	}
	
	void LateUpdate()
	{	
		OnLateProcess();
	}
	
	void OnDestroy()
	{
		// OnShutdown runs here only for actors that went through MarkActorForRemoval; an actor
		// destroyed any other way skips it.
		if(m_IsRemovable == true)
		{
			OnShutdown();
		}
	}
	
	protected virtual void OnCreate()
	{
	
	}
	
	protected virtual void OnShutdown()
	{
	
	}
	
	protected virtual void OnProcess()
	{
	
	}
	
	protected virtual void OnFixedProcess()
	{
	
	}
	
	protected virtual void OnLateProcess()
	{
	
	}
	
	protected virtual void OnPaused()
	{
	
	}
	
	protected virtual void OnResume()
	{
	
	}
	
	public void Initialse(GameController a_GameController)
	{
		m_GameController = a_GameController;
	}
	
	public void SetActorID(int a_ID)
	{
		// The ID can be set only once; any later call is ignored because the ID is no longer -1.
		if(m_ActorID == -1)
			m_ActorID = a_ID;
	}
	
	protected void MarkActorForRemoval()
	{
		m_IsRemovable = true;
		Destroy(gameObject);
	}

    public GameController GameControllerRef
    {
        get { return m_GameController; }
    }
}
