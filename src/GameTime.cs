/*
 * Wraps Unity's clocks and multiplies each one by the level manager's gameSpeed, using a factor of
 * 1 while no LM instance exists.
 */
using UnityEngine;

public static class GameTime
{
    public static float GameTimeMultiplier
    {
        get
        {
            if (LM.inst != null)
            {
                return LM.inst.gameSpeed;
            }

            return 1f;
        }
    }

    public static float deltaTime
    {
        get
        {
            return Time.deltaTime * GameTimeMultiplier;
        }
    }

    public static float unscaledDeltaTime
    {
        get
        {
            // The unscaled values are multiplied too, so they ignore Time.timeScale but still
            // follow gameSpeed.
            return Time.unscaledDeltaTime * GameTimeMultiplier;
        }
    }

    public static float time
    {
        get
        {
            return Time.time * GameTimeMultiplier;
        }
    }

    public static float unscaledTime
    {
        get
        {
            return Time.unscaledTime * GameTimeMultiplier;
        }
    }

    public static float multiplier
    {
        get
        {
            // This is the inverse of the speed factor. For example, a gameSpeed of 2 gives 0.5.
            return 1f / GameTimeMultiplier;
        }
    }
}
