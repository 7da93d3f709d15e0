using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Audio Manager and Player.
///  - StandAloneSounds are also in the AllSounds Collection, 
/// </summary>
/// <remarks>
/// <para>Init() : You will have to supply SFX and Music AudioSource, and SFX AudioClips loaded from some resource folder maintained by you.</para>
/// <para>Init(AudioSource lSfx, AudioSource lMusic, AudioClip[] lSounds) : Music and Standalone sounds won't be initializd</para>
/// <para>The Standalone Sounds REMOVE themselves when they are done playing, unless you set the KeepAudioAfterUse bool to true</para>
/// <para>To Create a StandAloneSound</para>
/// <para>OAudio.PlaySound(position or transform, name of sound, indexOfSoundFile, keepAliveAfterUse bool)</para>
/// <para>Use the standalone object to Pause, Stop, Mute, UnMute, FadeOut and AddToQueue (of this object's internal audio clips), of this Singular Sound Object</para>
/// <para>To Preserving an instance, add a childObject to your class, then call the PlaySound(YOUR CHILD OBJECT, soundId, keepAfterUse bool)</para>
/// Use AllAudio.PlayAll(), MuteAll() ... on ALL AUDIO, using the AllAudio Class.
/// </remarks>
public class OAudio : MonoBehaviour
{
    /// <summary>
    /// Shared source for PlaySound(int). m_Sounds is indexed by sound id.
    /// </summary>
    private static AudioSource m_Audio = null;
	private static AudioClip[] m_Sounds = null;
	private static bool m_SoundActive = true; // M_Sfx Enabled
	private static WWW m_MusicWWW = null;
	private static float m_OverallVolume = 1.0f;
	
	// Properties
	public static bool SoundActive{
		get {return m_SoundActive;}
		set {m_SoundActive = value;}
	}
	
	public static float OverallVolume{
		get {return m_OverallVolume;}
		set {m_OverallVolume = value;}
	}


    /// <summary>
    /// Every OAudio made through the PlaySound overloads joins both collections.
    /// </summary>
    public static AllAudio AllAudio = new AllAudio();
    public static AllAudio AllSounds = new AllAudio();
    public bool KeepAudioAfterUse = false;
    public bool IsPaused = false;
    public bool IsMuted = false;
    public bool IsStandAlone = false;
    public AudioClip Clip = null;
    public bool ClipFinished = false;
    private bool hasBegun = false;
    private AudioSource audioSource = null;
    private WWW www;
    public List<AudioClip> AudioQueue = new List<AudioClip>();
    public bool ToBePlayedWhenResumed = false;
    private bool fadeOut = false;
    private bool _isEnabled = true;
    internal static event EventHandler<EventArgs> OnMusicChanged;
    internal event EventHandler<EventArgs> OnIsEnabledChanged;

	
	/// Static Methods
	/// <param name="lAudio">Standard SFX AudioSource</param>
	/// <param name="lMusic">Standard Background Music AudioSource</param>
	/// <param name="lSounds">Background SFX Audio Clips</param>
    public static void Init(AudioSource lAudio, AudioSource lMusic, AudioClip[] lSounds) 
	{
        m_Audio = lAudio;
		m_Sounds = lSounds;
    }

	/// <summary>
	/// Call this method first to set the background SFX Audio Clips
	/// </summary>
	/// <param name="lSounds">L sounds.</param>
	public static void Init(AudioClip[] lSounds)
	{
		m_Sounds = lSounds;
	}
	
	/// <summary>
	/// Plays the SFX.
	/// </summary>
	/// <param name="lSoundId">L sound identifier.</param>
    public static void PlaySound(int lSoundId)
	{
        if (m_SoundActive)
		{
            // Ignored while the shared source is still playing, so the current sound is never cut
            // off. Ids at or past m_Sounds.Length are ignored.
            if (!m_Audio.isPlaying)
			{
				if (lSoundId < m_Sounds.Length)
				{
                   m_Audio.clip = m_Sounds[lSoundId]; // Plays the sound defined at Init() 
				   m_Audio.Play();
				}
            }
        }
    }
	
	
	/// <remarks>
	/// Static method that Remove Object for given OAudio passed in!
	/// </remarks>
	public static void Remove(OAudio audio)
	{
		audio.Stop();
		if(AllAudio.Contains(audio))
				AllAudio.Remove(audio);
		if(AllSounds.Contains(audio))
				AllSounds.Remove(audio);
	}

