/*
 * Holds the settings for one explosion: where it is, how far it reaches, which digger or tile set
 * it off, whether it hurts the player, its sound, and whether it sets off bombs. The constructor
 * always starts the chain count at 1.
 */
using UnityEngine;

public struct ExplosionInfo
{
	public Vector3 source;
	public float radius;
	public Digger instigator;
	public Tile tileInstigator;
	public bool affectPlayer;
	public bool destroyImmediately;
	public SFXType sfx;
	public int chain;
	public bool triggerBombs;

	public ExplosionInfo(
		 Vector3 _source,
		 float _radius,
		 Digger _instigator,
		 Tile _tileInstigator,
		 bool _affectPlayer,
		 bool _destroyImmediately,
		 SFXType _sfx = SFXType.Empty,
		 bool _triggerBombs = true)
	{
		source = _source;
		radius = _radius;
		instigator = _instigator;
		tileInstigator = _tileInstigator;
		affectPlayer = _affectPlayer;
		destroyImmediately = _destroyImmediately;
		sfx = _sfx;
		chain = 1;
		triggerBombs = _triggerBombs;
	}
}
