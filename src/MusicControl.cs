/*
 * Plays background music on the GameObject's AudioSource, either downloaded from a URL with WWW or
 * passed in as an AudioClip, through a state machine that Update advances every frame. PlayMusic
 * and PlayClip set up the clip and enter Loading or Init. Update moves Loading to Init once
 * download and clip are ready, then goes to Play or Stop depending on whether playing was
 * requested, and fires the one-shot callbacks. FadeIn and FadeOut only set state and duration;
 * Update changes the volume. m_URL identifies the current track, so asking for the same one again
 * does not reload it.
 */
using UnityEngine;
using System;

public class MusicControl : MonoBehaviour {
	public delegate void MusicLoadedCallback(bool lSuccess);
	public delegate void MusicCallback();
	
	public enum eMusicState{
		Loading,
		Init,
		Play,
		Pause,
		Stop,
		End,
		FadeIn,
		FadeOut,
		Error
		
	}
	private AudioSource m_AudioSource;
	/// <summary>
	/// State starts as Error, so Ready() reports true before anything is loaded.
	/// </summary>
	private eMusicState m_State = eMusicState.Error;
	private eMusicState m_PreviousState = eMusicState.Error;
	private WWW m_MusicWWW;
	
	public float m_PlayLength = -1; // If -1 then full length
	public float m_FadeLength = 5;
	public float m_MaxVolume = 1;
	public bool m_Debug = true;
	
	
	private float 	  m_FadeDuration;
	/// <summary>
	/// This is the player-chosen level; the audible volume is m_Volume * m_MaxVolume, and fades aim
	/// at that product.
	/// </summary>
	private float	  m_Volume = 0.3f;
	private string 	  m_URL = string.Empty;
	
	private MusicLoadedCallback m_MusicLoadedCallback;
	private MusicCallback m_MusicCallback;
	private MusicCallback m_EndCallback;
	
	private bool 	m_AutoPlay;
	/// <summary>
	/// This is true when the clip came from PlayClip; such clips are not destroyed when replaced,
	/// while downloaded ones are.
	/// </summary>
	private bool 	m_ClipSource;
	
	
	// Properties
	public MusicLoadedCallback LoadedCallback{
		set { m_MusicLoadedCallback = value;}
	}
	
	
	public string URL {
		get{ return m_URL;}
	}
	
	// Methods
	void Awake () {
		m_AudioSource = GetComponent<AudioSource>();
		if(m_AudioSource == null){
			Debug ("No AudioSource for Music");
			return;
		}
		m_AudioSource.ignoreListenerVolume = true;
		m_AudioSource.volume = m_Volume;
	}

