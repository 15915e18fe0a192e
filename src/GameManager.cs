/*
 * Singleton for game flow. It times the opening audio and hint, pauses and resumes with
 * Time.timeScale, reloads scenes, and shows the win and lose panels. It also holds getMax, which
 * the aura turrets use to find the strongest aura level on an enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public AudioClip gameBeginAudio;
	public AudioClip hintAudio;
	public AudioClip winAudio;
	public AudioClip loseAudio;

	public GameObject hint;
	public GameObject help;
	public GameObject menu;
	public GameObject win;
	public GameObject lose;

	public static GameManager instance;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		//显示游戏简介
		Invoke ("PlayBeginAudio", 1);
		Invoke ("ShowHint", 6);
	}
	//只有游戏过程中才会出现的暂停菜单
	public void ShowMenu ()
	{
		menu.SetActive (true);
		//设置游戏暂停
		Time.timeScale = 0;
	}
	
	public void Continue ()
	{
		//游戏继续
		Time.timeScale = 1;
		menu.SetActive (false);
	}
	
	public void Retry ()
	{
		Time.timeScale = 1;
		// timeScale is reset first because it is global and would otherwise stay 0 from the pause
		// menu after loading.
		SceneManager.LoadScene (1);
	}
	
	public void Home ()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}
	//获胜
	public void Win ()
	{
		hint.GetComponent<Text> ().text = "恭喜！所有敌人都已被您消灭，游戏将在10秒之后结束！";
		ShowHint ();
		// Invoke counts scaled time, so pausing delays the win panel.
		Invoke ("ShowWin", 10);
	}
	
	public void Lose ()
	{
		ShowLose ();
	}
	
	public void ShowWin ()
	{
		Time.timeScale = 0;
		win.SetActive (true);
		AudioPlay (winAudio);
	}
	
	public void ShowLose ()
	{
		Time.timeScale = 0;
		lose.SetActive (true);
		Camera.main.GetComponent<AudioSource> ().clip = loseAudio;
		Camera.main.GetComponent<AudioSource> ().Play ();
	}
	
	public void ShowHelp ()
	{
		help.SetActive (true);
	}
	
	public void HideHelp ()
	{
		help.SetActive (false);
	}
	//在地图上的简介
	public void ShowHint ()
	{
		//显示提示文本
		hint.SetActive (true);
		//播放提示音
		AudioPlay (hintAudio);
		//在10秒之后隐藏
		Invoke ("HideHint", 10);
	}
	
	public void HideHint ()
	{
		hint.SetActive (false);
	}
	public void PlayBeginAudio ()
	{
		AudioPlay (gameBeginAudio);
	}
	public void AudioPlay (AudioClip clip)
	{
		AudioManager.instance.HintPlay (clip);
	}
	//求最大值
	public float getMax (List<float> arr)
	{
		// Starting at 0 returns 0 for an empty list and ignores negatives; [1, 3, 2] gives 3.
		float total = 0;
		foreach (float val in arr) {
			if (val > total)
				total = val;
		}
		return total;
	}
	
	public GameObject FindHideChildGameObject (GameObject parent, string childName)
	{ 
    
		// Searches depth-first in Transform order, checking the node itself before its children.
		// It therefore also reaches inactive children and returns the first match.
		if (parent.name == childName) return parent; 
    
		if (parent.transform.childCount < 1) return null; 
    
		GameObject gameObj = null; 
    
		for (int i = 0; i < parent.transform.childCount; i++) { 
			GameObject item = parent.transform.GetChild (i).gameObject; 
			gameObj = this.FindHideChildGameObject (item, childName); 
      
			if (gameObj != null) break; 
		} 
    
		return gameObj; 
	} 
}
