// Stand-in for the Unity engine, not Unity itself: AudioClip and AudioSource, which play no sound.
// A source's time runs on the unscaled clock from Play, wrapping at the clip's end while it loops.
using System;

namespace UnityEngine
{
	public class AudioClip
	{
		public float length { get; private set; }

		public AudioClip(float length)
		{
			this.length = length;
		}
	}

	public class AudioSource
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		float currentVolume;
		float playStart;

		public float volume
		{
			get { return currentVolume; }
			set { currentVolume = Mathf.Clamp(value, 0f, 1f); }
		}

		public float time
		{
			get
			{
				if (!isPlaying || clip == null)
					return 0f;

				float played = Time.unscaledTime - playStart;
				return loop ? played % clip.length : Math.Min(played, clip.length);
			}
		}

		public void Play()
		{
			isPlaying = true;
			playStart = Time.unscaledTime;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
