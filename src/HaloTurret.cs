/*
 * Base for aura turrets that holds Level and the enemies in range, and prunes destroyed entries
 * every 5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class HaloTurret : MonoBehaviour {
    //所有的光环炮塔的基类
	public float Level = 1;
	private float totalTime;
	public List<TdEnemy> enemies = new List<TdEnemy>();
	void Update(){
		totalTime += Time.deltaTime;
		if (totalTime >= 5) {
			UpdateEnemies();
			totalTime -= 5;
		}
	}
	//移除无效怪物
	void UpdateEnemies()
	{
		List<int> removeIndex = new List<int>();
		for (int i=0 ; i< enemies.Count; i++) {
			
			if(enemies[i] == null ) {
				removeIndex.Add(i);
			}
		}
		for (int i=0 ; i< removeIndex.Count; i++) {
			
			// Each earlier removal shifts later items left, so nulls at 1 and 3 are removed at 1,
			// then at 2.
			enemies.RemoveAt(removeIndex[i]-i);
		}
	}
}
