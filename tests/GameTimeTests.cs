/*
 * Checks that GameTime scales Unity's four clocks by LM.inst.gameSpeed, with the multiplier as its
 * inverse, and falls back to Unity's clocks when LM.inst is null.
 */
using UnityEngine;
using Xunit;

public class GameTimeTests
{
	[Fact]
	public void ClocksFollowTheGameSpeedAndRunUnscaledWithoutLM()
	{
		Scene.Build();
		LM.inst.gameSpeed = 2f;
		// One frame makes Unity's clocks nonzero, so the doubling shows.
		Scene.Frames(1);

		Assert.Equal(Time.deltaTime * 2f, GameTime.deltaTime);
		Assert.Equal(Time.unscaledDeltaTime * 2f, GameTime.unscaledDeltaTime);
		Assert.Equal(Time.time * 2f, GameTime.time);
		Assert.Equal(Time.unscaledTime * 2f, GameTime.unscaledTime);
		// A game speed of 2 gives a multiplier of 1 / 2 = 0.5.
		Assert.Equal(0.5f, GameTime.multiplier);

		// With no LM, GameTime reads Unity's clocks unchanged and its multiplier is 1.
		LM.inst = null;
		Assert.Equal(Time.deltaTime, GameTime.deltaTime);
		Assert.Equal(Time.time, GameTime.time);
		Assert.Equal(1f, GameTime.multiplier);
	}
}
