/*
 * Keeps a Text label showing the player's money with a comma every three digits. It polls the
 * saved value on each physics step and reformats the label only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UI_MoneyUpdater : MonoBehaviour {
	private Text m_Text;
	private int m_CashLast;

	// Use this for initialization
	void Start () {
		m_Text = GetComponent<Text>();
		m_CashLast = DataManager.Instance.PlayerData.Money;
		m_Text.text = GetFormattedMoney();
    }

	void FixedUpdate() {
		if (DataManager.Instance.PlayerData.Money != m_CashLast) {
			m_CashLast = DataManager.Instance.PlayerData.Money;
			m_Text.text = GetFormattedMoney();
		}
	}

	private string GetFormattedMoney() {
		string targetNum = m_CashLast.ToString();
		string targetString = targetNum;

		// For example, 12000 becomes 12,000.
		for (int i = targetNum.Length - 3; i > 0; i -= 3) {
			targetString = targetString.Insert(i, ",");
		}

		return targetString;
	}
}
