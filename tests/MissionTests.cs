/*
 * Tests MM's permanent missions on a scene that Scene.Build makes. The tests cover progress from
 * runs, digbots and levels, locked missions, completion with its reward and save, clamped amounts,
 * the overview totals, and the save's round trip through TinyJSON and PlayerPrefs.
 */
using TinyJSON;
using UnityEngine;
using Xunit;

public class MissionTests
{
	static MissionData Data(MissionType type)
	{
		// Reads the mission's data as stored in the save.
		return MM.inst.GetMission(type).Data;
	}

	static bool Run(float depth, StatContainer tilesDrilled, StatContainer tilesExploded, StatContainer enemiesKilled)
	{
		// Cash 0, 60 seconds and no miscellaneous events, so only depth and the three given stats
		// count.
		return MM.inst.ProcessMissionProgress(depth, 0, 60f, KillReason.None, null, null, tilesDrilled, tilesExploded, enemiesKilled, new StatContainer());
	}

	[Fact]
	public void RunRaisesEachUnlockedMissionByItsType()
	{
		Scene.Build();

		// DigMetres takes the run's depth of 60, and DestroyLava's expected 9 comes from the tile
		// counts.
		Assert.True(Run(60f, Scene.Counts(2, 5, 5, 3), Scene.Counts(2, 4), Scene.Counts(0, 7)));
		Assert.Equal(60, Data(MissionType.DigMetres).progress);
		Assert.Equal(9, Data(MissionType.DestroyLava).progress);

		// 30 is recorded, yet the call reports no completion.
		Assert.False(MM.inst.ProcessMissionProgressDigBots(30));
		Assert.Equal(30, Data(MissionType.EmptyDigbots).progress);

		// Unlock's progress is set to level 2, which completes it.
		Assert.True(MM.inst.ProcessMissionProgressLevel(2));
		Assert.Equal(2, Data(MissionType.Unlock).progress);
	}

	[Fact]
	public void ProgressSkipsLockedMissionsAndReportsOnlyTheCallThatCompletes()
	{
		Scene.Build();

		// KillEnemies is locked at level 1, so its 7 kills are ignored, and 40 metres falls short
		// of DigMetres' 50.
		Assert.False(Run(40f, Scene.Counts(), Scene.Counts(), Scene.Counts(0, 7)));
		Assert.Equal(0, Data(MissionType.KillEnemies).progress);
		// 80 reaches 50 and reports true; at 120 the mission was already complete, so the call
		// reports false.
		Assert.True(Run(40f, Scene.Counts(), Scene.Counts(), Scene.Counts()));
		Assert.False(Run(40f, Scene.Counts(), Scene.Counts(), Scene.Counts()));
		Assert.Equal(120, Data(MissionType.DigMetres).progress);

		// A level change moves only Unlock, here to 4.
		MM.inst.ProcessMissionProgressLevel(4);
		Assert.Equal(120, Data(MissionType.DigMetres).progress);
		Assert.Equal(4, Data(MissionType.Unlock).progress);
	}

	[Fact]
	public void CompletingPaysTheRewardRaisesTheLevelAndSaves()
	{
		Scene.Build();
		MissionDetails mission = MM.inst.GetMission(MissionType.DigMetres);
		// 75 against the 50 needed gives a normalised progress of 1.5.
		mission.ReportProgress(75);

		Assert.True(mission.IsComplete());
		Assert.True(mission.IsUnlocked());
		Assert.False(MM.inst.GetMission(MissionType.KillEnemies).IsUnlocked());
		Assert.Equal(50, mission.GetRequiredAmount());
		Assert.Equal(1.5f, mission.GetNormalisedProgress());
		Assert.Equal(25, mission.GetReward());

		// Completing pays 25 coins, raises the level to 2, resets progress and saves, as the
		// PlayerPrefs read below confirms.
		mission.CompleteMission();
		Assert.Equal(25, GM.inst.currentSaveData.coins);
		Assert.Equal(2, mission.Data.level);
		Assert.Equal(0, mission.Data.progress);
		Assert.False(mission.IsComplete());
		Assert.Equal(25, JSON.Load(PlayerPrefs.GetString("SaveData")).Make<SaveData>().coins);
	}

