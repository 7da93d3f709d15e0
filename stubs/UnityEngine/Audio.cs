// Stand-in for Unity's audio and WWW, which are not rebuilt: an AudioSource only keeps its state and
// no sound is played; WWW really reads its URL, and nothing it reads is decoded.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum AudioType
    {
        MPEG
    }

    public class AudioClip : Object
    {
        internal WWW m_WWW;

        public float length { get; private set; }

        /// <summary>
        /// A clip made by Create is ready at once; one from a WWW once its bytes are read.
        /// </summary>
        public bool isReadyToPlay
        {
            get { return m_WWW == null || (m_WWW.isDone && m_WWW.error == null); }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        public bool mute;
        public bool ignoreListenerVolume;
        public float time;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays the clip on from its time: after Pause it goes on, after Stop it starts again.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        /// <summary>
        /// Moves the time on by one frame; the source stops at its clip's end unless it loops.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
                return;
            time += deltaTime;
            if (time >= clip.length)
            {
                if (!loop)
                    Stop();
                else if (clip.length > 0)
                    time %= clip.length;
            }
        }
    }

    public class WWW
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private readonly Task<byte[]> m_Load;
        private AudioClip m_Clip;

        public string url { get; private set; }

        /// <summary>
        /// Starts reading the URL (file:// or http://) in the background.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            m_Load = Task.Run(() =>
            {
                Uri uri = new Uri(url);
                return uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : s_Http.GetByteArrayAsync(uri);
            });
        }

        public bool isDone
        {
            get { return m_Load.IsCompleted; }
        }

        public string error
        {
            get { return m_Load.IsFaulted ? m_Load.Exception.InnerException.Message : null; }
        }

        public AudioClip audioClip
        {
            get { return GetAudioClip(true, false, AudioType.MPEG); }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            if (m_Clip == null)
                m_Clip = new AudioClip { m_WWW = this };
            return m_Clip;
        }

        public void Dispose()
        {
            // The read ends by itself: there is nothing to release.
        }
    }
}
