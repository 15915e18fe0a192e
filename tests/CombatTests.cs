using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
	[Fact]
	public void TurretShootsFirstQueuedEnemyAndPrunesTheDead ()
	{
		Do ("click Start", "wait 1", "click T1", "click Cube1");
		var turret = Cube ("Cube1").myTurret.GetComponent<Turret> ();
		Until (() => turret.enemies.Count > 0);
		var first = turret.enemies[0].GetComponent<TdEnemy> ();
		first.armor = 24;
		Until (() => All<Bullet> ().Length > 0);
		Assert.Equal (25, All<Bullet> ().Single ().damage);
		Assert.True (Playing ("attack"));
		var head = turret.transform.GetChild (0);
		var face = first.transform.position;
		face.y = turret.transform.position.y;
		Assert.True (Vector3.Distance (head.forward, (face - head.position).normalized) < 0.05f);
		Until (() => All<Bullet> ().Length == 0);
		Assert.Equal (60, first.hp);
		Until (() => All<Bullet> ().Length > 0);
		Object.Destroy (first.gameObject);
		Do ("wait 0.04");
		Assert.Empty (All<Bullet> ());
		Assert.NotNull (GameObject.Find ("Effect(Clone)"));
		Until (() => All<Bullet> ().Length > 0);
		Assert.True (turret.enemies.All (e => e));
	}

	[Fact]
	public void KilledEnemyPaysRewardAndHpRegeneratesToStart ()
	{
		Do ("click Start");
		Until (() => All<TdEnemy> ().Length > 0);
		var enemy = All<TdEnemy> ().Single ();
		Do ("wait 0.04");
		enemy.TakeDamage (4);
		Do ("wait 1");
		Assert.Equal (78, enemy.hp, 0.01);
		Assert.Equal (78 / 80f, enemy.hpSlider.value, 0.001);
		Do ("wait 1.5");
		Assert.Equal (80, enemy.hp);
		enemy.TakeDamage (100);
		Do ("wait 0.04");
		Assert.False (enemy);
		Assert.Equal (310, BuildManager.BuildInstance.money);
		Assert.True (Shows ("+10") && Playing ("death"));
	}

	[Fact]
	public void HaloTurretsWeakenEnemiesInRangeByTheHighestLevel ()
	{
		Do ("click Start", "wait 1", "click T2", "click Cube1", "click Cube4", "click T3", "click Cube2");
		BuildManager.BuildInstance.ChangeMoney (20);
		Do ("click T4", "click Cube3");
		var ice = Cube ("Cube1").myTurret.GetComponent<HaloTurret> ();
		Until (() => ice.enemies.Count > 0);
		var enemy = ice.enemies[0];
		Assert.Equal (4, enemy.agent.speed);
		Do ("click Cube4", "click Destroy", "wait 0.02");
		Assert.Equal (5, enemy.agent.speed);
		Until (() => Cube ("Cube2").myTurret.GetComponent<HaloTurret> ().enemies.Count > 0);
		Assert.Equal (6, enemy.agent.speed);
		Assert.Equal (-8, enemy.recover);
		var armor = Cube ("Cube3").myTurret.GetComponent<HaloTurret> ();
		Until (() => armor.enemies.Count > 0);
		Assert.Equal (2, enemy.recover);
		Assert.Equal (-8, enemy.armor);
		enemy.TakeDamage (1000);
		Do ("wait 0.04");
		Assert.Contains (armor.enemies, e => !e);
		Do ("wait 5");
		Assert.True (armor.enemies.All (e => e));
	}

	[Fact]
	public void WaterTileIsHandedToReflectionAndWaterBase ()
	{
		Do ("click Start", "wait 0.1");
		var water = GameObject.Find ("Water");
		var tile = GameObject.Find ("WaterTile").transform;
		Assert.Same (tile, water.GetComponent<PlanarReflection> ().tile);
		Assert.Same (Camera.main, water.GetComponent<PlanarReflection> ().camera);
		Assert.Same (tile, water.GetComponent<WaterBase> ().tile);
		Assert.Same (Camera.main, water.GetComponent<WaterBase> ().camera);
	}
}