    static public OAudio PlaySound(Transform parent, string name, int soundID, bool keepAfterUse)
    {
        GameObject gO = null;
        // A blank name is replaced by the clip name plus the current time.
        if (name.Trim() != string.Empty)
        {
            gO = new GameObject(name);
        }
        else
        {
            gO = new GameObject(m_Sounds[soundID].name + " : " + Time.time.ToString());
        }
        // Placed at the parent's origin so the sound follows the parent.
        gO.transform.parent = parent;
        gO.transform.localPosition = Vector3.zero;

        OAudio OAudio = PlaySound(gO, soundID, keepAfterUse);
        // Set after creation so Destroy removes the whole created GameObject.
        OAudio.IsStandAlone = true;

        return OAudio;
    }

    /// Preferred over PlaySound(GameObject gO, AudioClip sound, bool keepAfterUse, bool lIgnoreListenerVolume), 
	/// because with this method, you can Init() the background SFX once, and play them at will, with retriving them from anywhere.
	/// Overload that accepts a gameObject, that's already part of scene graph. Can accept index to AudioClip, from the array loaded up Init.
    static public OAudio PlaySound(GameObject gO, int soundID, bool keepAfterUse)
    {

        // Reuses components already on gO, so the object's clip is replaced. Each call adds it to
        // the collections again, and Remove drops only one entry per call.
        OAudio OAudio = gO.GetComponent<OAudio>();
        if (OAudio == null)
        {
            OAudio = gO.AddComponent<OAudio>();
        }
        AudioSource audioSource = gO.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gO.AddComponent<AudioSource>();
        }
        // The Add calls below reassign IsEnabled from each collection in turn, so AllSounds
        // decides the final value.
        if (!AllAudio.IsEnabled || !AllSounds.IsEnabled)
            OAudio.IsEnabled = false;
        else
            OAudio.IsEnabled = true;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = m_Sounds[soundID];
		audioSource.volume = m_OverallVolume; 
        OAudio.Clip = audioSource.clip;
        OAudio.KeepAudioAfterUse = keepAfterUse;
        // Marks the sound as started so Play actually plays and Update's finished check applies.
        OAudio.hasBegun = true;
		
        AllAudio.Add(OAudio);
        AllSounds.Add(OAudio);

