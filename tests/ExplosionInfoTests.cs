/*
 * Checks that ExplosionInfo keeps the position, radius, instigator tile and flags it is given, and
 * defaults to no sound, triggerBombs true and chain 1.
 */
using UnityEngine;
using Xunit;

public class ExplosionInfoTests
{
	[Fact]
	public void ExplosionKeepsItsValuesWithNoSoundBombsTriggeredAndChainOne()
	{
		Tile tile = new Tile();
		ExplosionInfo explosion = new ExplosionInfo(new Vector3(1f, 2f, 0f), 2.5f, null, tile, true, false);

		Assert.Equal(2f, explosion.source.y);
		Assert.Equal(2.5f, explosion.radius);
		Assert.Same(tile, explosion.tileInstigator);
		Assert.True(explosion.affectPlayer);
		Assert.False(explosion.destroyImmediately);
		Assert.Equal(SFXType.Empty, explosion.sfx);
		Assert.True(explosion.triggerBombs);
		Assert.Equal(1, explosion.chain);
	}
}
