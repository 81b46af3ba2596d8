/*
 * Attribute holding a label and an optional tooltip for a field; the one-argument constructor
 * leaves the tooltip empty.
 */
using UnityEngine;

public class SafeNameAttribute : PropertyAttribute {

	public string m_Label = string.Empty;
	public string m_ToolTip = string.Empty;

	public SafeNameAttribute (string SafeName) {
		m_Label = SafeName;
		m_ToolTip = string.Empty;
	}

	public SafeNameAttribute (string SafeName, string ToolTip) {
		m_Label = SafeName;
		m_ToolTip = ToolTip;
	}
}
