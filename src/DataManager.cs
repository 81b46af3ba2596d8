/*
 * The first instance to run Start becomes Instance, survives scene loads and creates cPlayerData,
 * which loads the save; later instances destroy themselves. The owner saves when destroyed.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {
	private cPlayerData m_PlayerData;
	private static DataManager m_Instance = null;

	public static DataManager Instance {
		get { return m_Instance; }
	}

	void Start() {
		if(m_Instance != null) {
			Destroy(gameObject);
		}
		else {
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			m_PlayerData = new cPlayerData();
		}
	}

	void OnDestroy() {
		if(m_Instance == this) {
			m_PlayerData.SavePlayerData();
			m_Instance = null;
		}
	}

	public cPlayerData PlayerData {
		get { return m_PlayerData; }
	}
}
