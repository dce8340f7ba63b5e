public enum MissionType
{
	CauseCaveIns,
	Unlock,
	EmptyDigbots,
	DigMetres,
	CollectGems,
	DrillTiles,
	DrillLasers,
	CauseExplosions,
	DrillCrystals,
	ProvokePink,
	KillEnemies,
	DestroyLava,
	ChainReactions
}

public enum DailyMissionType
{
	DrillMediumTiles,
	DrillToughTiles,
	ActivateBombs,
	CollectGems,
	SurviveCaveIns,
	SaveLifeWithShield,
	TravelMetres,
	DrillLasers
}

// A new DailyMissionData has currentState 0, so InProgress comes first.
public enum DailyMissionState
{
	InProgress,
	FinishedNotCollected,
	FinishedAndCollectedReward
}

public enum MiscellaneousEvent
{
	BOMB_EXPLOSIONS,
	CAVEINS,
	PINKAGGRO,
	CHAINEXPLOSION,
	BOMBS_ACTIVATED,
	CAVEINS_ENDURED,
	SHIELD_DEATH
}

// MusicM starts at the first state and ignores a switch to the state it has, so the first is neither
// Menu nor Game.
public enum MusicState
{
	None,
	Menu,
	Game
}

public enum SFXType
{
	Empty
}

public enum KillReason
{
	None
}
