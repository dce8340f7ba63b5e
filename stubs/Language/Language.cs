// Replacement for the localization package: the current language and its strings. Each language's
// strings are the game's own data, in Languages/<code>.txt beside the program, a KEY=text line each.
using System;
using System.Collections.Generic;
using System.IO;

public enum LanguageCode
{
	EN,
	DE
}

public static class Language
{
	static LanguageCode current = LanguageCode.EN;
	static Dictionary<string, string> strings = Load(LanguageCode.EN);

	public static LanguageCode CurrentLanguage()
	{
		return current;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		strings = Load(code);
		current = code;
	}

	/// <summary>
	/// A key the language lacks comes back as it is.
	/// </summary>
	public static string Get(string key)
	{
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}

	static Dictionary<string, string> Load(LanguageCode code)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();

		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt")))
		{
			int split = line.IndexOf('=');
			if (split > 0)
				result[line.Substring(0, split)] = line.Substring(split + 1);
		}

		return result;
	}
}
