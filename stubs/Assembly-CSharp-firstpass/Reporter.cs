/*
 * Stand-in for the in-game log console (an outside plug-in that cannot be had): it keeps the
 * messages logged and, once shown, draws them as GUI labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	private List<string> m_Logs = new List<string>();
	private bool m_IsShown;

	public bool IsShown
	{
		get { return m_IsShown; }
	}

	void Awake()
	{
		Application.logMessageReceived += OnLog;
	}

	void OnDestroy()
	{
		Application.logMessageReceived -= OnLog;
	}

	private void OnLog(string a_Condition, string a_StackTrace, LogType a_Type)
	{
		m_Logs.Add(a_Condition);
	}

	public void doShow()
	{
		m_IsShown = true;
	}

	public void OnGUIDraw()
	{
		if (!m_IsShown) return;
		for (int i = 0; i < m_Logs.Count; i++)
		{
			GUI.Label(new Rect(10, 10 + i * 20, 800, 20), m_Logs[i]);
		}
	}
}
