using UnityEngine;
using System;
using TinyJSON;

/// <summary>
/// The game manager. It holds the save data, which is stored with TinyJSON in PlayerPrefs and read
/// back at the next start.
/// </summary>
public class GM : MonoBehaviour
{
	public static GM inst = null;

	public SaveData currentSaveData;

	const string saveKey = "SaveData";

	void Awake()
	{
		inst = this;

		if (PlayerPrefs.HasKey(saveKey))
			currentSaveData = JSON.Load(PlayerPrefs.GetString(saveKey)).Make<SaveData>();
		else
			currentSaveData = new SaveData();
	}

	/// <summary>
	/// savePrefs also writes PlayerPrefs out with PlayerPrefs.Save().
	/// </summary>
	public void SaveGame(bool savePrefs)
	{
		PlayerPrefs.SetString(saveKey, JSON.Dump(currentSaveData));

		if (savePrefs)
			PlayerPrefs.Save();
	}

	public DateTime GetNowTime()
	{
		return DateTime.Now;
	}
}