	void Update () {
		if(m_AudioSource != null){
			// Each state change is logged once, because m_PreviousState is brought up to date
			// here.
			if( m_Debug && m_State != m_PreviousState ){
				Debug("Music : Previous State : " + m_PreviousState.ToString() + " : New State : " + m_State.ToString());
				m_PreviousState = m_State;
			}
			
			switch(m_State){
				case eMusicState.Loading:
					if(m_MusicWWW != null){
						if(string.IsNullOrEmpty(m_MusicWWW.error )){
							if(m_AudioSource.clip != null){
								// Loading moves on only when the clip can play and the download
								// has finished; until then this is checked again every frame.
								if(m_AudioSource.clip.isReadyToPlay && m_MusicWWW.isDone){
									m_State = eMusicState.Init;
								}
							}else{
								m_State = eMusicState.Error;
								if(m_MusicLoadedCallback != null){
									m_MusicLoadedCallback(false);
									m_MusicLoadedCallback = null;
								}
							}
						}else{
							Debug("Music ERROR: " + m_MusicWWW.error);
							m_State = eMusicState.Error;
							if(m_MusicLoadedCallback != null){
								// Clearing the URL lets a later PlayMusic with the same address
								// start a new download instead of only calling back.
								m_URL = string.Empty;
								m_MusicLoadedCallback(false);
								m_MusicLoadedCallback = null;
							}
						}
					}else{
						Debug("Music ERROR: No WWW stream for downloading audio asset");
						m_State = eMusicState.Error;
						if(m_MusicLoadedCallback != null){
							m_URL = string.Empty;
							m_MusicLoadedCallback(false);
							m_MusicLoadedCallback = null;
						}
					}
					break;
					
				case eMusicState.Init:
					if(m_MusicCallback != null){
						m_MusicCallback();
						m_MusicCallback = null;
					}
				
					// PlayClip sets m_AutoPlay, and so does Play() called during loading, so a
					// requested track starts as soon as it is ready.
					if(m_AutoPlay){
						m_AutoPlay = false;
						m_State = eMusicState.Play;
						m_AudioSource.loop = true;
						m_AudioSource.Play();
						Debug(string.Format("Audio Playing {0}", m_AudioSource.clip.length));
					}else{
						Debug("Music Ready and Stopped");
						m_State = eMusicState.Stop;
					}
				
					if(m_MusicLoadedCallback != null){
						m_MusicLoadedCallback(true);
						m_MusicLoadedCallback = null;
					}
					break;
					
				case eMusicState.Play:
					// Example: with a 60 s clip, m_PlayLength 30 and m_FadeLength 5, at 30 s there
					// are 30 s left, which is more than 5, so a 5 s fade-out runs and EndMusic
					// follows.
					if(!m_AudioSource.loop){
						if(m_AudioSource.time >= m_AudioSource.clip.length){
							EndMusic();
						}else if(m_AudioSource.time >= m_PlayLength && m_PlayLength > 0 && (m_AudioSource.clip.length - m_AudioSource.time) > m_FadeLength){
							FadeOut(m_FadeLength, EndMusic);
						}
					}
					break;
				
				case eMusicState.FadeIn:
					// Volume climbs by 1 per m_FadeDuration seconds and stops at the target; with
					// target 0.3 and duration 2, it gets there after 0.6 s.
					m_AudioSource.volume += Time.deltaTime/m_FadeDuration;
					if(m_AudioSource.volume >= m_Volume * m_MaxVolume){
						m_AudioSource.volume = m_Volume * m_MaxVolume;
						m_State = eMusicState.Play;
					}
					break;
					
				case eMusicState.FadeOut:
					m_AudioSource.volume -= Time.deltaTime/m_FadeDuration;
					if(m_AudioSource.volume <= 0){
						// Volume is reset to the target after stopping, so a later Play is heard
						// at the normal level.
						m_AudioSource.volume = m_Volume * m_MaxVolume;
						m_AudioSource.Stop();
						m_State = eMusicState.Pause;
						if(m_MusicCallback != null){
							m_MusicCallback();
							m_MusicCallback = null;
						}
					}
					break;

				case eMusicState.Pause:
					break;
				
				case eMusicState.Stop:
					break;
				
				case eMusicState.End:
					break;
				
				case eMusicState.Error:
					break;
					
			}
			
		}
	}
	
	
	// Methods 
	
	public bool PlayMusic(string lURL){
		// For the same URL nothing reloads, and the loaded callback fires at once with true.
		if(m_URL != lURL){
			Debug("Music PlayMusic : Destory : " + m_URL );
			if(m_AudioSource != null && m_AudioSource.clip != null && !m_ClipSource ){
				Destroy(m_AudioSource.clip);
				m_AudioSource.clip = null;
			}
			if(m_MusicWWW != null){
				m_MusicWWW.Dispose();
				m_MusicWWW = null;
			}
			Debug("Music PlayMusic : Play : " + lURL);
			m_ClipSource = false;
			m_URL = lURL;
			
			m_MusicWWW = new WWW(lURL);
			m_State = eMusicState.Loading;
			m_AutoPlay = false;
			string tClipURL = m_MusicWWW.url;
			int lIndexStart = tClipURL.LastIndexOf('/');
			int lIndexEnd = tClipURL.LastIndexOf('.');
			// Example: a URL ending in "music/theme.mp3" names the clip "theme"; unless both a
			// slash and a dot sit past index 0, the whole URL is kept.
			if(lIndexStart > 0 && lIndexEnd > 0){
				tClipURL = tClipURL.Substring(lIndexStart+1, lIndexEnd - (lIndexStart+1));
			}

			// The clip is requested as MPEG, 2D and not streamed; a null result fails at once with
			// Error.
			m_AudioSource.clip = m_MusicWWW.GetAudioClip(false,false,AudioType.MPEG);

			if(m_AudioSource.clip != null){
				Debug("Music PlayMusic : m_AudioSource.clip : " + tClipURL);
				m_AudioSource.clip.name = tClipURL;
				return true;
			}else{
				Debug("Music PlayMusic : m_AudioSource.clip : ERROR");
				m_State = eMusicState.Error;
				return false;
			}
			
		}else{
			if(m_MusicLoadedCallback != null){
				m_MusicLoadedCallback(true);
				m_MusicLoadedCallback = null;
			}
		}
		return true;
	}
	
