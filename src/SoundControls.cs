/*
 * Forwards Play, Stop and Pause to the sibling AudioSource, which Awake caches and sets to ignore
 * the AudioListener's volume.
 */
using UnityEngine;

public class SoundControls : MonoBehaviour {
	private AudioSource m_AudioSource;
	private bool m_SoundActive = true;
	
	// Methods 
	void Awake () {
		m_AudioSource = GetComponent<AudioSource>();
		if(m_AudioSource == null){
			Debug.LogError ("No AudioSource for Sound");
			return;
		}
		m_AudioSource.ignoreListenerVolume = true;
	}
	
	public void Play(){
		m_AudioSource.Play();
	}
	
	public void Stop(){
		m_AudioSource.Stop();
	}
	
	public void Pause(){
		m_AudioSource.Pause();
	}
}
