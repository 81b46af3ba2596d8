/*
 * Holds one player's progress in memory: money, the selected plane, level and special, unlocked
 * planes and levels, per-plane upgrades with one selection per category, and an integer per
 * special. It converts this to and from a single delimited text file through DataHelper. The
 * constructor loads the file at once, and nothing reaches disk until SavePlayerData runs, which
 * DataManager calls from OnDestroy. SavePlayerData writes the exact layout LoadData parses, so the
 * two must change together.
 */
using System.Collections.Generic;
using UnityEngine;

public class cPlayerData {

	/// <summary>
	/// Per-plane record: owned upgrade ids in one list per category, plus the selected id for each.
	/// Ids are strings, so speed and manuverability levels are stored as text such as "0".
	/// </summary>
	public class cUpgrades {
		public List<string> m_Speed;
		public List<string> m_Manu;
		public List<string> m_Guns;
		public List<string> m_Bombs;
		public string m_SelSpeed = string.Empty;
		public string m_SelManu = string.Empty;
		public string m_SelGun = string.Empty;
		public string m_SelBomb = string.Empty;

		public cUpgrades() {
			m_Speed = new List<string>();
			m_Manu = new List<string>();
			m_Guns = new List<string>();
			m_Bombs = new List<string>();
		}
	}

	/// <summary>
	/// Picks which cUpgrades list or selection a method reads or writes.
	/// </summary>
	public enum eUpgradeType {
		Speed = 0,
		Manuverability,
		Gun,
		Bomb
	}

	private int m_Money;
	private string m_SelectedPlane = string.Empty;
	private string m_SelectedLevel = string.Empty;
	private string m_SelectedSpecial = string.Empty;
	private List<string> m_UnlockedPlanes;
	private List<string> m_UnlockedLevels;
	/// <summary>
	/// Keyed by plane id. An entry is created the first time that plane is loaded, unlocked,
	/// selected or given defaults.
	/// </summary>
	private Dictionary<string, cUpgrades> m_Upgrades;
	/// <summary>
	/// Maps a special id to an integer; m_SelectedSpecial names the selected key.
	/// </summary>
	private Dictionary<string, int> m_Specials;

	/// <summary>
	/// Raw text of the last loaded save, left empty when no file existed; saving does not update
	/// it.
	/// </summary>
	public string m_SaveFileClone = string.Empty;

	public cPlayerData() {
		m_UnlockedPlanes = new List<string>();
		m_UnlockedLevels = new List<string>();
		m_Upgrades = new Dictionary<string, cUpgrades>();
		m_Specials = new Dictionary<string, int>();
		// Loading runs in the constructor, so a new cPlayerData already reflects what is on disk.
		LoadData();
	}

