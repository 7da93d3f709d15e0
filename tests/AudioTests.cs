using UnityEngine;
using Xunit;

// OAudio's lists and the stand-in's frames are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AudioTests
{
    /// <summary>
    /// Each clip's length is samples divided by frequency: 4410/44100 gives 0.1 s, or two frames,
    /// and 8820/44100 gives 0.2 s, or four frames.
    /// </summary>
    private readonly AudioClip[] m_Clips = { AudioClip.Create("Chip", 4410, 1, 44100, false), AudioClip.Create("Deal", 8820, 1, 44100, false) };
    private readonly AudioSource m_Sfx = new GameObject("SFX").AddComponent<AudioSource>();

    public AudioTests()
    {
        // No music source is passed, since these tests only use sound effects.
        OAudio.Init(m_Sfx, null, m_Clips);
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
            Frames.Run(0.05f);
    }

    [Fact]
    public void PlaySound_PlaysTheClipOnTheSfxSource_WhileSoundIsActive()
    {
        OAudio.PlaySound(1);
        Assert.True(m_Sfx.isPlaying);
        Assert.Same(m_Clips[1], m_Sfx.clip);

        m_Sfx.Stop();
        // SoundActive is set back before the assert, so a failing assert cannot leave sound
        // switched off for the tests that run after this one.
        OAudio.SoundActive = false;
        OAudio.PlaySound(0);
        OAudio.SoundActive = true;
        Assert.False(m_Sfx.isPlaying);
    }

    [Fact]
    public void StandaloneSound_PlaysAtItsPositionThenRemovesItselfWithItsObject()
    {
        OAudio sound = OAudio.PlaySound(new Vector3(1, 2, 3), "Chips", 0, false);
        GameObject gameObject = sound.gameObject;

        Assert.True(sound.IsPlaying);
        Assert.Equal(2, gameObject.transform.position.y);
        Assert.True(OAudio.AllAudio.Contains(sound) && OAudio.AllSounds.Contains(sound));

        // Four frames are 0.2 s of game time, as long as the longer clip, so the sound has ended
        // and removed itself.
        RunFrames(4);
        Assert.False(OAudio.AllAudio.Contains(sound) || OAudio.AllSounds.Contains(sound));
        // Removing the component clears its link to the GameObject, so the object no longer finds
        // an OAudio.
        Assert.Null(gameObject.GetComponent<OAudio>());
    }

    [Fact]
    public void KeptSound_StaysListedOnceFinishedUntilRemoved_AndPausedOneIsNotRemoved()
    {
        OAudio kept = OAudio.PlaySound(new GameObject("Kept"), m_Clips[0], true);
        OAudio paused = OAudio.PlaySound(new GameObject("Paused"), 0, false);
        paused.Pause();
        Assert.False(kept.GetComponent<AudioSource>().ignoreListenerVolume);

        // Clip 0 lasts 0.1 s, so four frames finish the kept sound, which stays listed; the paused
        // one is not removed either.
        RunFrames(4);
        Assert.True(kept.ClipFinished);
        Assert.True(OAudio.AllAudio.Contains(kept) && OAudio.AllAudio.Contains(paused));

        OAudio.Remove(kept);
        OAudio.Remove(paused);
        Assert.False(OAudio.AllAudio.Contains(kept) || OAudio.AllSounds.Contains(paused));
    }

    [Fact]
    public void AddToQueue_PlaysTheQueuedClipNext()
    {
        OAudio sound = OAudio.PlaySound(new GameObject("Table").transform, "", 0, false);
        sound.AddToQueue(1, true);

        // Three frames, 0.15 s, are enough for the queued clip 1 to take over on the same OAudio.
        RunFrames(3);
        Assert.True(sound.IsPlaying);
        Assert.Same(m_Clips[1], sound.GetComponent<AudioSource>().clip);

        // Five more frames are 0.25 s, longer than clip 1's 0.2 s, so the queue has run out.
        RunFrames(5);
        Assert.True(sound.ClipFinished);
        OAudio.Remove(sound);
    }

    [Fact]
    public void StandaloneSound_ControlsActOnItsSource()
    {
        OAudio sound = OAudio.PlaySound(new GameObject("Controls"), 1, true);
        AudioSource source = sound.GetComponent<AudioSource>();

        sound.Mute();
        Assert.True(source.mute);
        sound.UnMute();
        sound.Volume = 0.5f;
        sound.FadeOut();
        RunFrames(1);
        // One frame of 0.05 s after FadeOut takes the volume from 0.5 to 0.45.
        Assert.Equal(0.45f, source.volume, 3);
        sound.Stop();
        Assert.False(sound.IsPlaying);
        sound.Play();
        Assert.True(sound.IsPlaying && !source.mute);
        OAudio.Remove(sound);
    }

    [Fact]
    public void AllAudio_ActsOnEverySound_AndIsEnabledStopsThenReplaysThem()
    {
        OAudio first = OAudio.PlaySound(new GameObject("First"), 0, true);
        OAudio second = OAudio.PlaySound(new GameObject("Second"), 1, true);

        OAudio.AllAudio.MuteAll();
        Assert.True(first.GetComponent<AudioSource>().mute && second.GetComponent<AudioSource>().mute);
        OAudio.AllAudio.UnMuteAll();
        Assert.False(first.GetComponent<AudioSource>().mute);
        OAudio.AllAudio.PauseAll();
        Assert.False(first.IsPlaying || second.IsPlaying);
        OAudio.AllAudio.PlayAll();
        Assert.True(first.IsPlaying && second.IsPlaying);

        // Setting IsEnabled to false stops every listed sound, and setting it back to true plays
        // them again.
        OAudio.AllAudio.IsEnabled = false;
        Assert.False(first.IsPlaying || second.IsPlaying);
        OAudio.AllAudio.IsEnabled = true;
        Assert.True(first.IsPlaying && second.IsPlaying);
        OAudio.Remove(first);
        OAudio.Remove(second);
    }

    [Fact]
    public void SoundControls_DriveTheAudioSourceOfItsObject()
    {
        GameObject gameObject = new GameObject("Sound");
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = m_Clips[1];
        SoundControls controls = gameObject.AddComponent<SoundControls>();

        controls.Play();
        Assert.True(source.isPlaying);
        controls.Pause();
        Assert.False(source.isPlaying);
        controls.Play();
        controls.Stop();
        Assert.False(source.isPlaying);
    }
}
