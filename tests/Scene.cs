using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static inst singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the managers' scene as the start does, GM first with the save made by its Awake, and plays
/// its frames.
/// </summary>
static class Scene
{
	public static void Build()
	{
		Engine.NewScene();
		PlayerPrefs.DeleteAll();
		Language.SwitchLanguage(LanguageCode.EN);

		new GM();
		new LM();
		LocM locM = new LocM();
		locM.defaultLanguageSetting = new LanguageDetails { sizeOffset = 1 };
		locM.overrideLanguageSettings = new LanguageDetails[] { new LanguageDetails { language = LanguageCode.DE, sizeOffset = -2 }, new LanguageDetails { language = LanguageCode.DE, sizeOffset = -4 } };
		MM mm = new MM();
		mm.missions.Add(new MissionDetails { type = MissionType.DigMetres });
		mm.missions.Add(new MissionDetails { type = MissionType.DestroyLava });
		mm.missions.Add(new MissionDetails { type = MissionType.EmptyDigbots });
		mm.missions.Add(new MissionDetails { type = MissionType.Unlock, startAmounts = new int[] { 2, 5, 10 } });
		mm.missions.Add(new MissionDetails { type = MissionType.KillEnemies, requiredLevel = 3 });
		MusicM music = new MusicM();
		music.musicClipsMenu = new AudioClip(20f);
		music.musicClipsGame = new AudioClip[] { new AudioClip(1f), new AudioClip(1f), new AudioClip(1f), new AudioClip(1f) };
		music.musicSourceMenu = new AudioSource();
		music.musicSourcesGame = new AudioSource[] { new AudioSource(), new AudioSource() };
		new Panel_MissionsDaily { missionName = new Text(), missionDescription = new Text() };

		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.PlayFrame(0.1f);
	}

	/// <summary>
	/// A run's counts, given as index and count pairs.
	/// </summary>
	public static StatContainer Counts(params int[] indexAndCount)
	{
		StatContainer stats = new StatContainer();

		for (int i = 0; i < indexAndCount.Length; i += 2)
			stats.AddCount(indexAndCount[i], indexAndCount[i + 1]);

		return stats;
	}
}
