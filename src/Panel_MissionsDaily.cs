using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily missions panel. selected is true while the panel is open.
/// </summary>
public class Panel_MissionsDaily : MonoBehaviour
{
	public static Panel_MissionsDaily inst = null;

	public bool selected;

	public Text missionName;
	public Text missionDescription;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// Shows today's daily mission, its description formatted with the goal.
	/// </summary>
	public void Populate()
	{
		DailyMissionData data = MM.inst.GetDailyMissionDetails();

		missionName.text = LocM.inst.GetLocalizedString(data.GetMissionNameKey(), missionName);
		missionDescription.text = string.Format(LocM.inst.GetLocalizedString(data.GetMissionDescriptionKey(), missionDescription), data.goal);
	}
}
