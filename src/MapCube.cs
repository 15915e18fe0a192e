/*
 * A buildable tile that holds at most one tower. BuildTurret, UpgradeTurret and DestroyTurret swap
 * the tower object on top of it, track its data and level, and play an effect and a sound. Each
 * then lets the SpecialTowerBase on the same object apply its bonus. The tile also tints itself
 * red while hovered if it is empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapCube : MonoBehaviour
{
	public void AudioPlay(AudioClip clip)
	{
		AudioManager.instance.HintPlay (clip);
	}
	//用于存储在此块上的塔
	[HideInInspector]
	public GameObject myTurret = null;

	public GameObject normalBuildEffect; //建造特效
	public GameObject upgradeEffect; //升级特效
	public GameObject destroyEffect; //摧毁特效

	public AudioClip buildAudio; //建造音效
	public AudioClip upgradeAudio; //升级音效
	public AudioClip destroyAudio; //摧毁音效
	public TurretData myTurretData; //塔数据
	/// <summary>
	/// 0 means empty, 1 is the base tower, and 2 and 3 are the first and second upgrades.
	/// </summary>
	public int curLevel = 0; //当前升级情况

	private Renderer myRender; //渲染组件
	private float difY;

	void Start ()
	{
		myRender = GetComponent<Renderer> ();
		// The cube's rendered height, used to place towers and effects on its top.
		difY = myRender.bounds.size.y;
		
	}
	
	//建造
	public void BuildTurret (TurretData data)
	{
		//当前Cube上没有炮塔，生成炮塔，播放特效和音效。
		myTurret = Instantiate (data.turretPrefab, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		myTurretData = data;
		curLevel++;
		GameObject go = Instantiate (normalBuildEffect, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		Destroy (go, 1.0f);
		AudioPlay (buildAudio);
		GetComponent<SpecialTowerBase> ().process ();
	}
	//升级
	public void UpgradeTurret ()
	{
		// Upgrading replaces the object with the next prefab, so base bonuses apply afresh to the
		// new tower.
		Destroy (myTurret);
		if (curLevel == 1) {
			myTurret = Instantiate (myTurretData.turretFirstUpdatePrefab, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		}
		if (curLevel == 2) {
			myTurret = Instantiate (myTurretData.turretSecondUpdatePrefab, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		}
		curLevel++;
		
		GameObject go = Instantiate (upgradeEffect, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		Destroy (go, 1.0f);
		AudioPlay (upgradeAudio);
		GetComponent<SpecialTowerBase> ().process ();
	}
	//摧毁
	public void DestroyTurret ()
	{
		Destroy (myTurret);
		
		curLevel = 0;
		myTurret = null;
		myTurretData = null;
		
		GameObject go = Instantiate (destroyEffect, transform.position + new Vector3 (0, difY, 0), Quaternion.identity);
		Destroy (go, 1.0f);
		AudioPlay (destroyAudio);
		GetComponent<SpecialTowerBase> ().process ();
	}
	//鼠标悬停效果
	void OnMouseEnter ()
	{
		// Skips the tint when the pointer is over UI.
		if (myTurret == null && EventSystem.current.IsPointerOverGameObject () == false) {
			myRender.material.color = Color.red;
		}
	}
	//鼠标离开效果
	void OnMouseExit ()
	{
		myRender.material.color = Color.white;
	}
}