	[Fact]
	public void RewardsAndAmountsClampAndLevelsAboveFourNeverComplete()
	{
		Scene.Build();
		MissionDetails mission = MM.inst.GetMission(MissionType.DigMetres);
		// At level 4, 250 completes the mission; the amounts needed for levels 0 and 9 clamp to
		// the first level's 50 and the fourth level's 250.
		mission.Data.level = 4;
		mission.ReportProgress(250);

		Assert.True(mission.IsComplete());
		Assert.Equal(100, mission.GetReward());
		Assert.Equal(50, mission.GetRequiredAmount(0));
		Assert.Equal(250, mission.GetRequiredAmount(9));

		// Beyond level 4, no amount of progress completes the mission.
		mission.Data.level = 5;
		mission.ReportProgress(1000);
		Assert.False(mission.IsComplete());
	}

	[Fact]
	public void OverviewCountsAndSumsTheConfiguredMissions()
	{
		Scene.Build();
		Assert.False(MM.inst.AreAnyMissionsComplete());
		// 50 metres and level 2 each complete their mission at level 1, which makes two complete.
		Data(MissionType.DigMetres).progress = 50;
		Data(MissionType.Unlock).progress = 2;
		Data(MissionType.DestroyLava).level = 3;
		Data(MissionType.KillEnemies).level = 5;

		Assert.True(MM.inst.AreAnyMissionsComplete());
		Assert.Equal(2, MM.inst.NumMissionsComplete());
		Assert.Equal(3, MM.inst.GetMission(MissionType.KillEnemies).requiredLevel);
		// A type with no configured mission gives null.
		Assert.Null(MM.inst.GetMission(MissionType.ChainReactions));
		Assert.Equal(450, MM.inst.GetTotalCoinsAwardedFromMissions());

		int levelToDisplay;
		// The level-3 KillEnemies unlock falls in 1 to 3; starting from 3 finds none, so
		// levelToDisplay is -1.
		Assert.True(MM.inst.HasPlayerUnlockedMissionsThisRun(1, 3, out levelToDisplay));
		Assert.Equal(3, levelToDisplay);
		Assert.False(MM.inst.HasPlayerUnlockedMissionsThisRun(3, 9, out levelToDisplay));
		Assert.Equal(-1, levelToDisplay);
	}

	[Fact]
	public void SaveComesBackAtTheNextStartWithoutTheExcludedViews()
	{
		Scene.Build();
		Data(MissionType.DigMetres).level = 3;
		Data(MissionType.DigMetres).progress = 7;
		GM.inst.currentSaveData.AddCoins(40);
		GM.inst.currentSaveData.cashStat.AddCount(0, 90);
		GM.inst.currentSaveData.depthStat.AddCount(0, 30);
		DailyMissionData daily = MM.inst.GetDailyMissionDetails();
		daily.AddProgress(5);
		// Writes the save to PlayerPrefs without PlayerPrefs.Save.
		GM.inst.SaveGame(false);

		string stored = PlayerPrefs.GetString("SaveData");
		// The stored JSON holds the daily mission's raw fields, but not the views marked Exclude.
		foreach (string field in new string[] { "\"t\"", "\"currentState\"", "\"forDay\"", "\"progress\"", "\"goal\"" })
			Assert.Contains(field, stored);
		foreach (string view in new string[] { "ValidDay", "TypeOfMission", "MissionState" })
			Assert.DoesNotContain(view, stored);

		// The new GM's Awake on the next frame loads the stored save, which replaces GM.inst.
		new GM();
		Scene.Frames(1);
		SaveData loaded = GM.inst.currentSaveData;
		Assert.Equal(40, loaded.coins);
		Assert.Equal(90f, loaded.cashStat.GetAverage());
		Assert.Equal(3, loaded.GetMissionData(MissionType.DigMetres).level);
		Assert.Equal(7, loaded.GetMissionData(MissionType.DigMetres).progress);
		Assert.Equal(daily.TypeOfMission, loaded.dailyMissionData.TypeOfMission);
		Assert.Equal(daily.ValidDay, loaded.dailyMissionData.ValidDay);
		Assert.Equal(5, loaded.dailyMissionData.progress);
		Assert.Equal(daily.goal, loaded.dailyMissionData.goal);
		// Drawing the daily mission recorded its type number as served.
		Assert.Equal(new int[] { daily.t }, loaded.dailyMissionTypesServed);
	}
}
