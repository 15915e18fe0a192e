/*
 * Slowing aura. Enemies in its trigger lose agent speed by the amount this Level exceeds the
 * strongest aura in their slowBuffs, and regain it on exit or when the turret is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class IceTurret : HaloTurret
{
    //寒冰塔，减速
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "enemy") {
			//如果是怪物
			TdEnemy enemy = col.GetComponent<TdEnemy>();
			enemies.Add (enemy);
			//得到当前怪物已经记录的最大光环等级，叠加效果，原本减速
			float total=GameManager.instance.getMax(enemy.slowBuffs);
			//如果总效果要小于当前光环等级，则用当前光环等级与总值的差值减速
			if(this.Level>total){
				float lessVal=this.Level-total;
				// slowBuffs [1] with Level 3 lowers speed by 2; an equal or lower level changes
				// nothing.
				enemy.agent.speed -= lessVal;
			}
			//用于记录光环效果的List在最后加上自己的光环等级
			enemy.slowBuffs.Add (this.Level);
			
			
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "enemy") {
			//如果是怪物
			TdEnemy enemy = col.GetComponent<TdEnemy>();
			enemies.Remove(enemy);
			restoreEnemy(enemy);
            
		}
	}
	//摧毁之前要恢复所有进入光环的怪物
	void OnDestroy()
	{
		foreach (TdEnemy item in enemies) {
			restoreEnemy(item);
		}
	}
	void restoreEnemy(TdEnemy obj){
		if (obj == null)
			return;
        
		// Removes only one equal entry, so a remaining aura of the same level keeps the slow.
		obj.slowBuffs.Remove (Level);
		//如果里面还有，则部分恢复
		//如果总效果要小于当前光环等级，则用当前光环等级与总值的差值减速
		float total=GameManager.instance.getMax(obj.slowBuffs);
		if(this.Level>total){
			float lessVal=this.Level-total;
			obj.agent.speed += lessVal;
		}
	}
}
