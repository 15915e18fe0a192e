/*
 * Spawns enemy waves from a coroutine. After a 17-second delay, each wave spawns its enemies at
 * the Start object, one every enemyRate seconds. It then waits until the static EnemyCount returns
 * to zero before a 5-second pause and the next wave. After the last wave it calls GameManager.Win.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawn : MonoBehaviour
{
	[HideInInspector]
	public static int EnemyCount = 0; //用于统计在场的敌人数量

	public AudioClip waveBeginAudio;
	public AudioClip waveEndAudio;
	public AudioClip enemySpawnAudio;

	public float enemyRate = 1f; // 两个敌人之间的生成速度
	private float waveRate = 5f; //每波怪物的间歇
	public Wave[] waves; //怪物波数的数组
	private Coroutine coroutine; //用于保存协程

	private GameObject start;//起始位置

	void Awake()
	{
		start = GameObject.Find ("Start");
	}

	// Use this for initialization
	void Start ()
	{
		coroutine = StartCoroutine (SpawnEnemy ());
	}
	//停止生成怪物
	void Stop ()
	{
		StopCoroutine (coroutine);
	}
	//协程生成怪物
	IEnumerator SpawnEnemy ()
	{
		yield return new WaitForSeconds (17);
		foreach (Wave wave in waves) {
			//每一波开始前给出提示
			AudioPlay (waveBeginAudio);
			//进行一定数量的生成敌人
			for (int i = 0; i < wave.count; i++) {
				//生成敌人
				Instantiate (wave.enemyPrefab, start.transform.position, Quaternion.identity);
				//播放生成音效
				AudioManager.instance.AudioPlay (enemySpawnAudio, transform.position);
				// Incremented here on each spawn; the wave only ends once this count is brought
				// back to 0 or below.
				EnemyCount++; 
				yield return new WaitForSeconds (enemyRate);
			}
			//等待当前所有敌人被清除
			while (EnemyCount > 0) {
				yield return null;
			}
			//一波结束时给出提示
			AudioPlay (waveEndAudio);
			//wave之间歇波
			yield return new WaitForSeconds (waveRate);
		}
		GameManager.instance.Win ();
	}
	void AudioPlay (AudioClip clip)
	{
		AudioManager.instance.HintPlay (clip);
	}
}
