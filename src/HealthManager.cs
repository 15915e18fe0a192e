/*
 * Singleton that tracks player health, starting at 30. ChangeHealth updates the label, plays a
 * sound, calls GameManager.Lose at 0 or below, and spawns a floating +n or -n label.
 */
using UnityEngine;
using UnityEngine.UI;

//生命管理器
public class HealthManager : MonoBehaviour
{

	public static HealthManager instance;
	public void AudioPlay(AudioClip clip)
	{
		AudioManager.instance.HintPlay (clip);
	}

	public int health = 30;
	
	public Text healthText;
	public Text healthIncre;
	public AudioClip healthAudio;

	void Awake ()
	{
		instance = this;
		healthText.text = health.ToString ();
	}
	
	
	public void ChangeHealth (int change)
	{
		health += change;
		healthText.text = health.ToString ();
		AudioPlay (healthAudio);
		if (health <= 0) {
			GameManager.instance.Lose ();
		}
		string message;
		// A change of 0 shows as 0, since only positive values get the plus sign.
		if (change > 0)
			message = "+" + change;
		else
			message = change.ToString ();
		
		ShowIncre (message);
	}

	public void ShowIncre (string message)
	{
		Text healthTex = Instantiate (healthIncre);
		healthTex.GetComponent<Transform> ().SetParent (GameObject.Find ("MainMenu").GetComponent<Transform> (), true); 
		
		healthTex.text = message;
		Destroy (healthTex.gameObject, 0.95f);
	}
}
