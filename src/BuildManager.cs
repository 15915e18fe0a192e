/*
 * Handles building and upgrading towers with the mouse. Clicks on UI toggles choose a TurretData.
 * Clicks on a MapCube either build the chosen tower and pay from money, or open an upgrade menu
 * placed at an occupied cube's tower and turned to the camera. The menu buttons call
 * OnUpgradeButtonDown or OnDestroyButtonDown, which act on the cube the last click stored in
 * selectedMapCube. Every money change goes through ChangeMoney, which refreshes the text and
 * spawns a short-lived floating label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildManager : MonoBehaviour
{
	public static BuildManager BuildInstance;

	[HideInInspector]
	public int money = 300; //金钱数目

	/// <summary>
	/// Holds the last parsed toggle index. It stays 0 until the first toggle click, since
	/// Turrets[nowIndex - 1] needs indices from 1.
	/// </summary>
	private int preIndex; //上一次选择的按钮，用于取消选择
	private TurretData selectedTurret = null; //选择的炮塔数据
	private MapCube selectedMapCube; //选择的方块

	public TurretData[] Turrets; //池塔数据

	private Animator moneyAnimator;
	public Text moneyText; //炮塔Money文本
	public Text moneyIncre; //炮塔MoneyIncre文本

	//UI Upgrade MenuPanel
	public GameObject upgradeCanvas;
	public Button buttonUpgrade; //Upgrade按钮

	// Use this for initialization
	void Start ()
	{
		BuildInstance = this;
		moneyText.text = "￥" + money;
		moneyAnimator = moneyText.GetComponent<Animator> ();
	}
	
	public void ChangeMoney (int change)
	{
		money += change;
		moneyText.text = "￥" + money;
		
		string message;
		if (change > 0)
			message = "+" + change;
		else
			message = change.ToString ();
		
		ShowIncre (message);
	}
	//信息显示
	public void ShowIncre (string message)
	{
		Text moneyTex = Instantiate (moneyIncre);
		// Keeps the world position when reparenting under the object named MainMenu; the label is
		// destroyed after 0.95 seconds.
		moneyTex.GetComponent<Transform> ().SetParent (GameObject.Find ("MainMenu").GetComponent<Transform> (), true); 
		
		moneyTex.text = message;
		Destroy (moneyTex.gameObject, 0.95f);
	}

	// Update is called once per frame
	void Update ()
	{
		//选择炮塔
		if (Input.GetMouseButtonDown (0)) {
			// Clicks on the map only count when the pointer is not over UI; clicks on UI go to the
			// toggle branch below.
			if (!EventSystem.current.IsPointerOverGameObject ()) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Only hits colliders on the MapCube layer within 1000 units.
				bool isCollider = Physics.Raycast (ray, out hit, 1000f, LayerMask.GetMask ("MapCube"));
				if (isCollider) {
					MapCube mapCube = hit.collider.GetComponent<MapCube> ();
					if (mapCube.myTurret == null) {
						//如果是空的
						if (selectedTurret == null) {
							return;
						} else if (money >= selectedTurret.buildCost) {
							//如果钱够，
							ChangeMoney (-selectedTurret.buildCost);
							mapCube.BuildTurret (selectedTurret);

						} else {
							moneyAnimator.SetTrigger ("flick");
						}
					} else {
						//如果不为空，
						if (mapCube == selectedMapCube && upgradeCanvas.activeInHierarchy) {
							//若和之前点击的一致，且在升级菜单下
							selectedMapCube = mapCube;
							HideUpgradeUI ();
						} else {
							//若和之前点击的不一致，则重置升级菜单
							selectedMapCube = mapCube;
							// The upgrade button is enabled only while curLevel is below 3,
							// because level 3 is the second upgrade.
							ShowUpgradeUI (mapCube.myTurret.transform.position, mapCube.curLevel < 3);
						}
					}
				}
			} else {

				GameObject go = OnePointColliderObject ();
				if(go==null ||go.tag!="toggle"){
					return;
				}
				// Toggle names carry a one-character prefix followed by a number, so a name like
				// T2 selects Turrets[1].
				int nowIndex = int.Parse (go.name.Substring (1));

				if (preIndex != nowIndex) {
					preIndex = nowIndex; 
					selectedTurret = Turrets [nowIndex - 1];
				}
			}
		}
	}
	//显示升级菜单
	void ShowUpgradeUI (Vector3 pos, bool canUpgrade)
	{
		upgradeCanvas.SetActive (true);
		upgradeCanvas.transform.position = pos;
		upgradeCanvas.transform.LookAt (Camera.main.transform.position);
		
		buttonUpgrade.interactable = canUpgrade;
	}

	void HideUpgradeUI ()
	{
		upgradeCanvas.SetActive (false);
		buttonUpgrade.interactable = true;
	}

	//升级菜单相关
	public void OnUpgradeButtonDown ()
	{
	//当前炮塔的价格与当前点击的炮塔有关
		TurretData cubeTurret = selectedMapCube.myTurretData;
		int upgradeCost = 0;
		// Level 1 pays firstUpdateCost and level 2 pays secondUpdateCost; any other level leaves
		// the cost at 0.
		if (selectedMapCube.curLevel == 1)
			upgradeCost = cubeTurret.firstUpdateCost;
		if (selectedMapCube.curLevel == 2)
			upgradeCost = cubeTurret.secondUpdateCost;
		if (money >= upgradeCost) {
			ChangeMoney (-upgradeCost);
			selectedMapCube.UpgradeTurret ();
		} else {
			moneyAnimator.SetTrigger ("flick");
		}
		HideUpgradeUI ();
	}
	//摧毁
	public void OnDestroyButtonDown ()
	{
		selectedMapCube.DestroyTurret ();
		selectedMapCube = null;
		HideUpgradeUI ();
	}
	public GameObject OnePointColliderObject ()
	{  
		PointerEventData eventData = new PointerEventData (EventSystem.current);
		eventData.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> list = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (eventData, list);
		if (list.Count > 0) {
			// Returns the grandparent of the topmost UI hit, or null if nothing is hit or the hit
			// has fewer than two ancestors.
			if (list [0].gameObject.transform.parent != null) {
				if (list [0].gameObject.transform.parent.parent != null) {
					return list [0].gameObject.transform.parent.parent.gameObject; // 多个button，这里是最上层的button  
				}
			}
		}
		return null;
	}
}
