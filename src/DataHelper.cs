/*
 * Reads, overwrites and checks text files named a_FileName plus ".data" in the application's
 * persistent data folder.
 */
using UnityEngine;
using System.IO;

public static class DataHelper {
	private static string m_DataLocation = Application.persistentDataPath + "/";
	private static string m_FileExtension = ".data";

	public static string LoadFile(string a_FileName) {
		// ReadAllText throws when the file is absent, so cPlayerData.LoadData checks
		// CheckFileExists first.
		return File.ReadAllText(m_DataLocation + a_FileName + m_FileExtension);
	}

	public static void SaveFile(string a_FileName, string a_Data) {
		File.WriteAllText(m_DataLocation + a_FileName + m_FileExtension, a_Data);
	}

	public static bool CheckFileExists(string a_FileName) {
		FileInfo l_File = new FileInfo(m_DataLocation + a_FileName + m_FileExtension);
		if(l_File.Exists) return true;
		return false;
	}
}