	public void PlayClip(AudioClip lAudioClip){
		if(lAudioClip == null){return;} // return if no clip is specified.

		if(m_URL != lAudioClip.name){ // If this clip is already being used just resume playing
			if(m_AudioSource != null && m_AudioSource.clip != null && !m_ClipSource ){
				Destroy(m_AudioSource.clip);
				m_AudioSource.clip = null;
			}
			m_AutoPlay = true;
			m_URL = lAudioClip.name;
			m_AudioSource.clip = lAudioClip;
			m_State = eMusicState.Init;
			m_ClipSource = true;
			Debug("Play Clip : " + m_URL );
		}else{
			Play(false); // Resume Play
		}
	}
	
	public void Play(bool lFromStart = false){
		// Outside Pause or Stop, for example while loading, the request is only stored, and Update
		// honours it at Init.
		if(m_State == eMusicState.Pause || m_State == eMusicState.Stop ){
			if(lFromStart) {
				m_AudioSource.time = 0;
			}
			if(!m_AudioSource.isPlaying){
				m_AudioSource.loop = true;
				m_AudioSource.Play();
			}
			m_State = eMusicState.Play;
		}else{
			m_AutoPlay = true;
		}
	}
	
	public void Stop(){
		if(m_AudioSource != null && m_AudioSource.isPlaying){
			m_AudioSource.Stop();
		}
		m_State = eMusicState.Stop;
	}
	
	public void Pause(){
		if(m_State == eMusicState.Play){
			m_AudioSource.Pause();
			m_State = eMusicState.Pause;
		}
	}
	
	public void FadeIn(float lDuration){
		if(lDuration > 0 ){
			if(!m_AudioSource.isPlaying){
				m_AudioSource.loop = true;
				m_AudioSource.Play();
			}
			m_State = eMusicState.FadeIn;
			m_AudioSource.volume = 0;
			m_FadeDuration = lDuration;
		}
	
	}
	
	public void FadeOut(float lDuration, MusicCallback lFadeCallback){
		if(lDuration > 0 && m_AudioSource.isPlaying){
			// A fade already running keeps its duration and current volume; only the callback is
			// replaced.
			if(m_State != eMusicState.FadeOut){
				m_State = eMusicState.FadeOut;
				m_FadeDuration = lDuration;
				m_AudioSource.volume = m_Volume * m_MaxVolume;	
				m_MusicCallback = lFadeCallback;
				// Fade Out then pause
			}
			m_MusicCallback = lFadeCallback;
		}
	
	}
	
	private void EndMusic(){
		Debug("Music : End " + m_URL);
		m_State = eMusicState.End;
		if(m_EndCallback != null){
			m_EndCallback();
		}
	
	}
	
	
	
	
	public void MusicVolume(float lVolume){
		// Crossing zero pauses or resumes playback; during a fade the new level becomes the fade
		// target instead of being applied at once.
		if(m_Volume > 0 && lVolume <= 0 ){
			Pause();
		}else if(m_Volume <= 0 && lVolume > 0 ){
			Play();
		}
		m_Volume = lVolume;
		if(m_State != eMusicState.FadeOut && m_State != eMusicState.FadeIn ){
			m_AudioSource.volume = m_Volume * m_MaxVolume;
		}
	
	}
	
	public float MusicVolume( ){
		return m_Volume;	
	}
		
	public bool Ready(){
		// Ready returns false while the clip is loading or waiting in Init for its first Update.
		return (m_State != eMusicState.Loading && m_State != eMusicState.Init);
	}
	
	private void Debug(string lString){
		if(m_Debug){
			DebugVU.Log (lString);	
		}
	}
}
