/*
 * Singleton that plays hint clips on the second AudioSource of its object, and plays one-shot
 * clips moved 90% of the way toward the main camera.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	AudioSource[] arrAllAudioSource;

	void Awake()
	{
		instance = this;
		arrAllAudioSource = gameObject.GetComponents<AudioSource> ();
	}
	public void HintPlay(AudioClip clip){
		arrAllAudioSource [1].clip = clip;
		arrAllAudioSource [1].Play ();
	}
	public void AudioPlay(AudioClip clip,Vector3 pos){
		Vector3 tarPos = Camera.main.transform.position - pos;
		tarPos *= 0.9f;
		AudioSource.PlayClipAtPoint (clip,pos+tarPos,10f);
	}


}
