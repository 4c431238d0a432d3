/*
 * Keeps one persistent sound manager that holds the audio sources and clips other code reaches
 * through getInstance, and starts the background music when it wakes.
 */
using UnityEngine;

public class SoundMNG : MonoBehaviour
{
	private static SoundMNG instance = null;
	public static SoundMNG getInstance()
	{
		if(instance == null)
		{
			// Finds the instance in the scene lazily when Awake has not registered one yet.
			instance = Object.FindObjectOfType(typeof(SoundMNG)) as SoundMNG;
		}
		return instance;
	}
	                     
	public AudioSource sfxAudio;
	public AudioSource bgmAudio;
	public AudioSource bgmAudioOver;
	public AudioSource upgradeSfxAudio;
	public AudioSource criticalSfxAudio;
	public AudioSource bgmAudioVictory;
	
	public AudioClip buttonSound;
	public AudioClip disabledSound;
	public AudioClip bgmSound;
	public AudioClip upgradeSound;
	public AudioClip getRewardSound;
	public AudioClip criticalSound;
	public AudioClip speedUpFuncActiveSound;
	
	void Awake()
	{
		// A later copy destroys its own GameObject, so the playback calls below act on the first
		// instance.
		if (!instance)
			instance = this;
		else
			Destroy(gameObject);
		
		DontDestroyOnLoad(this.gameObject);
		
		SoundMNG.getInstance().bgmAudio.Play();
		SoundMNG.getInstance().bgmAudioOver.Stop();
	}
}
