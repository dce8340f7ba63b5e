/*
 * Tracks long-term missions and the single daily mission. MissionDetails configures one mission
 * and reads its MissionData progress record from the save data the first time it is needed.
 * DailyMissionData is serialised with TinyJSON: its convenience properties are excluded and only
 * their integer and long backing fields are saved. MM is the singleton that feeds each run's stats
 * into the missions and reports whether any mission became complete for the first time. It also
 * expires the daily mission when the day changes and generates a new one, with a goal set by type
 * and a rotation that avoids repeating types.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TinyJSON;

[System.Serializable]
public class MissionDetails
{
	public MissionType type = MissionType.CauseCaveIns;
	public int requiredLevel;
	/// <summary>
	/// Indexed by level minus one and clamped, so level 1 needs 50, level 2 needs 150, and level 3
	/// or higher needs 250.
	/// </summary>
	public int[] startAmounts = new int[] { 50, 150, 250 };

	public string missionPublicName = "MISSIONNAME";
	public string missionPublicDescription = "MISSION DESCRIPTION {0}/{1}";

	private MissionData cachedData;

	public MissionData Data
	{
		get
		{
			// Once fetched, the record is kept and never read again, so a later change to
			// GM.inst.currentSaveData is not picked up here.
			if (cachedData == null && GM.inst != null)
			{
				cachedData = GM.inst.currentSaveData.GetMissionData(type);
			}

			return cachedData;
		}
	}

	public bool IsComplete()
	{
		if (Data == null)
			return false;

		// CompleteMission raises the level after each completion, so after four completions the
		// mission never reports complete again.
		if (Data.level > 4)
			return false;

		// For example, at level 2 a progress of 160 meets the 150 required.
		if (Data.progress >= GetRequiredAmount())
			return true;

		return false;
	}

	public bool IsUnlocked()
	{
		return GM.inst.currentSaveData.level >= requiredLevel;
	}

	public void CompleteMission()
	{
		if (Data == null)
			return;

		Debug.Log("MISSION COMPLETE");
		// The reward is read at the current level before the level goes up, and the game is saved
		// after progress resets to 0.
		GM.inst.currentSaveData.AddCoins(GetReward());
		Data.level++;
		Data.progress = 0;
		GM.inst.SaveGame(true);
	}

	public void ReportProgress(int count)
	{
		if (Data == null)
			return;

		Data.progress += count;
	}

	public void ReportProgress_Level(int level)
	{
		if (Data == null)
			return;

		// Sets the progress to an absolute value, unlike ReportProgress, which adds to it.
		Data.progress = level;
	}

	public int GetReward()
	{
		if (Data == null)
			return 0;

		// Clamped the same way as startAmounts: level 1 pays 25, level 2 pays 50, and level 3 or
		// higher pays 100.
		return MM.inst.completionRewards[Mathf.Clamp(Data.level - 1, 0, MM.inst.completionRewards.Length - 1)];
	}

	public int GetRequiredAmount()
	{
		if (Data == null)
			return 0;

		return GetRequiredAmount(Data.level);
	}

	public int GetRequiredAmount(int level)
	{
		return startAmounts[Mathf.Clamp(level - 1, 0, startAmounts.Length - 1)];
	}

	public float GetNormalisedProgress()
	{
		if (Data == null)
			return 0;

		// Not clamped, so progress above the required amount gives a value greater than 1.
		return Data.progress / (float)GetRequiredAmount();
	}

}

public class MissionData
{
	public int progress = 0;
	public int level = 1;
}

public class DailyMissionData
{
	[TinyJSON.Exclude]
	public DateTime ValidDay
	{
		get
		{
			// Only forDay is serialised; this property converts it to and from a DateTime.
			return DateTime.FromBinary(forDay);
		}
		set
		{
			forDay = value.ToBinary();
		}
	}

	public int t;

	public int progress;

	public int currentState = 0;

	[TinyJSON.Exclude]
	public DailyMissionType TypeOfMission
	{
		get
		{
			// The mission type is stored as an int in t, so the enum property itself is not
			// serialised.
			return (DailyMissionType)t;
		}
		set
		{
			t = (int)value;
		}
	}

	[TinyJSON.Exclude]
	public DailyMissionState MissionState
	{
		get
		{
			return (DailyMissionState)currentState;
		}
		set
		{
			currentState = (int)value;
		}
	}

	public int goal = 100;

	public void AddProgress(int amount)
	{
		// Progress stays between 0 and goal. For example, with a goal of 50, a progress of 45 plus
		// 10 gives 50, and the state then becomes FinishedNotCollected.
		progress = Mathf.Clamp(progress + amount, 0, goal);

		if (progress == goal)
		{
			MissionState = DailyMissionState.FinishedNotCollected;
			Debug.Log("Daily mission is now ready to be turned in");
		}
	}

	public float GetNormalisedProgress()
	{
		return Mathf.Clamp(progress / (float)goal, 0f, 1f);
	}

	public bool IsComplete()
	{
		return progress >= goal;
	}

	/// <summary>
	/// The default of -1 is decoded by DateTime.FromBinary like any other stored value.
	/// </summary>
	public long forDay = -1;

	public string GetMissionNameKey()
	{
		switch (TypeOfMission)
		{
			case DailyMissionType.DrillMediumTiles:
				return "DAILYMISS_DRILLMEDIUM_NAME";
			case DailyMissionType.DrillToughTiles:
				return "DAILYMISS_DRILLTOUGH_NAME";
			case DailyMissionType.ActivateBombs:
				return "DAILYMISS_ACTIVATEBOMBS_NAME";
			case DailyMissionType.CollectGems:
				return "DAILYMISS_COLLECTGEMS_NAME";
			case DailyMissionType.SurviveCaveIns:
				return "DAILYMISS_CAVEINS_NAME";
			case DailyMissionType.SaveLifeWithShield:
				return "DAILYMISS_SAVELIFE_NAME";
			case DailyMissionType.TravelMetres:
				return "DAILYMISS_DISTANCE_NAME";
			case DailyMissionType.DrillLasers:
				return "DAILYMISS_DRILLLASERS_NAME";
			default:
				// Types without a key log a warning and return an empty key.
				Debug.LogWarning("MISSING NAME KEY FOR:" + TypeOfMission);
				return string.Empty;
		}
	}

	public string GetMissionDescriptionKey()
	{
		switch (TypeOfMission)
		{
			case DailyMissionType.DrillMediumTiles:
				return "DAILYMISS_DRILLMEDIUM_DESC";
			case DailyMissionType.DrillToughTiles:
				return "DAILYMISS_DRILLTOUGH_DESC";
			case DailyMissionType.ActivateBombs:
				return "DAILYMISS_ACTIVATEBOMBS_DESC";
			case DailyMissionType.CollectGems:
				return "DAILYMISS_COLLECTGEMS_DESC";
			case DailyMissionType.SurviveCaveIns:
				return "DAILYMISS_CAVEINS_DESC";
			case DailyMissionType.SaveLifeWithShield:
				return "DAILYMISS_SAVELIFE_DESC";
			case DailyMissionType.TravelMetres:
				return "DAILYMISS_DISTANCE_DESC";
			case DailyMissionType.DrillLasers:
				return "DAILYMISS_DRILLLASERS_DESC";
			default:
				Debug.LogWarning("MISSING DESC KEY FOR:" + TypeOfMission);
				return string.Empty;
		}
	}
}

public class MM : MonoBehaviour
{
	public List<MissionDetails> missions = new List<MissionDetails>();

	public int[] completionRewards = new int[] { 25, 50, 100 };

	public static MM inst = null;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// Only Unlock missions are updated here, and without an unlock check. Their progress is set to
	/// the player's level.
	/// </summary>
	public bool ProcessMissionProgressLevel(int level)
	{
		bool missionCompleted = false;

		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i].type == MissionType.Unlock)
			{
				bool prevCompleted = missions[i].IsComplete();

				missions[i].ReportProgress_Level(level);

				bool currCompleted = missions[i].IsComplete();

				if (!prevCompleted && currCompleted)
				{
					missionCompleted = true;
				}
			}
		}

		return missionCompleted;
	}

	public bool ProcessMissionProgressDigBots(int gemsCollected)
	{
		bool missionCompleted = false;

		for (int i = 0; i < missions.Count; i++)
		{
			bool prevCompleted = missions[i].IsComplete();

			// Locked missions get no progress.
			if (!missions[i].IsUnlocked())
				continue;

			switch (missions[i].type)
			{
				case MissionType.EmptyDigbots:
					missions[i].ReportProgress(gemsCollected);
					break;
			}

			bool currCompleted = missions[i].IsComplete();

			if (!prevCompleted && currCompleted)
			{
				missionCompleted = true;
			}
		}

		return missionCompleted;
	}

	/// <summary>
	/// Adds this run's counts to every unlocked mission. Which tile kinds count toward each mission
	/// is set by the numeric indexes passed to GetCount.
	/// </summary>
	public bool ProcessMissionProgress(float depth, int cash, float time, KillReason reason, Digger_BadGuy badGuy, Tile tile, StatContainer _tilesDrilled, StatContainer _tilesExploded, StatContainer _enemiesKilled, StatContainer _miscellaneousEvents)
	{
		bool missionCompleted = false;

		for (int i = 0; i < missions.Count; i++)
		{
			bool prevCompleted = missions[i].IsComplete();

			if (!missions[i].IsUnlocked())
				continue;

			switch (missions[i].type)
			{
				case MissionType.DigMetres:
					missions[i].ReportProgress((int)depth);
					break;
				case MissionType.CollectGems:
					missions[i].ReportProgress(cash);
					break;
				case MissionType.DrillTiles:
					missions[i].ReportProgress(_tilesDrilled.GetTotal());
					break;
				case MissionType.DrillLasers:
					missions[i].ReportProgress(_tilesDrilled.GetCount(5));
					break;
				case MissionType.CauseExplosions:
					missions[i].ReportProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.BOMB_EXPLOSIONS));
					break;
				case MissionType.DrillCrystals:
					missions[i].ReportProgress(_tilesDrilled.GetCount(4) + _tilesDrilled.GetCount(8) + _tilesDrilled.GetCount(6) + _tilesDrilled.GetCount(9) + _tilesDrilled.GetCount(7));
					break;
				case MissionType.CauseCaveIns:
					missions[i].ReportProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.CAVEINS));
					break;
				case MissionType.ProvokePink:
					missions[i].ReportProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.PINKAGGRO));
					break;
				case MissionType.KillEnemies:
					missions[i].ReportProgress(_enemiesKilled.GetTotal());
					break;
				case MissionType.DestroyLava:
					missions[i].ReportProgress(_tilesDrilled.GetCount(2) + _tilesExploded.GetCount(2));
					break;
				case MissionType.ChainReactions:
					missions[i].ReportProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.CHAINEXPLOSION));
					break;
			}

			bool currCompleted = missions[i].IsComplete();

			// This logs every complete mission, including ones already complete before this run;
			// only new completions set the return value.
			if (currCompleted)
			{
				Debug.LogWarning(string.Format("Mission: {0} is complete!", missions[i].type));
			}

			if (!prevCompleted && currCompleted)
			{
				missionCompleted = true;
			}
		}

		return missionCompleted;
	}


	public void ProcessDailyProgress(float depth, int cash, float time, KillReason reason, Digger_BadGuy badGuy, Tile tile, StatContainer _tilesDrilled, StatContainer _tilesExploded, StatContainer _enemiesKilled, StatContainer _miscellaneousEvents)
	{
		// Progress counts only while the daily mission is InProgress. Each call to
		// GetDailyMissionDetails may also expire the old mission or create a new one.
		if (GetDailyMissionDetails() == null || GetDailyMissionDetails().MissionState != DailyMissionState.InProgress)
		{
			return;
		}

		if (GetDailyMissionDetails() != null)
		{
			switch (GetDailyMissionDetails().TypeOfMission)
			{
				
				case DailyMissionType.DrillMediumTiles:
					GetDailyMissionDetails().AddProgress(_tilesDrilled.GetCount(0));
					break;
				case DailyMissionType.DrillToughTiles:
					GetDailyMissionDetails().AddProgress(_tilesDrilled.GetCount(1));
					break;
				case DailyMissionType.ActivateBombs:
					GetDailyMissionDetails().AddProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.BOMBS_ACTIVATED));
					break;
				case DailyMissionType.CollectGems:
					GetDailyMissionDetails().AddProgress(cash);
					break;
				case DailyMissionType.SurviveCaveIns:
					GetDailyMissionDetails().AddProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.CAVEINS_ENDURED));
					break;
				case DailyMissionType.SaveLifeWithShield:
					GetDailyMissionDetails().AddProgress(_miscellaneousEvents.GetCount((int)MiscellaneousEvent.SHIELD_DEATH));
					break;
				case DailyMissionType.TravelMetres:
					GetDailyMissionDetails().AddProgress((int)depth);
					break;
				case DailyMissionType.DrillLasers:
					GetDailyMissionDetails().AddProgress(_tilesDrilled.GetCount(5));
					break;
				
			}
		}

	}

	public bool AreAnyMissionsComplete()
	{
		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i].IsComplete())
				return true;
		}

		return false;
	}

	public int NumMissionsComplete()
	{
		int result = 0;

		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i].IsComplete())
				result++;
		}

		return result;
	}

	public MissionDetails GetMission(MissionType t)
	{
		// Returns the first mission of that type, or null if there is none.
		return missions.Find(p => { return p.type == t; });
	}

	/// <summary>
	/// Counts missions whose requiredLevel lies above startLevel and at or below endLevel. For
	/// example, start 3 and end 5 with missions at 4 and 5 gives true and 5; if none match,
	/// levelToDisplay stays -1.
	/// </summary>
	public bool HasPlayerUnlockedMissionsThisRun(int startLevel, int endLevel, out int levelToDisplay)
	{
		levelToDisplay = -1;
		bool newMissionsUnlocked = false;
		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i].requiredLevel > startLevel && missions[i].requiredLevel <= endLevel)
			{
				if (levelToDisplay < missions[i].requiredLevel)
				{
					levelToDisplay = missions[i].requiredLevel;
				}
				newMissionsUnlocked = true;
			}
		}
		return newMissionsUnlocked;
	}

	/// <summary>
	/// Uses its own fixed table rather than completionRewards, counting each completion a mission's
	/// level shows. For example, a mission at level 3 adds 25 + 50 and one at level 5 adds 375.
	/// </summary>
	public int GetTotalCoinsAwardedFromMissions()
	{
		int result = 0;

		for (int i = 0; i < missions.Count; i++)
		{
			// With duplicate types, this reads the first such mission's data.
			int level = GetMission(missions[i].type).Data.level;
			if (level >= 2)
			{
				result += 25;
			}
			if (level >= 3)
			{
				result += 50;
			}
			if (level >= 4)
			{
				result += 100;
			}
			if (level >= 5)
			{
				result += 200;
			}
		}

		return result;
	}

	/// <summary>
	/// Reads null and ignores writes while no save data is loaded.
	/// </summary>
	DailyMissionData DailyDataAccessor
	{
		get
		{
			if (GM.inst.currentSaveData == null)
			{
				return null;
			}

			return GM.inst.currentSaveData.dailyMissionData;
		}
		set
		{
			if (GM.inst.currentSaveData != null)
			{
				GM.inst.currentSaveData.dailyMissionData = value;
			}
		}
	}

	public DailyMissionData GetDailyMissionDetails()
	{
		if (DailyDataAccessor != null)
		{
			// Only the calendar date matters, so a mission stays valid for the whole day it was
			// created.
			if (DailyDataAccessor.ValidDay.Date != GM.inst.GetNowTime().Date)
			{
				Debug.LogWarning("Outdated daily mission detected! Clearing...");

				// The streak survives only if the stored mission was for the previous day and its
				// reward was collected. An older or uncollected mission resets the streak to 0.
				if (DailyDataAccessor.ValidDay.Date == GM.inst.GetNowTime().Date.Subtract(TimeSpan.FromDays(1)) && DailyDataAccessor.MissionState == DailyMissionState.FinishedAndCollectedReward)
				{
				}
				else
				{
					Debug.Log("Daily streak broken! Resetting...");
					GM.inst.currentSaveData.currentDailyStreak = 0;
				}

				DailyDataAccessor = null;
			}
		}

		if (DailyDataAccessor == null)
		{
			if (GM.inst.currentSaveData == null)
			{
				return null;
			}

			Debug.LogWarning("Generating a new daily mission...");

			DailyDataAccessor = new DailyMissionData();
			// This replaces the object just stored, so the setup below, read back through
			// DailyDataAccessor, goes to this second object.
			GM.inst.currentSaveData.dailyMissionData = new DailyMissionData();

			DailyDataAccessor.TypeOfMission = GetNextDailyMissionType();

			DailyDataAccessor.ValidDay = GM.inst.GetNowTime();

			switch (DailyDataAccessor.TypeOfMission)
			{
				case DailyMissionType.DrillMediumTiles:
					DailyDataAccessor.goal = 200;
					break;
				case DailyMissionType.DrillToughTiles:
					DailyDataAccessor.goal = 150;
					break;
				case DailyMissionType.ActivateBombs:
					DailyDataAccessor.goal = 50;
					break;
				case DailyMissionType.CollectGems:
					// The goal is three times the average. For example, an average of 120 gives
					// 360. It is at least 100, so with little or no history it is not 0.
					DailyDataAccessor.goal = Mathf.Max((int)(GM.inst.currentSaveData.cashStat.GetAverage() * 3f), 100);
					break;
				case DailyMissionType.SurviveCaveIns:
					DailyDataAccessor.goal = 15;
					break;
				case DailyMissionType.SaveLifeWithShield:
					DailyDataAccessor.goal = 6;
					break;
				case DailyMissionType.TravelMetres:
					// Uses the same rule as CollectGems, but with the depth average. For example,
					// an average of 40 gives 120, and an average of 20 gives 60, which is raised
					// to 100.
					DailyDataAccessor.goal = Mathf.Max((int)(GM.inst.currentSaveData.depthStat.GetAverage() * 3f), 100);
					break;
				case DailyMissionType.DrillLasers:
					DailyDataAccessor.goal = 40;
					break;
			}


			// Refreshes the daily panel only while it is showing.
			if (Panel_MissionsDaily.inst != null && Panel_MissionsDaily.inst.selected)
			{
				Panel_MissionsDaily.inst.Populate();
			}
		}

		return DailyDataAccessor;
	}

	/// <summary>
	/// The order of this list sets the order in which GetNextDailyMissionType walks the types.
	/// </summary>
	List<DailyMissionType> availableDailyTypes = new List<DailyMissionType>()
	{
		DailyMissionType.DrillMediumTiles,
		DailyMissionType.ActivateBombs,
		DailyMissionType.CollectGems,
		DailyMissionType.DrillToughTiles,
		DailyMissionType.SurviveCaveIns,
		DailyMissionType.TravelMetres,
		DailyMissionType.SaveLifeWithShield,
		DailyMissionType.DrillLasers
	};

	/// <summary>
	/// Starts at a random index and walks every type once, wrapping around, and keeps the last
	/// unserved type it meets. For example, with 8 types and a start of 2, it visits 3 through 7,
	/// then 0, 1 and 2. The served list is cleared once it holds every type, so types repeat only
	/// after all have been served.
	/// </summary>
	DailyMissionType GetNextDailyMissionType()
	{
		int index = UnityEngine.Random.Range(0, availableDailyTypes.Count);
		DailyMissionType type = DailyMissionType.DrillMediumTiles;

		if (GM.inst.currentSaveData.dailyMissionTypesServed.Count == availableDailyTypes.Count)
		{
			Debug.Log("All daily mission types served, resetting...");
			GM.inst.currentSaveData.dailyMissionTypesServed.Clear();
		}

		for (int i = 0; i < availableDailyTypes.Count; i++)
		{
			index++;

			if (index >= availableDailyTypes.Count)
			{
				index = 0;
			}

			if (GM.inst.currentSaveData.dailyMissionTypesServed.Contains((int)availableDailyTypes[index]))
			{
				continue;
			}

			type = availableDailyTypes[index];
		}

		if (GM.inst.currentSaveData.dailyMissionTypesServed.Count == availableDailyTypes.Count)
		{
			Debug.Log("All daily mission types served, resetting...");
			GM.inst.currentSaveData.dailyMissionTypesServed.Clear();
		}
		// Recording the type keeps it from being chosen again before the rotation is cleared.
		GM.inst.currentSaveData.dailyMissionTypesServed.Add((int)type);

		return type;
	}
}
