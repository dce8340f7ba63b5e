/*
 * Keeps the level's speed factor and the active language. LocM switches the language through
 * Language and stores the choice in PlayerPrefs under "LastLang" and in the save data. It then
 * picks that language's font size details and raises onChangedLanguage so listeners can refresh.
 * The lookup methods fetch a string by id and turn the 000, 111 and 222 markers into string.Format
 * slots and backslashes into newlines.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[System.Serializable]
public class LanguageDetails
{
	public LanguageCode language = LanguageCode.EN;
	public int sizeOffset;
}

/// <summary>
/// The level manager. GameTime scales its clocks by gameSpeed.
/// </summary>
public class LM : MonoBehaviour
{
	public static LM inst = null;

	public float gameSpeed = 1f;

	void Awake()
	{
		// The instance is set in Awake, so code that runs in Start or later can read LM.inst;
		// until then GameTime uses a factor of 1.
		inst = this;
	}
}

public class LocM : MonoBehaviour
{

	public LanguageDetails defaultLanguageSetting;

	public LanguageDetails[] overrideLanguageSettings;

	LanguageDetails currentLanguageDetails;

	public delegate void ChangedLanguage();
	public static event ChangedLanguage onChangedLanguage;

	int currentFontSizeOffset;

	public static LocM inst = null;

	bool firstLanguage = true;

	void Awake()
	{
		inst = this;
	}

	void Start()
	{
		// Start runs after every Awake, so the current language is applied once all singletons
		// have registered themselves.
		SwitchLanguage(Language.CurrentLanguage());
	}

	public void SwitchLanguage(LanguageCode newLanguage)
	{

		Language.SwitchLanguage(newLanguage);
		UnityEngine.PlayerPrefs.SetString("LastLang", newLanguage.ToString());
		UnityEngine.PlayerPrefs.Save();
		currentFontSizeOffset = defaultLanguageSetting.sizeOffset;
		currentLanguageDetails = defaultLanguageSetting;

		// The loop does not stop at a match, so the last matching override wins; if none matches,
		// the defaults stay.
		for (int i = 0; i < overrideLanguageSettings.Length; i++)
		{
			if (overrideLanguageSettings[i].language == newLanguage)
			{
				currentFontSizeOffset = overrideLanguageSettings[i].sizeOffset;
				currentLanguageDetails = overrideLanguageSettings[i];
			}
		}

		// GM.inst must already exist here; only its save data may be null.
		if (GM.inst.currentSaveData != null)
		{
			GM.inst.currentSaveData.opt_language = (int)newLanguage;
		}

		Debug.LogError("*** LM SWITCHING LANGUAGE!");

		// The event is null when nothing has subscribed, so it is checked before it is raised.
		if (onChangedLanguage != null)
		{
			onChangedLanguage();
		}
	}

	public string GetLocalizedString(string id, Text text)
	{
		string parsed = Language.Get(id);
		// For example, "Score 000 of 111" becomes "Score {0} of {1}", ready for string.Format.
		parsed = parsed.Replace("000", "{0}");
		parsed = parsed.Replace("111", "{1}");
		parsed = parsed.Replace("222", "{2}");
		parsed = parsed.Replace("\\", "\n");
		return parsed;
	}

	public string GetLocalizedStringRaw(string id)
	{
		string parsed = Language.Get(id);
		parsed = parsed.Replace("000", "{0}");
		parsed = parsed.Replace("111", "{1}");
		parsed = parsed.Replace("222", "{2}");
		parsed = parsed.Replace("\\", "\n");
		return parsed;
	}

	public string GetLocalizedStringRawUpper(string id)
	{
		string parsed = Language.Get(id);
		parsed = parsed.Replace("000", "{0}");
		parsed = parsed.Replace("111", "{1}");
		parsed = parsed.Replace("222", "{2}");
		parsed = parsed.Replace("\\", "\n");
		// Only English text is uppercased; other languages are returned unchanged.
		if (Language.CurrentLanguage() == LanguageCode.EN)
			return parsed.ToUpper();
		else
			return parsed;
	}

	public string GetLocalizedStringGUIText(string id, GUIText text)
	{
		string parsed = Language.Get(id);
		parsed = parsed.Replace("000", "{0}");
		parsed = parsed.Replace("111", "{1}");
		parsed = parsed.Replace("222", "{2}");
		parsed = parsed.Replace("\\", "\n");
		return parsed;
	}

	public string GetLocalizedStringColour(string id, string colour, Text text)
	{
		// The capture groups keep the 000/111/222 markers in the split result, so they stay
		// outside the colour tags and become format slots there, where no colour code can hold them.
		string[] parsed = Regex.Split(Language.Get(id), "(000)|(111)|(222)");

		for (int i = 0; i < parsed.Length; i++)
		{
			// Leaves markers, empty pieces and pieces of one or two spaces outside the tags, so no
			// empty or space-only colour tags are produced; the markers become slots here.
			if (parsed[i] == "000" || parsed[i] == "111" || parsed[i] == "222" || parsed[i] == " " || parsed[i] == string.Empty || parsed[i] == "  ")
			{
				parsed[i] = parsed[i].Replace("000", "{0}").Replace("111", "{1}").Replace("222", "{2}");
				continue;
			}

			// For example, colour "ff0000" and "Got 000 gems" give "<color=#ff0000>Got
			// </color>{0}<color=#ff0000> gems</color>".
			parsed[i] = string.Format("<color=#{0}>{1}</color>", colour, parsed[i]);
		}

		// Backslashes become newlines only after the pieces are joined, so a newline can end up
		// inside a colour tag.
		return string.Concat(parsed).Replace("\\", "\n");
	}

}
