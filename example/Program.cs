using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. It plays Unity's part, building the scene and running its frames, then makes one pass
/// over the calls the rest of the game makes to the managers, printing what comes back.
/// </summary>
public static class Program
{
	/// <summary>
	/// Step for every played frame; Time and the unscaled clock that the music sources follow both
	/// advance by it.
	/// </summary>
	const float frameStep = 0.1f;

	/// <summary>
	/// Plays whole frames until their sum reaches seconds, so PlayFrames(frameStep) plays exactly
	/// one frame: 0 &lt; 0.1 plays it, then 0.1 &lt; 0.1 stops.
	/// </summary>
	static void PlayFrames(float seconds)
	{
		for (float played = 0f; played < seconds; played += frameStep)
			Engine.PlayFrame(frameStep);
	}

	static void PrintMissions(MM mm)
	{
		// Progress is shown against the amount needed at the mission's current level.
		foreach (MissionDetails mission in mm.missions)
			Console.WriteLine("  {0}: progress {1}/{2}, level {3}, unlocked {4}, complete {5}", mission.type, mission.Data.progress, mission.GetRequiredAmount(), mission.Data.level, mission.IsUnlocked(), mission.IsComplete());
	}

	static void PrintMusic(MusicM music)
	{
		// Reads game sources 0 and 1 only, so musicSourcesGame needs at least two entries.
		Console.WriteLine("  escalation {0}, menu volume {1:0.00}, game volumes {2:0.00} (playing {3}) and {4:0.00} (playing {5})", music.escalation, music.musicSourceMenu.volume, music.musicSourcesGame[0].volume, music.musicSourcesGame[0].isPlaying, music.musicSourcesGame[1].volume, music.musicSourcesGame[1].isPlaying);
	}

