/*
 * Gives the tower on myCube a bonus chosen by this object's tag. speedBase halves attackTime,
 * attackBase doubles extraDamage, and rangeBase adds 8 to the collider radius; aura turrets
 * instead gain one Level. MapCube calls process after each build, upgrade and destroy, and with no
 * tower present nothing changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SpecialTowerBase : MonoBehaviour
{   
	public MapCube myCube;
    // Use this for initialization
	void Start () {
	
	}
    //在建塔时涂层上的特效块的处理
    //如果建造的是影响范围的特殊塔，则将基座的属性赋给该塔
	public void process(){
		//攻速提升100%
		if (transform.tag == "speedBase") {
			print("speedBase");
            
			if (myCube.myTurret != null) {
				if(myCube.myTurret.tag!="haloTurret"){
					myCube.myTurret.GetComponent<Turret>().attackTime *= 0.5f;
				}
				else{
					myCube.myTurret.GetComponent<HaloTurret>().Level += 1;
				}
			}
		}
		//增伤100%
		if (transform.tag == "attackBase") {
			if (myCube.myTurret != null) {
				if(myCube.myTurret.tag!="haloTurret"){
					Turret t=myCube.myTurret.GetComponent<Turret>();
					t.extraDamage = t.extraDamage * 2;
				}
				else{
					myCube.myTurret.GetComponent<HaloTurret>().Level += 1;
				}
			}
		}
		//射程200%
		if (transform.tag == "rangeBase") {
			if (myCube.myTurret != null) {
				if(myCube.myTurret.tag!="haloTurret"){
					myCube.myTurret.GetComponent<SphereCollider>().radius += 8;
				}
				else{
					myCube.myTurret.GetComponent<HaloTurret>().Level += 1;
				}
				
			
			}
		}
		
	}
}
