/*
 * Checks MusicControl on a fresh GameObject for each test. It covers loading a URL through WWW,
 * LoadedCallback on success and on failure, MusicVolume, and the fades. Files are read in the
 * background, so RunFramesUntil sleeps between frames and gives the read real time to finish.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class MusicTests
{
    private readonly GameObject m_GameObject = new GameObject("Music");
    private readonly AudioSource m_Source;
    private readonly MusicControl m_Music;

    public MusicTests()
    {
        m_Source = m_GameObject.AddComponent<AudioSource>();
        m_Music = m_GameObject.AddComponent<MusicControl>();
        m_Music.m_Debug = false;
    }

    private void RunFramesUntil(System.Func<bool> done)
    {
        // The loop is capped at 500 frames, about five seconds of sleeping. It never fails by
        // itself; the asserts after it do.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Thread.Sleep(10);
            Frames.Run(0.05f);
        }
    }

    [Fact]
    public void PlayMusic_LoadsTheUrl_ThenPlaysPausesAndStops()
    {
        string path = Path.GetTempFileName();
        bool? loaded = null;
        m_Music.LoadedCallback = lSuccess => loaded = lSuccess;

        Assert.True(m_Music.PlayMusic("file://" + path));
        Assert.False(m_Music.Ready());
        RunFramesUntil(() => loaded != null);

        Assert.True(loaded);
        Assert.True(m_Music.Ready());
        Assert.Equal("file://" + path, m_Music.URL);
        m_Music.Play();
        Assert.True(m_Source.isPlaying);
        m_Music.Pause();
        Assert.False(m_Source.isPlaying);
        m_Music.Play();
        m_Music.Stop();
        Assert.False(m_Source.isPlaying);
        File.Delete(path);
    }

    [Fact]
    public void PlayMusic_UrlThatCannotBeRead_CallsBackFailureAndClearsUrl()
    {
        bool? loaded = null;
        m_Music.LoadedCallback = lSuccess => loaded = lSuccess;

        m_Music.PlayMusic("file:///no/such/music.mp3");
        RunFramesUntil(() => loaded != null);

        Assert.False(loaded);
        Assert.Equal(string.Empty, m_Music.URL);
    }

    [Fact]
    public void MusicVolume_ZeroPauses_AboveZeroPlaysAgain()
    {
        m_Music.PlayClip(AudioClip.Create("Theme", 44100, 1, 44100, false));
        // Playback shows as started only after a frame has run.
        Frames.Run(0.05f);
        Assert.True(m_Source.isPlaying);

        // A volume of 0 pauses the source, and any volume above 0 plays it again.
        m_Music.MusicVolume(0);
        Assert.False(m_Source.isPlaying);
        m_Music.MusicVolume(0.5f);
        Assert.True(m_Source.isPlaying);
        Assert.Equal(0.5f, m_Source.volume);
    }

    [Fact]
    public void FadeIn_RisesToTheVolume_FadeOut_FallsThenPausesAndCallsBack()
    {
        bool faded = false;
        m_Music.PlayClip(AudioClip.Create("Theme", 44100, 1, 44100, false));
        Frames.Run(0.05f);

        m_Music.FadeIn(1);
        Frames.Run(0.1f);
        // FadeIn(1) rises at 1 per second, so a 0.1 s frame gives 0.1. The next 0.5 s frame stops
        // at 0.3 rather than 0.6.
        Assert.Equal(0.1f, m_Source.volume, 3);
        Frames.Run(0.5f);
        Assert.Equal(0.3f, m_Source.volume, 3);

        m_Music.FadeOut(1, () => faded = true);
        // FadeOut(1) falls from 0.3 at 1 per second: 0.2 s leaves 0.1, with no callback yet. The
        // next 0.2 s reaches zero, and the source pauses and calls back.
        Frames.Run(0.2f);
        Assert.False(faded);
        Frames.Run(0.2f);
        Assert.True(faded);
        Assert.False(m_Source.isPlaying);
    }
}
