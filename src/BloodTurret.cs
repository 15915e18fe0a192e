/*
 * Aura that lowers the recover value of enemies in its trigger by 10 per level. It tracks levels
 * in bloodBuffs so only the strongest overlapping aura applies, and leaving reverses this turret's
 * share.
 */
using UnityEngine;
//自疗塔
public class BloodTurret : HaloTurret {

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "enemy") {
			//如果是怪物
			TdEnemy enemy = col.GetComponent<TdEnemy>();
			enemies.Add (enemy);
			//得到当前怪物已经记录的最大光环等级，叠加效果
			float total=GameManager.instance.getMax(enemy.bloodBuffs);
			//如果高，则降低不足部分效果
			if(this.Level>total){
				// Example: bloodBuffs is empty, so the max is 0, and Level 2 lowers recover by 20.
				float lessVal=this.Level-total;
				
				enemy.recover-=lessVal*10;
			}
			//用于记录光环效果的List在最后加上自己的光环等级
			enemy.bloodBuffs.Add (this.Level);
			
			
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
		
		obj.bloodBuffs.Remove (Level);
		//如果里面还有，则部分恢复
		//如果高，则降低不足部分效果
		float total=GameManager.instance.getMax(obj.bloodBuffs);
		// Restores nothing while a higher aura remains.
		if(this.Level>total){
			float lessVal=this.Level-total;
			obj.recover+=lessVal*10;
		}
	}
}