	private void LoadData() {
		if(DataHelper.CheckFileExists("PlayerData")) {
			string l_FileData = DataHelper.LoadFile("PlayerData");
			m_SaveFileClone = l_FileData;
			Debug.Log("Save File Data:\n" + m_SaveFileClone);
			// Fields are split on '|', then each into name and value on ':'; for example
			// "Money:250" sets m_Money to 250. Unknown names are ignored, and only the text before
			// any second ':' is kept.
			string[] l_Variables = l_FileData.Split('|');
			// Go Through Variables
			foreach(string l_Variable in l_Variables) {
				string[] l_Keys = l_Variable.Split(':');
				switch(l_Keys[0]) {
					case "Money": {
						m_Money = int.Parse(l_Keys[1]);
						break;
					}
					case "PlaneSel": {
						m_SelectedPlane = l_Keys[1];
						break;
					}
					case "LevelSel": {
						m_SelectedLevel = l_Keys[1];
						break;
					}
					case "Planes": {
						// An empty value means nothing is unlocked; without this check, splitting
						// "" would add one empty id.
						if(l_Keys[1] == string.Empty) break;
						string[] l_Planes = l_Keys[1].Split(';');
						foreach(string l_Plane in l_Planes) {
							m_UnlockedPlanes.Add(l_Plane);
						}
						break;
					}
					case "Levels": {
						if(l_Keys[1] == string.Empty) break;
						string[] l_Levels = l_Keys[1].Split(';');
						foreach(string l_Level in l_Levels) {
							m_UnlockedLevels.Add(l_Level);
						}
						break;
					}
					case "Upgrades": {
						if(l_Keys[1] == string.Empty) break;
						string[] l_Upgrades = l_Keys[1].Split(';');
						foreach(string l_Upgrade in l_Upgrades) {
							// Each plane entry is "id.items"; for example "P1.spe0*,spe1,gunNone*"
							// gives speed ["0","1"] with "0" selected and guns ["None"] with
							// "None" selected.
							string[] l_PlaneKeys = l_Upgrade.Split('.');
							string[] l_UpgradeTypes = l_PlaneKeys[1].Split(',');
							// A repeated plane id merges into the same record.
							if(!m_Upgrades.ContainsKey(l_PlaneKeys[0])) {
								m_Upgrades.Add(l_PlaneKeys[0], new cUpgrades());
							}
							foreach(string l_UpgradeType in l_UpgradeTypes) {
								// A plane saved with no items is written as "P1.", which leaves
								// one empty item to skip here.
								if(l_UpgradeType.Length == 0) continue;
								// The first three characters pick the category; an unknown prefix
								// adds nothing.
								string l_UT = l_UpgradeType.Substring(0,3);
								string l_UD = l_UpgradeType.Substring(3);
								// A trailing '*' marks the selected id. It is stripped here, and
								// the bare id is still added to the list below.
								if(l_UD[l_UD.Length-1] == '*') {
									l_UD = l_UD.Substring(0, l_UD.Length-1);
									switch(l_UT) {
										case "spe": m_Upgrades[l_PlaneKeys[0]].m_SelSpeed = l_UD;break;
										case "man": m_Upgrades[l_PlaneKeys[0]].m_SelManu = l_UD;break;
										case "gun": m_Upgrades[l_PlaneKeys[0]].m_SelGun = l_UD;break;
										case "bom": m_Upgrades[l_PlaneKeys[0]].m_SelBomb = l_UD;break;
									}
								}
								switch(l_UT) {
									case "spe": m_Upgrades[l_PlaneKeys[0]].m_Speed.Add(l_UD);break;
									case "man": m_Upgrades[l_PlaneKeys[0]].m_Manu.Add(l_UD);break;
									case "gun": m_Upgrades[l_PlaneKeys[0]].m_Guns.Add(l_UD);break;
									case "bom": m_Upgrades[l_PlaneKeys[0]].m_Bombs.Add(l_UD);break;
								}
							}
						}
						break;
					}
					case "Specials": {
						if(l_Keys[1] == string.Empty) break;
						string[] l_Specials = l_Keys[1].Split(';');
						foreach(string l_Special in l_Specials) {
							string[] l_SpecialKeys = l_Special.Split('.');
							// The first entry for a special id wins; later duplicates are skipped.
							if(!m_Specials.ContainsKey(l_SpecialKeys[0])) {
								string l_Val = l_SpecialKeys[1];
								// A '*' after the value marks the selected special; for example
								// "Flare.3*" stores 3 and selects Flare.
								if(l_Val[l_Val.Length-1] == '*') {
									l_Val = l_Val.Substring(0, l_Val.Length-1);
									m_SelectedSpecial = l_SpecialKeys[0];
								}
								m_Specials.Add(l_SpecialKeys[0], int.Parse(l_Val));
							}
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the layout LoadData reads, always writing all seven fields in a fixed order, and
	/// overwrites the file through DataHelper.
	/// </summary>
	public void SavePlayerData() {
		string l_SF = string.Empty;
		string l_SFPlanes = string.Empty;
		string l_SFLevels = string.Empty;
		string l_SFUpgrades = string.Empty;
		string l_SFSpecials = string.Empty;

		// Planes
		for (int i = 0; i < m_UnlockedPlanes.Count; i++) {
			l_SFPlanes += m_UnlockedPlanes[i];
			// The ';' goes only between entries, so an empty list writes an empty value, which
			// LoadData skips.
			if(i != (m_UnlockedPlanes.Count-1)) l_SFPlanes += ";";
		}

		// Levels
		for (int i = 0; i < m_UnlockedLevels.Count; i++) {
			l_SFLevels += m_UnlockedLevels[i];
			if(i != (m_UnlockedLevels.Count-1)) l_SFLevels += ";";
		}

		// Upgrades
		int x = 0;
		foreach(KeyValuePair<string, cUpgrades> l_Upgrade in m_Upgrades) {
			bool l_FirstEntry = true;
			// Puts a separator before every entry except the first; inside the loop x is always
			// below Count.
			if(x > 0 && x < m_Upgrades.Count) l_SFUpgrades += ";";
			l_SFUpgrades += l_Upgrade.Key + ".";
			foreach(string l_TypeSpeed in l_Upgrade.Value.m_Speed) {
				if(l_FirstEntry) l_FirstEntry = false;
				else l_SFUpgrades += ",";
				l_SFUpgrades += "spe" + l_TypeSpeed;
				// Every listed id equal to the selection gets a '*', so an id stored twice is
				// starred twice and still reloads as the same selection.
				if(l_TypeSpeed == l_Upgrade.Value.m_SelSpeed) l_SFUpgrades += "*";
			}
			foreach(string l_TypeManu in l_Upgrade.Value.m_Manu) {
				if(l_FirstEntry) l_FirstEntry = false;
				else l_SFUpgrades += ",";
				l_SFUpgrades += "man" + l_TypeManu;
				if(l_TypeManu == l_Upgrade.Value.m_SelManu) l_SFUpgrades += "*";
			}
			foreach(string l_TypeGun in l_Upgrade.Value.m_Guns) {
				if(l_FirstEntry) l_FirstEntry = false;
				else l_SFUpgrades += ",";
				l_SFUpgrades += "gun" + l_TypeGun;
				if(l_TypeGun == l_Upgrade.Value.m_SelGun) l_SFUpgrades += "*";
			}
			foreach(string l_TypeBomb in l_Upgrade.Value.m_Bombs) {
				if(l_FirstEntry) l_FirstEntry = false;
				else l_SFUpgrades += ",";
				l_SFUpgrades += "bom" + l_TypeBomb;
				if(l_TypeBomb == l_Upgrade.Value.m_SelBomb) l_SFUpgrades += "*";
			}
			x++;
		}

		// Specials
		x = 0;
		foreach(KeyValuePair<string, int> l_Special in m_Specials) {
			if(x > 0 && x < m_Specials.Count) l_SFSpecials += ";";
			l_SFSpecials += l_Special.Key + "." + l_Special.Value;
			// The '*' follows the number, where LoadData strips it before int.Parse.
			if(l_Special.Key == m_SelectedSpecial) l_SFSpecials += "*";
			x++;
		}

		// Total Save File
		l_SF += "Money:" + m_Money + "|";
		l_SF += "PlaneSel:" + m_SelectedPlane + "|";
		l_SF += "LevelSel:" + m_SelectedLevel + "|";
		l_SF += "Planes:" + l_SFPlanes + "|";
		l_SF += "Levels:" + l_SFLevels + "|";
		l_SF += "Upgrades:" + l_SFUpgrades + "|";
		// Specials is written last, with no trailing '|'.
		l_SF += "Specials:" + l_SFSpecials;

		DataHelper.SaveFile("PlayerData", l_SF);
	}

	// Upgrades

	public bool IsUpgradeUnlocked(cPlayerData.eUpgradeType a_Type, string a_PlaneID, string a_UpgradeID) {
		// An unknown plane owns nothing, so the answer is false.
		if(!m_Upgrades.ContainsKey(a_PlaneID)) return false;
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Speed: {
				if(m_Upgrades[a_PlaneID].m_Speed.Contains(a_UpgradeID)) return true;
				break;
			}
			case cPlayerData.eUpgradeType.Manuverability: {
				if(m_Upgrades[a_PlaneID].m_Manu.Contains(a_UpgradeID)) return true;
				break;
			}
			case cPlayerData.eUpgradeType.Gun: {
				if(m_Upgrades[a_PlaneID].m_Guns.Contains(a_UpgradeID)) return true;
				break;
			}
			case cPlayerData.eUpgradeType.Bomb: {
				if(m_Upgrades[a_PlaneID].m_Bombs.Contains(a_UpgradeID)) return true;
				break;
			}
		}
		return false;
	}

	public bool IsUpgradeSelected(cPlayerData.eUpgradeType a_Type, string a_PlaneID, string a_UpgradeID) {
		// True only when the stored selection equals a_UpgradeID exactly; an unknown plane gives
		// false.
		if(!m_Upgrades.ContainsKey(a_PlaneID)) return false;
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Speed: {
				if(m_Upgrades[a_PlaneID].m_SelSpeed == a_UpgradeID) return true;
				break;
			}
			case cPlayerData.eUpgradeType.Manuverability: {
				if(m_Upgrades[a_PlaneID].m_SelManu == a_UpgradeID )return true;
				break;
			}
			case cPlayerData.eUpgradeType.Gun: {
				if(m_Upgrades[a_PlaneID].m_SelGun == a_UpgradeID) return true;
				break;
			}
			case cPlayerData.eUpgradeType.Bomb: {
				if(m_Upgrades[a_PlaneID].m_SelBomb == a_UpgradeID) return true;
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false with no change when a_Cost exceeds m_Money. Otherwise it charges first, then
	/// appends the id even if it is already owned, so a repeat call charges and adds again.
	/// </summary>
	public bool UnlockUpgrade(cPlayerData.eUpgradeType a_Type, string a_PlaneID, string a_UpgradeID, int a_Cost) {
		if(!CanAfford(a_Cost)) return false;
		Purchase(a_Cost);
		if(!m_Upgrades.ContainsKey(a_PlaneID)) {
			m_Upgrades.Add(a_PlaneID, new cPlayerData.cUpgrades());
		}
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Speed: {
				m_Upgrades[a_PlaneID].m_Speed.Add(a_UpgradeID);
				break;
			}
			case cPlayerData.eUpgradeType.Manuverability: {
				m_Upgrades[a_PlaneID].m_Manu.Add(a_UpgradeID);
				break;
			}
			case cPlayerData.eUpgradeType.Gun: {
				m_Upgrades[a_PlaneID].m_Guns.Add(a_UpgradeID);
				break;
			}
			case cPlayerData.eUpgradeType.Bomb: {
				m_Upgrades[a_PlaneID].m_Bombs.Add(a_UpgradeID);
				break;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Sets the selection without checking that the id is owned, creating the plane record if
	/// needed.
	/// </summary>
	public void SelectUpgrade(cPlayerData.eUpgradeType a_Type, string a_PlaneID, string a_UpgradeID) {
		if(!m_Upgrades.ContainsKey(a_PlaneID)) {
			m_Upgrades.Add(a_PlaneID, new cPlayerData.cUpgrades());
		}
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Speed: {
				m_Upgrades[a_PlaneID].m_SelSpeed = a_UpgradeID;
				break;
			}
			case cPlayerData.eUpgradeType.Manuverability: {
				m_Upgrades[a_PlaneID].m_SelManu = a_UpgradeID;
				break;
			}
			case cPlayerData.eUpgradeType.Gun: {
				m_Upgrades[a_PlaneID].m_SelGun = a_UpgradeID;
				break;
			}
			case cPlayerData.eUpgradeType.Bomb: {
				m_Upgrades[a_PlaneID].m_SelBomb = a_UpgradeID;
				break;
			}
		}
	}

	/// <summary>
	/// Gives -1 for an unknown plane and 0 for Gun and Bomb. Speed and Manuverability selections go
	/// through int.Parse, so they must hold integer text, such as the "0" set by AddPlaneDefaults.
	/// </summary>
	public int GetSelectedUpgrade(cPlayerData.eUpgradeType a_Type, string a_PlaneID) {
		if(!m_Upgrades.ContainsKey(a_PlaneID)) return -1;
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Speed: {
				return int.Parse(m_Upgrades[a_PlaneID].m_SelSpeed);
			}
			case cPlayerData.eUpgradeType.Manuverability: {
				return int.Parse(m_Upgrades[a_PlaneID].m_SelManu);
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns only Gun and Bomb selections; other types and unknown planes give an empty string.
	/// </summary>
	public string GetSelectedUpgradeString(cPlayerData.eUpgradeType a_Type, string a_PlaneID) {
		if(!m_Upgrades.ContainsKey(a_PlaneID)) return string.Empty;
		switch(a_Type) {
			case cPlayerData.eUpgradeType.Gun: {
				return m_Upgrades[a_PlaneID].m_SelGun;
			}
			case cPlayerData.eUpgradeType.Bomb: {
				return m_Upgrades[a_PlaneID].m_SelBomb;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The defaults are "0" for speed and manuverability and "None" for gun and bomb; all four must
	/// be owned.
	/// </summary>
	public bool PlaneHasDefaults(string a_PlaneID) {
		if(!m_Upgrades.ContainsKey(a_PlaneID)) return false;
		if(!m_Upgrades[a_PlaneID].m_Speed.Contains("0")) return false;
		if(!m_Upgrades[a_PlaneID].m_Manu.Contains("0")) return false;
		if(!m_Upgrades[a_PlaneID].m_Guns.Contains("None")) return false;
		if(!m_Upgrades[a_PlaneID].m_Bombs.Contains("None")) return false;
		return true;
	}

	/// <summary>
	/// Adds each missing default and selects it; a category that already holds its default keeps
	/// its current selection.
	/// </summary>
	public void AddPlaneDefaults(string a_PlaneID) {
		if(!m_Upgrades.ContainsKey(a_PlaneID)) {
			m_Upgrades.Add(a_PlaneID, new cPlayerData.cUpgrades());
		}
		// Speed
		if(!m_Upgrades[a_PlaneID].m_Speed.Contains("0")) {
			m_Upgrades[a_PlaneID].m_Speed.Add("0");
			SelectUpgrade(cPlayerData.eUpgradeType.Speed, a_PlaneID, "0");
		}
		// Manuverability
		if(!m_Upgrades[a_PlaneID].m_Manu.Contains("0")) {
			m_Upgrades[a_PlaneID].m_Manu.Add("0");
			SelectUpgrade(cPlayerData.eUpgradeType.Manuverability, a_PlaneID, "0");
		}
		// Gun
		if(!m_Upgrades[a_PlaneID].m_Guns.Contains("None")) {
			m_Upgrades[a_PlaneID].m_Guns.Add("None");
			SelectUpgrade(cPlayerData.eUpgradeType.Gun, a_PlaneID, "None");
		}
		// Bomb
		if(!m_Upgrades[a_PlaneID].m_Bombs.Contains("None")) {
			m_Upgrades[a_PlaneID].m_Bombs.Add("None");
			SelectUpgrade(cPlayerData.eUpgradeType.Bomb, a_PlaneID, "None");
		}
	}

	/// <summary>
	/// Indexes m_Upgrades directly, so the plane record must already exist, for example through
	/// AddPlaneDefaults. a_UpgradeType is tested bitwise, so one value can ask for both Gun and
	/// Bomb.
	/// </summary>
	public bool PlaneHasBaseUpgrade(string a_PlaneID, eUpgradesField a_UpgradeType, string a_Gun = "None", string a_Bomb = "None") {
		if((a_UpgradeType & eUpgradesField.Gun) == eUpgradesField.Gun && !m_Upgrades[a_PlaneID].m_Guns.Contains(a_Gun)) return false;
		if((a_UpgradeType & eUpgradesField.Bomb) == eUpgradesField.Bomb && !m_Upgrades[a_PlaneID].m_Bombs.Contains(a_Bomb)) return false;
		return true;
	}

	public void AddPlaneBaseUpgrade(string a_PlaneID, eUpgradesField a_UpgradeType, string a_Gun = "None", string a_Bomb = "None") {
		// Mirrors PlaneHasBaseUpgrade: each flagged id that is not yet owned is added and
		// selected.
		if((a_UpgradeType & eUpgradesField.Gun) == eUpgradesField.Gun && !m_Upgrades[a_PlaneID].m_Guns.Contains(a_Gun)) {
			m_Upgrades[a_PlaneID].m_Guns.Add(a_Gun);
			SelectUpgrade(cPlayerData.eUpgradeType.Gun, a_PlaneID, a_Gun);
		}
		if((a_UpgradeType & eUpgradesField.Bomb) == eUpgradesField.Bomb && !m_Upgrades[a_PlaneID].m_Bombs.Contains(a_Bomb)) {
			m_Upgrades[a_PlaneID].m_Bombs.Add(a_Bomb);
			SelectUpgrade(cPlayerData.eUpgradeType.Bomb, a_PlaneID, a_Bomb);
		}
	}

	/// <summary>
	/// Clears memory only; the file keeps its old data until SavePlayerData runs, and
	/// m_SaveFileClone is left as is.
	/// </summary>
	public void Reset() {
		m_Money = 0;
		m_SelectedLevel = string.Empty;
		m_SelectedPlane = string.Empty;
		m_SelectedSpecial = string.Empty;
		m_UnlockedLevels.Clear();
		m_UnlockedPlanes.Clear();
		m_Upgrades.Clear();
		m_Specials.Clear();
	}

	// Money

	public bool CanAfford(int a_Amount) {
		// Zero or negative amounts are always affordable.
		if(a_Amount <= m_Money) {
			return true;
		}
		return false;
	}
	
	public void Purchase(int a_Amount) {
		// No balance check here; UnlockUpgrade calls CanAfford before this.
		m_Money -= a_Amount;
	}
	
	public void AddMoney(int a_Amount) {
		m_Money += a_Amount;
	}

	// Planes
	
	public bool IsPlaneUnlocked(string a_Plane) {
		return m_UnlockedPlanes.Contains(a_Plane);
	}
	
	public void UnlockPlane(string a_Plane) {
		// No duplicate check, so a repeated unlock is listed and saved twice.
		m_UnlockedPlanes.Add(a_Plane);
	}

	public void SetSelectedPlane(string a_Plane) {
		m_SelectedPlane = a_Plane;
	}

	// Levels
		
	public bool IsLevelUnlocked(string a_Level) {
		return m_UnlockedLevels.Contains(a_Level);
	}
	
	public void UnlockLevel(string a_Level) {
		m_UnlockedLevels.Add(a_Level);
	}

	public void SetSelectedLevel(string a_Level) {
		m_SelectedLevel = a_Level;
	}

	// Getters

	public int Money {
		get { return m_Money; }
	}

	public string SelectedPlane {
		get { return m_SelectedPlane; }
	}

	public string SelectedLevel {
		get { return m_SelectedLevel; }
	}
}