	public static void Main()
	{
		// The scene, with its inspector fields set before the first frame.
		GM gm = new GM();
		// LM is there for GameTime, whose clocks follow LM.inst's game speed.
		LM lm = new LM();
		LocM locM = new LocM();
		locM.defaultLanguageSetting = new LanguageDetails();
		// SwitchLanguage(DE) later takes its size offset from this override.
		locM.overrideLanguageSettings = new LanguageDetails[] { new LanguageDetails { language = LanguageCode.DE, sizeOffset = -2 } };
		MM mm = new MM();
		mm.missions.Add(new MissionDetails { type = MissionType.DigMetres, startAmounts = new int[] { 100, 300, 600 } });
		mm.missions.Add(new MissionDetails { type = MissionType.DrillTiles });
		mm.missions.Add(new MissionDetails { type = MissionType.Unlock, startAmounts = new int[] { 2, 5, 10 } });
		// Needs player level 3; the run below is processed at level 1, and the level is raised
		// only afterwards.
		mm.missions.Add(new MissionDetails { type = MissionType.KillEnemies, requiredLevel = 3 });
		MusicM music = new MusicM();
		music.musicClipsMenu = new AudioClip(20f);
		music.musicClipsGame = new AudioClip[] { new AudioClip(4f), new AudioClip(4f), new AudioClip(4f) };
		music.musicSourceMenu = new AudioSource();
		music.musicSourcesGame = new AudioSource[] { new AudioSource(), new AudioSource() };
		Panel_MissionsDaily panel = new Panel_MissionsDaily();
		panel.missionName = new Text();
		panel.missionDescription = new Text();
		// This one frame runs every Awake, then every Start, so the singletons exist before
		// anything below uses them.
		PlayFrames(frameStep);

		Console.WriteLine("Menu music:");
		// Music starts in MusicState.None, so this switch is not ignored as a switch to the
		// current state.
		music.SwitchState(MusicState.Menu);
		// Three seconds of frames let the music's per-frame and coroutine work move the volumes
		// before they are read.
		PlayFrames(3f);
		PrintMusic(music);

		Console.WriteLine("Daily missions panel opened:");
		// With selected set, GetDailyMissionDetails also fills the panel's texts, which the next
		// lines print; line breaks are flattened to fit one console line.
		panel.selected = true;
		DailyMissionData daily = mm.GetDailyMissionDetails();
		Console.WriteLine("  {0}: {1}", panel.missionName.text, panel.missionDescription.text.Replace("\n", " / "));

		Console.WriteLine("Language switched to DE and back:");
		// Also stores LastLang in PlayerPrefs and the language in the save's opt_language, both
		// printed next.
		locM.SwitchLanguage(LanguageCode.DE);
		Console.WriteLine("  {0}, LastLang {1}, save's opt_language {2}", locM.GetLocalizedStringRawUpper(daily.GetMissionNameKey()), PlayerPrefs.GetString("LastLang"), gm.currentSaveData.opt_language);
		locM.SwitchLanguage(LanguageCode.EN);
		// The coloured text keeps its {0} slot outside the colour tags, so string.Format can still
		// put the goal in.
		Console.WriteLine("  {0}, coloured: {1}", locM.GetLocalizedStringRawUpper(daily.GetMissionNameKey()), string.Format(locM.GetLocalizedStringColour(daily.GetMissionDescriptionKey(), "ffcc00", panel.missionDescription), daily.goal));

		Console.WriteLine("A run finished, 150m deep with 260 cash, raising the player from level 1 to 3:");
		StatContainer tilesDrilled = new StatContainer();
		StatContainer tilesExploded = new StatContainer();
		StatContainer enemiesKilled = new StatContainer();
		StatContainer miscellaneousEvents = new StatContainer();
		for (int kind = 0; kind < 6; kind++)
			tilesDrilled.AddCount(kind, 60);
		tilesExploded.AddCount(2, 12);
		enemiesKilled.AddCount(0, 7);
		miscellaneousEvents.AddCount((int)MiscellaneousEvent.BOMBS_ACTIVATED, 20);
		miscellaneousEvents.AddCount((int)MiscellaneousEvent.CAVEINS_ENDURED, 15);
		miscellaneousEvents.AddCount((int)MiscellaneousEvent.SHIELD_DEATH, 1);
		// Using the current entry count as the index appends a new run entry; an empty container
		// gets index 0.
		gm.currentSaveData.cashStat.AddCount(gm.currentSaveData.cashStat.counts.Count, 260);
		gm.currentSaveData.depthStat.AddCount(gm.currentSaveData.depthStat.counts.Count, 150);
		// True only when this call makes a mission complete; |= below keeps that answer across
		// both calls.
		bool completed = mm.ProcessMissionProgress(150f, 260, 95f, KillReason.None, null, null, tilesDrilled, tilesExploded, enemiesKilled, miscellaneousEvents);
		mm.ProcessDailyProgress(150f, 260, 95f, KillReason.None, null, null, tilesDrilled, tilesExploded, enemiesKilled, miscellaneousEvents);
		gm.currentSaveData.level = 3;
		// The level must be stored before this call, which moves the Unlock mission's progress up
		// to it.
		completed |= mm.ProcessMissionProgressLevel(gm.currentSaveData.level);
		Console.WriteLine("  a mission became complete: {0}", completed);
		PrintMissions(mm);
		Console.WriteLine("  daily mission {0}: progress {1}/{2}, {3}", daily.TypeOfMission, daily.progress, daily.goal, daily.MissionState);

		Console.WriteLine("Complete missions collected:");
		foreach (MissionDetails mission in mm.missions)
		{
			if (mission.IsComplete())
				mission.CompleteMission();
		}
		PrintMissions(mm);
		int levelToDisplay;
		// levelToDisplay comes back as -1 when no mission unlocks in this level range.
		bool unlocked = mm.HasPlayerUnlockedMissionsThisRun(1, 3, out levelToDisplay);
		Console.WriteLine("  coins {0}, complete {1}, any complete {2}, coins from missions {3}, unlocked in levels 2-3 {4} (level {5})", gm.currentSaveData.coins, mm.NumMissionsComplete(), mm.AreAnyMissionsComplete(), mm.GetTotalCoinsAwardedFromMissions(), unlocked, levelToDisplay);
		Console.WriteLine("  stored save: {0}", PlayerPrefs.GetString("SaveData"));

		Console.WriteLine("Game music, escalated twice:");
		music.SwitchState(MusicState.Game);
		PlayFrames(3f);
		PrintMusic(music);
		for (int step = 0; step < 2; step++)
		{
			music.SetEscalation(5);
			PlayFrames(7f);
			PrintMusic(music);
		}
		music.Pause(true);
		// The pause shows on the mute flag of the source that currentSourceIndex names.
		Console.WriteLine("  paused, muted {0}", music.musicSourcesGame[music.currentSourceIndex].mute);

		Console.WriteLine("Game clocks at game speed 2:");
		lm.gameSpeed = 2f;
		Console.WriteLine("  deltaTime {0:0.00}, time {1:0.00} against Unity's {2:0.00}, multiplier {3}", GameTime.deltaTime, GameTime.time, Time.time, GameTime.multiplier);

		Console.WriteLine("Next start:");
		// Drops the old behaviours, so the next frame runs Awake only for the new GM, and that
		// Awake loads the save still held in PlayerPrefs.
		Engine.NewScene();
		GM nextGM = new GM();
		PlayFrames(frameStep);
		Console.WriteLine("  loaded save: level {0}, coins {1}, DigMetres level {2}, daily mission {3} at {4}/{5}", nextGM.currentSaveData.level, nextGM.currentSaveData.coins, nextGM.currentSaveData.GetMissionData(MissionType.DigMetres).level, nextGM.currentSaveData.dailyMissionData.TypeOfMission, nextGM.currentSaveData.dailyMissionData.progress, nextGM.currentSaveData.dailyMissionData.goal);

		// A null instigator tile; true and false set affectPlayer and destroyImmediately. The
		// sound, bomb trigger and chain values printed are the constructor's defaults.
		ExplosionInfo explosion = new ExplosionInfo(new Vector3(4f, -12f, 0f), 2.5f, null, null, true, false);
		Console.WriteLine("An explosion: radius {0}, sfx {1}, triggers bombs {2}, chain {3}", explosion.radius, explosion.sfx, explosion.triggerBombs, explosion.chain);
	}
}