        OAudio.Play();
        return OAudio;
    }
    /// Preferred over PlaySound(GameObject gO, AudioClip sound, bool keepAfterUse, bool lIgnoreListenerVolume), 
	/// because with this method, you can Init() the background SFX once, and play them at will, with retriving them from anywhere.
	/// Overload that accepts a gameObject, that's already part of scene graph. Can accept just the AudioClip, with out any initialization.
    static public OAudio PlaySound(GameObject gO, AudioClip sound, bool keepAfterUse, bool lIgnoreListenerVolume = false, float lVolume = 1)
    {

        OAudio OAudio = gO.GetComponent<OAudio>();
        if (OAudio == null)
        {
            OAudio = gO.AddComponent<OAudio>();
        }
        AudioSource audioSource = gO.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gO.AddComponent<AudioSource>();
        }
        if (!AllAudio.IsEnabled || !AllSounds.IsEnabled)
            OAudio.IsEnabled = false;
        else
            OAudio.IsEnabled = true;
        audioSource.loop = false;
		audioSource.ignoreListenerVolume = lIgnoreListenerVolume;
        // E.g. overall volume 0.5 with lVolume 0.8 gives 0.4.
        audioSource.volume = m_OverallVolume * lVolume; 
        audioSource.playOnAwake = false;
        audioSource.clip = sound;
        OAudio.Clip = audioSource.clip;
        OAudio.KeepAudioAfterUse = keepAfterUse;
        OAudio.hasBegun = true;

        AllAudio.Add(OAudio);
        AllSounds.Add(OAudio);

        OAudio.Play();
        return OAudio;
    }

	/// supply a "" gObject name, Takes indexed SoundID, for background SFX, probably from within an array. 
	/// Overload that creates a new GameObject for the standalone sound. The selected AudioClip from an array loaded up the Init() method
    static public OAudio PlaySound(Vector3 pos, string name, int soundID, bool keepAfterUse)
    {
        GameObject gO = null;
        if (name.Trim() != string.Empty)
        {
            gO = new GameObject(name);
        }
        else
        {
            gO = new GameObject(m_Sounds[soundID].name + " : " + Time.time.ToString());
        }
        gO.transform.position = pos;
        OAudio OAudio = gO.AddComponent<OAudio>();
        OAudio.KeepAudioAfterUse = keepAfterUse;
        OAudio.IsStandAlone = true;

        AudioSource audioSource = gO.AddComponent<AudioSource>();
        if (!AllAudio.IsEnabled || !AllSounds.IsEnabled)
            OAudio.IsEnabled = false;
        else
            OAudio.IsEnabled = true;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = m_Sounds[soundID];
		audioSource.volume = m_OverallVolume; 
        OAudio.hasBegun = true;

        // Play runs before the Add calls here, so it uses only the enabled state set above.
        OAudio.Play();

        AllAudio.Add(OAudio);
        AllSounds.Add(OAudio);

        return OAudio;
    }

    public bool IsPlaying
    {
        get
        {
            return GetComponent<AudioSource>().isPlaying;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return this._isEnabled;
        }
        set
        {
            this._isEnabled = value;
            // Disabling stops playback. Enabling never restarts it.
            if (!this._isEnabled)
                Stop();

            if (this.OnIsEnabledChanged != null)
                OnIsEnabledChanged(this, new EventArgs());
        }
    }

    private AudioSource getAudioSource()
    {
        if (audioSource == null && base.gameObject != null)
            audioSource = base.gameObject.GetComponent<AudioSource>();
        return audioSource;
    }

    void Start()
    {
        if (getAudioSource() != null)
        {
            Clip = audioSource.clip;
            // A source not playing at Start leaves hasBegun false, which keeps Update from
            // removing it and Play from starting it.
            hasBegun = audioSource.isPlaying;
        }
    }
    // Update is called once per frame
    void Update()
    {
		if (this.gameObject == null)
		{
            RemoveFromLists();
			
		}

        if (getAudioSource() != null)
        {
            if (!hasBegun && www != null)
            {
                if (www.audioClip.isReadyToPlay)
                {
                    hasBegun = true;
                    getAudioSource().clip = www.audioClip;
                    Play();
                }
            }

            //if audioSource is no longer playing destroy this
            if (hasBegun && !IsPaused && !audioSource.isPlaying && AudioQueue.Count == 0)
            {
                // Finished means started, not paused, silent and with an empty queue. A disabled
                // sound is silent too, so it is removed here unless KeepAudioAfterUse is set.
                ClipFinished = true;
                if (!KeepAudioAfterUse)
                    Destroy();
            }
            else if (hasBegun && !IsPaused && !audioSource.isPlaying)
            {
                // The queue plays first in, first out, each clip taking over once the previous one
                // stops.
                audioSource.clip = AudioQueue[0];
                Play();
                AudioQueue.RemoveAt(0);
            }

            if (hasBegun && !IsPaused && fadeOut)
            {
                if (audioSource.volume > 0)
                {
                    // Frame-based, 0.05 per frame: from 1.0 it reaches 0 after 20 frames at any
                    // frame rate. The volume is not restored afterwards.
                    audioSource.volume -= 0.05f;
                }
                else
                {
                    fadeOut = false;
                }
            }
        }
    }

    /// <remarks>
    /// Instance method, removing object after it's done playing,
    /// Also Destroys it's corresponding MonBeheaviour Reference, that was initially created.
    /// </remarks>
    public void Destroy()
    {

        // Leaves the collections before destruction so bulk calls never reach a destroyed
        // component.
        RemoveFromLists();

        if (IsStandAlone)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            // A sound attached to someone else's object removes only its AudioSource and this
            // component, leaving the host object.
            GameObject.Destroy(this.audioSource);
            GameObject.Destroy(this.gameObject.GetComponent<OAudio>());
        }
    }

    /// <remarks>
    /// Instance method, Puse the Player.
    /// </remarks>
    public void Pause()
    {
		if (this.gameObject == null)
		{
            RemoveFromLists();	
		}

        getAudioSource().Pause();
        IsPaused = true;
    }

    public void RemoveFromLists()
    {
        if (AllAudio.Contains(this))
            AllAudio.Remove(this);
        if (AllSounds.Contains(this))
            AllSounds.Remove(this);
    }

    /// <remarks>
    /// Instance method, Resume the Player. Plays the Background SFX.
    /// </remarks>
    public void Play()
    {
		if (this.gameObject == null)
		{
            RemoveFromLists();
			
		}
        // Cleared even when disabled, so Update then treats the silent sound as finished.
        IsPaused = false;
        var source = getAudioSource();
        if (IsEnabled && hasBegun && source != null)
            source.Play();
    }

    /// <remarks>
    /// Instance method Stop the Playing SFX abruptly.
    /// </remarks>
    public void Stop()
    {
        getAudioSource().Stop();
        IsPaused = false;
    }

    /// <remarks>
    /// Mute the Playing Audio.
    /// </remarks>
    public void Mute()
    {
        audioSource.mute = true;
    }

    /// <remarks>
    /// Un Mute the playing Audio.
    /// </remarks>
    public void UnMute()
    {
        audioSource.mute = false;
    }

    /// <remarks>
    /// Fade Out the Player AND Playing SFX.
    /// </remarks>
    public void FadeOut()
    {
        fadeOut = true;
    }

    /// <remarks>
    /// AddToQueue : Call after Init(). soundID is indexed to your SFX
    /// </remarks>
    public void AddToQueue(int soundID, bool keepAfterUse)
    {
		if (this.gameObject == null)
		{
            RemoveFromLists();
			
		}
        AudioQueue.Add(m_Sounds[soundID]);
        // Applies to the whole object, so the last call wins.
        KeepAudioAfterUse = keepAfterUse;
    }

    public float Volume
    {
        get
        {
            audioSource = getAudioSource();
            if (audioSource != null)
                return audioSource.volume;
            return 0;
        }
        set
        {
            audioSource = getAudioSource();
            if (audioSource != null)
                audioSource.volume = value;
        }
    }
}

