/*
 * Menu buttons that load scene 1 to play, show or hide the map and help panels, and quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SelectMap : MonoBehaviour {
	public GameObject help;
	public GameObject map;

	public void EnterGame(){
		SceneManager.LoadScene(1);
	}

	public void EnterMap(){
		map.SetActive (true);
	}
	public void LeaveMap()
	{
		map.SetActive (false);
	}


	public void ShowHelp(){
		help.SetActive(true);
	}
	public void HideHelp(){
		help.SetActive(false);
	}
	public void QuitGame(){
		Application.Quit ();
	}
}
