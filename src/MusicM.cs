/*
 * Plays menu music on one source and game music on two alternating sources. Each frame, Update
 * fades the sources for the current state toward Volume and the others to silence; Volume itself
 * eases toward the saved music option. SwitchState sets up the sources whenever the state changes.
 * SetEscalation picks the next game clip, and the SwitchEscalation coroutine waits for the current
 * clip to end before crossfading to the other source over two seconds. Update stops changing
 * volumes while that coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class MusicM : MonoBehaviour
{
	public static MusicM inst;
	public bool isMuted = false;
	public MusicState currentState;

	public AudioClip musicClipsMenu;
	public AudioSource musicSourceMenu;

	public AudioClip[] musicClipsGame;
	public AudioSource[] musicSourcesGame;

	public int escalation;
	public int newEscalation;
	bool escalating = false;
	public int currentSourceIndex = 0;

	public float Volume
	{
		get
		{
			// Without save data this is 1; otherwise it is internalVolume, which starts at 0 and
			// fades in.
			if (GM.inst != null && GM.inst.currentSaveData != null)
				return internalVolume;
			else
				return 1f;
		}
	}

	float internalVolume = 0f;

	public bool isReady = false;

	void Awake()
	{
		inst = this;
		// Sources start silent so that Update can fade them in; at least two game sources are
		// needed.
		musicSourcesGame[0].volume = 0f;
		musicSourcesGame[1].volume = 0f;
		musicSourceMenu.volume = 0f;
	}

	void Start()
	{
		escalation = 0;
	}

	public void SwitchState(MusicState state)
	{
		// Calling this again with the same state returns early, so playback is not restarted.
		if (currentState != state)
		{
			currentState = state;
			isReady = true;
		}
		else
			return;

		if (currentState == MusicState.Menu)
		{
			if (escalating)
			{
				StopAllCoroutines();
				escalating = false;
			}

			escalation = 0;
			newEscalation = 0;
			musicSourceMenu.clip = musicClipsMenu;
			musicSourceMenu.volume = 0f;
			musicSourceMenu.loop = true;
			musicSourceMenu.Play();

			musicSourcesGame[0].loop = false;
			musicSourcesGame[1].loop = false;
		}
		else
		{
			musicSourceMenu.loop = false;
			// Source 0 starts the game music, so it is the current source again after an escalation.
			currentSourceIndex = 0;
			musicSourcesGame[0].clip = musicClipsGame[0];
			musicSourcesGame[0].loop = true;
			musicSourcesGame[0].volume = 0f;
			musicSourcesGame[0].Play();
			musicSourcesGame[1].clip = musicClipsGame[1];
			musicSourcesGame[1].loop = true;
			musicSourcesGame[1].volume = 0f;
		}
	}

	public void SetEscalation(int val, bool force = false)
	{
		if (escalating && !force)
		{
			return;
		}

		// A call that is not forced raises the escalation by one step. At the last clip it drops
		// back to Length minus 3; for example, with 5 clips, 4 becomes 2.
		if (!force && val > newEscalation)
		{
			if (newEscalation == (musicClipsGame.Length - 1))
			{
				newEscalation = musicClipsGame.Length - 3;
			}
			else
			{
				newEscalation++;
			}
		}

		// Steps down past empty clip slots and stops at 0.
		while (newEscalation > 0 && musicClipsGame[newEscalation] == null)
		{
			newEscalation--;
		}

		if (escalation != newEscalation || force)
		{
			escalation = newEscalation;

			StartCoroutine(SwitchEscalation());
		}
	}

	void Update()
	{
		if (!isReady)
			return;

		if (GM.inst != null && GM.inst.currentSaveData != null)
		{
			// Moves 0.5 per second, so going from 0 to full volume takes two seconds. It uses
			// unscaled time, so the fade still runs while the game is paused.
			internalVolume = Mathf.MoveTowards(internalVolume, GM.inst.currentSaveData.opt_musicVolume, Time.unscaledDeltaTime * 0.5f);
		}

		// During an escalation the coroutine alone sets the game volumes.
		if (escalating)
			return;

		if (currentState == MusicState.Menu)
		{
			musicSourceMenu.volume = Mathf.MoveTowards(musicSourceMenu.volume, Volume, Time.unscaledDeltaTime);
			musicSourcesGame[0].volume = Mathf.MoveTowards(musicSourcesGame[0].volume, 0f, Time.unscaledDeltaTime);
			musicSourcesGame[1].volume = Mathf.MoveTowards(musicSourcesGame[1].volume, 0f, Time.unscaledDeltaTime);

		}
		else
		{
			musicSourcesGame[0].volume = Mathf.MoveTowards(musicSourcesGame[0].volume, Volume, Time.unscaledDeltaTime);
			musicSourcesGame[1].volume = Mathf.MoveTowards(musicSourcesGame[1].volume, Volume, Time.unscaledDeltaTime);
			musicSourceMenu.volume = Mathf.MoveTowards(musicSourceMenu.volume, 0f, Time.unscaledDeltaTime);

		}
	}

	IEnumerator SwitchEscalation()
	{
		if (currentState != MusicState.Game)
		{
			SwitchState(MusicState.Game);
		}

		if (escalation == 0)
		{
			yield break;
		}
		escalating = true;

		// Switches between sources 0 and 1.
		int altSourceIndex = Mathf.Abs(currentSourceIndex - 1);

		musicSourcesGame[altSourceIndex].Stop();
		musicSourcesGame[altSourceIndex].loop = true;
		musicSourcesGame[altSourceIndex].clip = musicClipsGame[escalation];
		musicSourcesGame[altSourceIndex].volume = 0f;

		// The switch waits until the current clip ends. If less than 0.5s is left, it waits a
		// further full loop; for example, a 30s clip at 29.8s waits 30.2s.
		float timeLeft = musicSourcesGame[currentSourceIndex].clip.length - musicSourcesGame[currentSourceIndex].time;
		if (timeLeft < 0.5f)
			timeLeft = musicSourcesGame[currentSourceIndex].clip.length + timeLeft;

		while (timeLeft > 0f)
		{
			// This uses scaled Time.deltaTime, so the wait follows Time.timeScale, while Update's
			// fades use unscaled time.
			timeLeft -= Time.deltaTime;
			yield return null;
		}

		musicSourcesGame[altSourceIndex].Play();

		timeLeft = 2f;

		while (timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;

			// Each frame moves Volume*dt/2, so over the 2s fade the volumes reach their targets, and
			// the lines below settle them exactly.
			musicSourcesGame[altSourceIndex].volume += Volume / (2f / Time.deltaTime);
			musicSourcesGame[currentSourceIndex].volume -= Volume / (2f / Time.deltaTime);

			yield return null;
		}

		musicSourcesGame[altSourceIndex].volume = Volume;
		musicSourcesGame[currentSourceIndex].volume = 0f;

		musicSourcesGame[currentSourceIndex].Stop();

		// The faded-out source is stopped, and the new source becomes the current one for the next
		// escalation.
		currentSourceIndex = altSourceIndex;
		escalating = false;
	}

	public void Pause(bool pause)
	{
		// Muting does not stop the sources, so their playback positions keep advancing.
		musicSourceMenu.mute = pause;
		musicSourcesGame[0].mute = pause;
		musicSourcesGame[1].mute = pause;
		isMuted = pause;
	}

}
