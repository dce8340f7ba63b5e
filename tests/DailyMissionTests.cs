/*
 * Tests how MM serves, rolls over and advances the daily mission, each test on a scene that
 * Scene.Build makes. Run feeds MM one finished run in which only the drilled tiles vary.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class DailyMissionTests
{
	static void Run(StatContainer tilesDrilled)
	{
		// Depth 0, cash 0 and empty stats except tilesDrilled, so only the drilled counts can move
		// progress.
		MM.inst.ProcessDailyProgress(0f, 0, 60f, KillReason.None, null, null, tilesDrilled, new StatContainer(), new StatContainer(), new StatContainer());
	}

	[Fact]
	public void OpenPanelShowsTodaysMissionWithItsGoalFromTheRunAverage()
	{
		Scene.Build();
		Panel_MissionsDaily.inst.selected = true;
		SaveData save = GM.inst.currentSaveData;
		// Every type except CollectGems is marked as served, so the rule that each type is served
		// once before any repeats leaves only CollectGems.
		foreach (DailyMissionType type in Enum.GetValues(typeof(DailyMissionType)))
		{
			if (type != DailyMissionType.CollectGems)
				save.dailyMissionTypesServed.Add((int)type);
		}
		// Two runs of 100 and 140 give an average of 120; the expected goal of 360 is three times
		// that.
		save.cashStat.AddCount(0, 100);
		save.cashStat.AddCount(1, 140);

		DailyMissionData daily = MM.inst.GetDailyMissionDetails();
		Assert.Equal(DailyMissionType.CollectGems, daily.TypeOfMission);
		Assert.Equal(360, daily.goal);
		Assert.Equal(DateTime.Today, daily.ValidDay.Date);
		// Within the same day the same object comes back, and no new mission is drawn.
		Assert.Same(daily, MM.inst.GetDailyMissionDetails());
		Assert.Equal("Gem Hunter", Panel_MissionsDaily.inst.missionName.text);
		Assert.Equal("Collect 360 cash in gems", Panel_MissionsDaily.inst.missionDescription.text);
	}

	[Fact]
	public void EachTypeIsServedOnceBeforeAnyRepeats()
	{
		Scene.Build();
		HashSet<DailyMissionType> served = new HashSet<DailyMissionType>();

		for (int day = 0; day < 8; day++)
		{
			DailyMissionData daily = MM.inst.GetDailyMissionDetails();
			served.Add(daily.TypeOfMission);
			// Empty runs add nothing, so each day's mission stays InProgress.
			Run(new StatContainer());
			Assert.Equal(DailyMissionState.InProgress, daily.MissionState);
			// Moving the day back makes the next call treat the mission as outdated and draw a new
			// one.
			daily.ValidDay = daily.ValidDay.AddDays(-1);
		}

		// Eight distinct types after eight days is every DailyMissionType.
		Assert.Equal(8, served.Count);
	}

	[Fact]
	public void OutdatedMissionIsDroppedAndKeepsTheStreakOnlyIfCollectedYesterday()
	{
		Scene.Build();
		SaveData save = GM.inst.currentSaveData;
		save.currentDailyStreak = 4;
		// Yesterday's mission was collected, so the streak of 4 is kept and a fresh mission for
		// today starts at 0.
		save.dailyMissionData = new DailyMissionData { ValidDay = DateTime.Now.AddDays(-1), MissionState = DailyMissionState.FinishedAndCollectedReward, progress = 9 };

		DailyMissionData daily = MM.inst.GetDailyMissionDetails();
		Assert.Equal(4, save.currentDailyStreak);
		Assert.Equal(DateTime.Today, daily.ValidDay.Date);
		Assert.Equal(0, daily.progress);

		// Yesterday's mission was left InProgress, so the streak drops to 0.
		save.dailyMissionData = new DailyMissionData { ValidDay = DateTime.Now.AddDays(-1) };
		MM.inst.GetDailyMissionDetails();
		Assert.Equal(0, save.currentDailyStreak);

		save.currentDailyStreak = 4;
		// Collected, but two days ago, so the streak still drops to 0.
		save.dailyMissionData = new DailyMissionData { ValidDay = DateTime.Now.AddDays(-2), MissionState = DailyMissionState.FinishedAndCollectedReward };
		MM.inst.GetDailyMissionDetails();
		Assert.Equal(0, save.currentDailyStreak);
	}

	[Fact]
	public void ProgressCountsWhileInProgressAndStopsAtTheGoal()
	{
		Scene.Build();
		DailyMissionData daily = new DailyMissionData { ValidDay = DateTime.Now, TypeOfMission = DailyMissionType.DrillLasers, goal = 40 };
		GM.inst.currentSaveData.dailyMissionData = daily;

		// 25 counts toward the goal of 40, then the second run reaches 50, which stops at 40 and
		// finishes the mission.
		Run(Scene.Counts(5, 25));
		Assert.Equal(25, daily.progress);
		Assert.Equal(DailyMissionState.InProgress, daily.MissionState);

		Run(Scene.Counts(5, 25));
		Assert.Equal(40, daily.progress);
		Assert.Equal(DailyMissionState.FinishedNotCollected, daily.MissionState);

		// Once the mission is finished, runs add nothing, even with progress set back to 0.
		daily.progress = 0;
		Run(Scene.Counts(5, 25));
		Assert.Equal(0, daily.progress);
	}
}
