using UnityEngine;
using Xunit;

public class BuildingTests : Play
{
	[Fact]
	public void ToggleThenEmptyCubeBuildsWhileMoneyLasts ()
	{
		Do ("click Start", "wait 1", "click Cube1");
		Assert.Null (Cube ("Cube1").myTurret);
		Do ("click T1", "click Cube1");
		var build = BuildManager.BuildInstance;
		Assert.Equal ("Cannon1(Clone)", Cube ("Cube1").myTurret.name);
		Assert.Equal ("￥200", build.moneyText.text);
		Assert.True (Shows ("-100") && Playing ("build"));
		Assert.NotNull (GameObject.Find ("Effect(Clone)"));
		Do ("click Cube2", "click Cube3", "click Cube4");
		Assert.Equal (0, build.money);
		Assert.Null (Cube ("Cube4").myTurret);
		Assert.True (build.moneyText.GetComponent<Animator> ().GetBool ("flick"));
	}

	[Fact]
	public void UpgradeMenuOpensAtTurretUpgradesTwiceAndDestroys ()
	{
		Do ("click Start", "wait 1", "click T1", "click Cube1", "click Cube1");
		var build = BuildManager.BuildInstance;
		var canvas = build.upgradeCanvas.transform;
		var cube = Cube ("Cube1");
		Assert.True (canvas.gameObject.activeSelf && build.buttonUpgrade.interactable);
		Assert.Equal (cube.myTurret.transform.position, canvas.position);
		var toCamera = Camera.main.transform.position - canvas.position;
		Assert.True (Vector3.Distance (canvas.forward, toCamera.normalized) < 1e-3);
		Do ("click Cube1");
		Assert.False (canvas.gameObject.activeSelf);
		Do ("click Cube1", "click Upgrade");
		Assert.Equal (80, build.money);
		Assert.Equal ("Cannon2(Clone)", cube.myTurret.name);
		Assert.True (Playing ("upgrade"));
		Do ("click Cube1", "click Upgrade");
		Assert.Equal (2, cube.curLevel);
		Assert.True (build.moneyText.GetComponent<Animator> ().GetBool ("flick"));
		build.ChangeMoney (70);
		Do ("click Cube1", "click Upgrade", "click Cube1", "click Upgrade");
		Assert.Equal ("Cannon3(Clone)", cube.myTurret.name);
		Assert.Equal (0, build.money);
		Assert.False (build.buttonUpgrade.interactable);
		Do ("click Destroy", "wait 0.02");
		Assert.Null (cube.myTurret);
		Assert.Equal (0, cube.curLevel);
		Assert.Null (GameObject.Find ("Cannon3(Clone)"));
		Assert.True (Playing ("destroy"));
	}

	[Fact]
	public void SpecialBasesStrengthenTheirTurret ()
	{
		Do ("click Start", "wait 1", "click T1", "click Cube4", "click Cube5", "click Cube6");
		Assert.Equal (0.5f, Cube ("Cube4").myTurret.GetComponent<Turret> ().attackTime);
		Assert.Equal (10, Cube ("Cube5").myTurret.GetComponent<Turret> ().extraDamage);
		Assert.Equal (18, Cube ("Cube6").myTurret.GetComponent<SphereCollider> ().radius);
		BuildManager.BuildInstance.ChangeMoney (80);
		Do ("click Cube5", "click Destroy", "click T2", "click Cube5");
		Assert.Equal (2, Cube ("Cube5").myTurret.GetComponent<HaloTurret> ().Level);
	}

	[Fact]
	public void CameraMovesTurnsAndStaysInBounds ()
	{
		Do ("click Start", "wait 0.1", "hold W 1");
		var cam = Camera.main.transform;
		Assert.True (Vector3.Distance (new Vector3 (50, 61.81f, 5.74f), cam.position) < 0.01f);
		Do ("hold D 1");
		Assert.Equal (60, cam.position.x, 0.01);
		Do ("hold A 10", "hold E 20");
		Assert.True (Vector3.Distance (new Vector3 (0, 5, 0), cam.position) < 0.01f);
		Do ("hold Q 20");
		Assert.Equal (100, cam.position.y, 0.01);
		Do ("turn 2 0");
		Assert.True (Vector3.Distance (new Vector3 (55, 10, 0), cam.eulerAngles) < 0.01f);
		Do ("turn 0 -100");
		Assert.Equal (80, cam.eulerAngles.x, 0.01);
		Do ("turn 0 200");
		Assert.Equal (340, cam.eulerAngles.x, 0.01);
	}

	[Fact]
	public void HoverTurnsOnlyEmptyCubesRed ()
	{
		Do ("click Start", "wait 0.1", "hover Cube2");
		var renderer = Cube ("Cube2").GetComponent<Renderer> ();
		Assert.Equal (Color.red, renderer.material.color);
		Do ("hover Cube3");
		Assert.Equal (Color.white, renderer.material.color);
		Do ("click T1", "click Cube2", "hover Cube3", "hover Cube2");
		Assert.Equal (Color.white, renderer.material.color);
	}
}
