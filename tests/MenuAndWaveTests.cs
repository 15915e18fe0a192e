using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndWaveTests : Play
{
	[Fact]
	public void MainMenuOpensAndClosesPanelsQuitsAndStarts ()
	{
		Do ("click Map");
		Assert.NotNull (GameObject.Find ("MapPanel"));
		Do ("click MapClose", "click Help");
		Assert.Null (GameObject.Find ("MapPanel"));
		Assert.NotNull (GameObject.Find ("HelpPanel"));
		Do ("click HelpClose", "click Quit");
		Assert.Null (GameObject.Find ("HelpPanel"));
		Assert.True (Application.quit);
		Do ("click Start");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void InGameMenuPausesResumesRetriesAndGoesHome ()
	{
		Do ("click Start", "wait 1", "click Menu", "wait 20");
		Assert.NotNull (GameObject.Find ("MenuPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Null (GameObject.Find ("Hint"));
		Assert.Equal (0, EnemySpawn.EnemyCount);
		Do ("click Continue", "wait 17", "click Help");
		Assert.Null (GameObject.Find ("MenuPanel"));
		Assert.Equal (2, EnemySpawn.EnemyCount);
		Assert.NotNull (GameObject.Find ("HelpPanel"));
		Do ("click HelpClose");
		Assert.Null (GameObject.Find ("HelpPanel"));
		var before = GameManager.instance;
		Do ("click Menu", "click Retry", "wait 0.1");
		Assert.Equal (1, Engine.scene);
		Assert.NotSame (before, GameManager.instance);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, EnemySpawn.EnemyCount);
		Do ("click Menu", "click Home");
		Assert.Equal (0, Engine.scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void IntroPlaysBeginSoundThenShowsHintForTenSeconds ()
	{
		Do ("click Start", "wait 0.9");
		Assert.False (Playing ("begin"));
		Do ("wait 0.1");
		Assert.True (Playing ("begin"));
		Do ("wait 4.9");
		Assert.Null (GameObject.Find ("Hint"));
		Do ("wait 0.1");
		Assert.NotNull (GameObject.Find ("Hint"));
		Assert.True (Playing ("hint"));
		Do ("wait 9.9");
		Assert.NotNull (GameObject.Find ("Hint"));
		Do ("wait 0.1");
		Assert.Null (GameObject.Find ("Hint"));
	}

	[Fact]
	public void WavesSpawnAtStartOneByOneAndTheLastEndsInWin ()
	{
		Do ("click Start", "wait 16.9");
		Assert.Equal (0, EnemySpawn.EnemyCount);
		Do ("wait 0.1");
		Assert.Equal (1, EnemySpawn.EnemyCount);
		Assert.True (Playing ("waveBegin") && Playing ("spawn"));
		Assert.Equal (5, All<TdEnemy> ().Single ().transform.position.x, 0.2);
		Do ("wait 1");
		Assert.Equal (2, EnemySpawn.EnemyCount);
		Until (() => EnemySpawn.EnemyCount == 0);
		Do ("wait 0.02");
		Assert.True (Playing ("waveEnd"));
		Do ("wait 4.9");
		Assert.Equal (0, EnemySpawn.EnemyCount);
		Do ("wait 0.1");
		Assert.IsType<Eenemy1> (All<TdEnemy> ().Single ());
		Until (() => GameObject.Find ("Hint"));
		Assert.StartsWith ("恭喜", GameManager.instance.hint.GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (0, EnemySpawn.EnemyCount);
	}

	[Fact]
	public void WinShowsCongratulationThenWinPanelAndPauses ()
	{
		Do ("click Start", "wait 0.1");
		GameManager.instance.Win ();
		Do ("wait 9.9");
		Assert.True (Shows ("恭喜！所有敌人都已被您消灭，游戏将在10秒之后结束！"));
		Assert.Null (GameObject.Find ("WinPanel"));
		Do ("wait 0.1");
		Assert.NotNull (GameObject.Find ("WinPanel"));
		Assert.True (Playing ("win"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LeakingEnemyCostsHealthAndZeroHealthLoses ()
	{
		Do ("click Start", "wait 0.1");
		Until (() => HealthManager.instance.health < 30);
		Assert.Equal ("29", HealthManager.instance.healthText.text);
		var ui = GameObject.Find ("MainMenu").transform;
		Assert.Contains (Enumerable.Range (0, ui.childCount), i => ui.GetChild (i).GetComponent<UnityEngine.UI.Text> ()?.text == "-1");
		Assert.True (Playing ("health") && Playing ("death"));
		Assert.NotNull (GameObject.Find ("Effect(Clone)"));
		Assert.Equal (1, EnemySpawn.EnemyCount);
		HealthManager.instance.health = 1;
		Until (() => GameObject.Find ("LosePanel"));
		Assert.Equal (0, HealthManager.instance.health);
		Assert.Equal (0, Time.timeScale);
		var cameraSound = Camera.main.GetComponent<AudioSource> ();
		Assert.True (cameraSound.isPlaying && cameraSound.clip == GameManager.instance.loseAudio);
	}

	[Fact]
	public void DamageIsCutByArmorAndStopsAtZeroHp ()
	{
		var enemy = new GameObject ().AddComponent<TdEnemy> ();
		enemy.armor = 30;
		enemy.TakeDamage (60);
		Assert.Equal (105, enemy.hp);
		enemy.hp = 0;
		enemy.TakeDamage (60);
		Assert.Equal (0, enemy.hp);
	}

	[Fact]
	public void GetMaxIsTheHighestLevelOrZero ()
	{
		var manager = new GameObject ().AddComponent<GameManager> ();
		Assert.Equal (0, manager.getMax (new List<float> ()));
		Assert.Equal (3, manager.getMax (new List<float> { 1, 3, 2 }));
	}
}