/// <summary>
/// Bulk control over a set of OAudio instances.
/// </summary>
public class AllAudio
{
    public OAudio SoundToBePlayedOnResume;
    public List<OAudio> AudioClips = new List<OAudio>();
    private bool _isEnabled = true;

    public AllAudio()
    {
        // Unsubscribing first keeps each instance subscribed once to the static event.
        OAudio.OnMusicChanged -= OAudio_OnMusicChanged;
        OAudio.OnMusicChanged += new EventHandler<EventArgs>(OAudio_OnMusicChanged);
    }

    public bool IsEnabled
    {
        get
        {
            return this._isEnabled;
        }
        set
        {
            this._isEnabled = value;
            // Enabling restarts every member, paused ones included. When disabling, each member is
            // stopped and Play then only clears IsPaused.
            enableAll(this._isEnabled);
        }
    }

    private void enableAll(bool enable)
    {
        this._isEnabled = enable;
        foreach (OAudio audio in AudioClips)
        {
            audio.IsEnabled = enable;
            audio.Play();
        }
        if (this._isEnabled && SoundToBePlayedOnResume != null)
            SoundToBePlayedOnResume.Play();
    }

    void oAudio_OnIsEnabledChanged(object sender, EventArgs e)
    {
        OAudio audio = sender as OAudio;
        if (AudioClips.Contains(audio))
        {
            // A member enabled from anywhere re-enables this collection. Disabling a member leaves
            // the flag alone.
            if (audio.IsEnabled)
                _isEnabled = true;
        }
    }

    void OAudio_OnMusicChanged(object sender, EventArgs e)
    {
        if (AudioClips.Contains(sender as OAudio))
        {
            if (SoundToBePlayedOnResume != null)
                SoundToBePlayedOnResume.ToBePlayedWhenResumed = false;

            // The most recent member raising the event becomes the one resumed on enable, and the
            // previous one loses its flag.
            SoundToBePlayedOnResume = sender as OAudio;
            SoundToBePlayedOnResume.ToBePlayedWhenResumed = true;
        }
    }

    public void PauseAll()
    {
        foreach (OAudio audio in AudioClips)
            audio.Pause();
    }

    public void PlayAll()
    {
        foreach (OAudio audio in AudioClips)
            audio.Play();
    }

    public void MuteAll()
    {
        foreach (OAudio audio in AudioClips)
            audio.Mute();
    }

    public void UnMuteAll()
    {
        foreach (OAudio audio in AudioClips)
            audio.UnMute();
    }

    public void Add(OAudio oAudio)
    {
        // Unsubscribing first keeps a re-added sound subscribed once. The member's enabled state
        // is forced to the collection's.
        oAudio.OnIsEnabledChanged -= oAudio_OnIsEnabledChanged;
        oAudio.OnIsEnabledChanged += new EventHandler<EventArgs>(oAudio_OnIsEnabledChanged);
        oAudio.IsEnabled = IsEnabled;

        AudioClips.Add(oAudio);
    }

    public bool Contains(OAudio oAudio)
    {
        return AudioClips.Contains(oAudio);
    }

    public void Remove(OAudio oAudio)
    {
        oAudio.OnIsEnabledChanged -= oAudio_OnIsEnabledChanged;
        // List.Remove drops only the first matching entry.
        AudioClips.Remove(oAudio);
    }
}
