// Stand-in for the Unity engine, not Unity itself: MonoBehaviour, Time and the engine's own part of a
// scene, with only what the game's scripts call. Engine.PlayFrame plays one frame as Unity would.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal bool awake;
		internal bool started;

		public MonoBehaviour()
		{
			Engine.scene.Add(this);
		}

		/// <summary>
		/// Runs the routine to its first yield at once; the frames resume it after that.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add(routine);
		}

		public void StopAllCoroutines()
		{
			coroutines.Clear();
		}

		internal void Call(string name)
		{
			MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// The engine's part of the scene: every behaviour made joins it.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<MonoBehaviour> scene = new List<MonoBehaviour>();

		/// <summary>
		/// Drops the behaviours of the scene before, as loading a new scene does.
		/// </summary>
		public static void NewScene()
		{
			scene.Clear();
		}

		/// <summary>
		/// Awake of each new behaviour (all before any Start), Start once before the first Update,
		/// Update, then each running coroutine resumed once.
		/// </summary>
		public static void PlayFrame(float step)
		{
			Time.Advance(step);
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>(scene);

			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.awake)
				{
					behaviour.awake = true;
					behaviour.Call("Awake");
				}
			}

			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}

			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call("Update");

			foreach (MonoBehaviour behaviour in behaviours)
			{
				foreach (IEnumerator routine in behaviour.coroutines.ToArray())
				{
					if (behaviour.coroutines.Contains(routine) && !routine.MoveNext())
						behaviour.coroutines.Remove(routine);
				}
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			unscaledTime += step;
			time += deltaTime;
		}
	}
}
