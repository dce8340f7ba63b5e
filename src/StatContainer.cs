using System.Collections.Generic;

/// <summary>
/// Counts by index: a tile kind, an enemy kind, a MiscellaneousEvent, or a run.
/// </summary>
public class StatContainer
{
	public Dictionary<int, int> counts = new Dictionary<int, int>();

	public void AddCount(int index, int amount)
	{
		counts[index] = GetCount(index) + amount;
	}

	public int GetCount(int index)
	{
		int count;
		counts.TryGetValue(index, out count);
		return count;
	}

	public int GetTotal()
	{
		int total = 0;

		foreach (int count in counts.Values)
			total += count;

		return total;
	}

	/// <summary>
	/// The mean of the entries, 0 when there are none.
	/// </summary>
	public float GetAverage()
	{
		if (counts.Count == 0)
			return 0f;

		return GetTotal() / (float)counts.Count;
	}
}
