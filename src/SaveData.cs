using System.Collections.Generic;

/// <summary>
/// The player's save. The permanent missions' data is kept by MissionType.
/// </summary>
public class SaveData
{
	public int level = 1;
	public int coins;

	public int opt_language;
	public float opt_musicVolume = 1f;

	public int currentDailyStreak;
	public DailyMissionData dailyMissionData;
	public List<int> dailyMissionTypesServed = new List<int>();

	// One entry per finished run.
	public StatContainer cashStat = new StatContainer();
	public StatContainer depthStat = new StatContainer();

	public Dictionary<MissionType, MissionData> missionData = new Dictionary<MissionType, MissionData>();

	public void AddCoins(int amount)
	{
		coins += amount;
	}

	/// <summary>
	/// Stores a new MissionData the first time a type is asked for.
	/// </summary>
	public MissionData GetMissionData(MissionType type)
	{
		MissionData data;

		if (!missionData.TryGetValue(type, out data))
		{
			data = new MissionData();
			missionData[type] = data;
		}

		return data;
	}
}
