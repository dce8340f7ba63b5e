/*
 * Tests LocM's language switching and text lookups against the language files on a built scene.
 * Switching stores the choice in PlayerPrefs and the save, sets the font size offset and raises
 * onChangedLanguage; the lookups turn the file text into display text.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LocMTests
{
	[Fact]
	public void SwitchLanguageStoresTheChoiceAndTakesTheLastMatchingOverride()
	{
		Scene.Build();
		Assert.Equal("EN", PlayerPrefs.GetString("LastLang"));
		// The offset is private, so it is read through reflection.
		FieldInfo offset = typeof(LocM).GetField("currentFontSizeOffset", BindingFlags.Instance | BindingFlags.NonPublic);
		string seen = null;
		// The handler records the state as it is when the event fires.
		LocM.ChangedLanguage handler = () => seen = Language.CurrentLanguage() + " " + offset.GetValue(LocM.inst) + " " + GM.inst.currentSaveData.opt_language;
		LocM.onChangedLanguage += handler;

		LocM.inst.SwitchLanguage(LanguageCode.DE);
		// -4 comes from the last DE override in the scene's settings; 1 is LanguageCode.DE's
		// value.
		Assert.Equal("DE -4 1", seen);
		Assert.Equal("DE", PlayerPrefs.GetString("LastLang"));

		LocM.inst.SwitchLanguage(LanguageCode.EN);
		// Removes the handler from the static event so it stops recording.
		LocM.onChangedLanguage -= handler;
		Assert.Equal("EN 1 0", seen);
	}

	[Fact]
	public void LocalizedTextTurnsSlotsAndBackslashesAndUpperCasesEnglishOnly()
	{
		Scene.Build();
		// A real line break and a {0} slot, as each lookup is expected to give.
		string expected = "Drill {0} medium tiles\nin one day";

		Assert.Equal(expected, LocM.inst.GetLocalizedString("DAILYMISS_DRILLMEDIUM_DESC", null));
		Assert.Equal(expected, LocM.inst.GetLocalizedStringRaw("DAILYMISS_DRILLMEDIUM_DESC"));
		Assert.Equal(expected, LocM.inst.GetLocalizedStringGUIText("DAILYMISS_DRILLMEDIUM_DESC", null));
		// Only the Raw Upper lookup upper-cases the text, and the German check below shows it does
		// so for English only.
		Assert.Equal(expected.ToUpper(), LocM.inst.GetLocalizedStringRawUpper("DAILYMISS_DRILLMEDIUM_DESC"));

		LocM.inst.SwitchLanguage(LanguageCode.DE);
		Assert.Equal("Bohre {0} mittlere Felder\nan einem Tag", LocM.inst.GetLocalizedStringRawUpper("DAILYMISS_DRILLMEDIUM_DESC"));
	}

	[Fact]
	public void ColourTagsLeaveSlotsAndBlankPiecesOutside()
	{
		Scene.Build();

		// Colour tags wrap the text pieces, leaving the {0} slot outside them; the given hex code
		// goes into each tag.
		Assert.Equal("<color=#ffcc00>Lasers to drill: </color>{0}", LocM.inst.GetLocalizedStringColour("DAILYMISS_DRILLLASERS_DESC", "ffcc00", null));
		Assert.Equal("<color=#ffcc00>Let your shield save you\n</color>{0}<color=#ffcc00> times</color>", LocM.inst.GetLocalizedStringColour("DAILYMISS_SAVELIFE_DESC", "ffcc00", null));
		Assert.Equal("<color=#ff0000>Lasers to drill: </color>{0}", LocM.inst.GetLocalizedStringColour("DAILYMISS_DRILLLASERS_DESC", "ff0000", null));
	}
}
