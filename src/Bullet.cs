/*
 * Homing projectile. Each frame it turns to face its target and moves forward at speed. It damages
 * the first enemy-tagged collider it touches, and explodes briefly when it hits or when its target
 * is gone.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public GameObject boomEffect; 
	private Transform target; //攻击目标，用Transform是为了获取位置信息
	public float speed = 30f; // 弹道速度
	public int damage = 20; //弹道伤害
	public void SetTarget( Transform _target){
		target = _target;
	}
	//每一帧都看向目标怪物，但方向也不变，圆度很高。
	void Update(){
		//添加一个DIE
		if (target == null) {
			// A destroyed target reads as null, so the bullet explodes in place.
			Die();
			return;
		}
		transform.LookAt (target.position);
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
	void OnTriggerEnter(Collider _collider){
		//如果弹道碰到敌人，调用怪物的TakeDamage方法，摧毁自身。
		if (_collider.tag == "enemy") {
			_collider.GetComponent<TdEnemy>().TakeDamage (damage);
			Die ();
		}
	}
	void Die(){
		ShowBoom ();
		Destroy (this.gameObject);
	}
	void ShowBoom(){
		GameObject go = Instantiate (boomEffect, transform.position, transform.rotation);
		Destroy (go, 0.2f);
	}
}
