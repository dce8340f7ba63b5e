/*
 * Checks MusicM's fades, pause muting and escalation steps on a freshly built scene, where each
 * frame is 0.1 seconds, the menu clip lasts 20 seconds and each of the four game clips 1 second.
 */
using UnityEngine;
using Xunit;

public class MusicMTests
{
	[Fact]
	public void MenuAndGameMusicFadeToTheOptionVolumeAndPauseMutes()
	{
		Scene.Build();
		MusicM music = MusicM.inst;
		GM.inst.currentSaveData.opt_musicVolume = 0.5f;

		music.SwitchState(MusicState.Menu);
		Scene.Frames(20);
		Assert.True(music.musicSourceMenu.isPlaying);
		Assert.Equal(0.5f, music.musicSourceMenu.volume);

		music.SwitchState(MusicState.Game);
		Scene.Frames(10);
		Assert.True(music.musicSourcesGame[0].isPlaying);
		Assert.Equal(0.5f, music.musicSourcesGame[0].volume);
		Assert.Equal(0f, music.musicSourceMenu.volume);

		music.Pause(true);
		Assert.True(music.musicSourceMenu.mute && music.musicSourcesGame[0].mute && music.musicSourcesGame[1].mute);
	}

	[Fact]
	public void EscalationCrossfadesOverTwoSecondsAtTheLoopsEnd()
	{
		Scene.Build();
		MusicM music = MusicM.inst;
		AudioSource current = music.musicSourcesGame[0];
		AudioSource next = music.musicSourcesGame[1];
		music.SwitchState(MusicState.Game);
		Scene.Frames(25);

		music.SetEscalation(1);
		while (!next.isPlaying)
			Scene.Frames(1);
		// Nine frames after the next source starts is about halfway through the crossfade, so both
		// volumes sit near half.
		Scene.Frames(9);
		Assert.Equal(0.5f, next.volume, 0.06f);
		Assert.Equal(0.5f, current.volume, 0.06f);

		// Fifteen more frames end the fade, so the old source has stopped and the index moves to
		// the second source.
		Scene.Frames(15);
		Assert.Equal(1f, next.volume);
		Assert.True(next.isPlaying);
		Assert.False(current.isPlaying);
		Assert.Equal(1, music.currentSourceIndex);

		music.SwitchState(MusicState.Menu);
		music.SwitchState(MusicState.Game);
		music.SetEscalation(1);
		Assert.True(current.isPlaying);
	}

	[Fact]
	public void EscalationClimbsOneStepACallWrapsAndStepsDownPastEmptyClips()
	{
		Scene.Build();
		MusicM music = MusicM.inst;

		foreach (int expected in new int[] { 1, 2, 3, 1 })
		{
			// A request of 9 still climbs one step per call and wraps from 3 back to 1; 40 frames
			// let each change settle.
			music.SetEscalation(9);
			Assert.Equal(expected, music.escalation);
			Scene.Frames(40);
		}

		// With clip 2 empty, the step from 1 to 2 falls back to 1.
		music.musicClipsGame[2] = null;
		music.SetEscalation(9);
		Assert.Equal(1, music.newEscalation);
		Assert.Equal(1, music.escalation);
	}
}
