/*
 * Runs one enemy. On Start it stores its starting hp as the health cap and sends its NavMeshAgent
 * toward the object named "Destination". Each frame it checks for arrival or death, applies
 * regeneration and clamping, then refreshes the health bar. TakeDamage is called from outside and
 * lowers hp through armor. Arrival costs one base health and a kill pays the reward; both end in
 * Die, and every destruction lowers the shared enemy count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class TdEnemy : MonoBehaviour
{
    public float recover; //回血速率
    public float armor; //护甲值
    private float totalHp; //总血量

    public AudioClip deathClip; //爆炸音效
    public GameObject explosionEffect;//爆炸特效
    public Slider hpSlider;
    public NavMeshAgent agent;
    private GameObject destination;//终点

    [HideInInspector]
    public List<float> slowBuffs = new List<float>(); //缓速Buff值
    public List<float> bloodBuffs = new List<float>(); //补血Buff值
    public List<float> armorBuffs = new List<float>(); //护甲Buff值

    public float speed = 10;//移动速度
    public float hp = 150; //血量
    public int reward = 10; //奖励

    // Start is called before the first frame update
    void Start()
    {
        // The cap is taken from the Inspector hp once at Start, so later changes to hp never raise
        // it.
        totalHp = hp;
        //找到终点
        destination = GameObject.Find("Destination");
        //设置目的地
        agent.SetDestination(destination.transform.position);
        agent.speed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        JudgeIsEnd();
        UpdateHp();
        UpdateSlider();
    }
    //判断是否到达终点，以及是否死亡
    public void JudgeIsEnd()
    {
        // Arrival means within one world unit. It is tested before hp, so an enemy that arrives at
        // zero hp costs base health and pays no reward.
        if (Vector3.Distance(transform.position, destination.transform.position) < 1)
        {   
            //先把敌人自己自杀
            Die();
            //然后再放基地就不会放两音乐了
            HealthManager.instance.ChangeHealth(-1);
        }
        else if (hp <= 0)
        {
            BeKilled();
        }
    }
    //更新血量
    public void UpdateHp()
    {
        // recover is per second, scaled by frame time; recover 5 at 0.02 s adds 0.1 hp.
        hp += recover * Time.deltaTime;//普通回复，当前血量加上回复速度
        if (hp > totalHp)
        {//不能超过血量上限
            hp = totalHp;
        }else if(hp < 0){//最少为0
            hp = 0;
        }
    }
    //更新Slider
    public void UpdateSlider()
    {
        // The slider takes a fraction of full health; hp 75 with totalHp 150 gives 0.5.
        float curHp = hp;//血量
        if(hp > totalHp)//总不能大于总血量
        {
            curHp = totalHp;
        }
        if (hp < 0)//最小为0
        {
            curHp = 0;
        }
        //当前值太那比总值做除法，就是比例
        hpSlider.value = curHp / totalHp;
    }
    //受到攻击
    public void TakeDamage(float damage)
    {
        //如果为0就不扣了
        if(hp <= 0)
        {
            // An enemy at zero hp that has not yet been destroyed takes no further damage.
            return;
        }
        // Armor cuts damage linearly out of 120: damage 30 with armor 60 removes 30 × 60 / 120 =
        // 15 hp. hp may drop below zero here until UpdateHp clamps it.
        hp -= damage * (120 - armor) / 120;
    }
    //敌人自杀
    void Die()
    {
        ShowBoom();
        AudioPlay();
        // Destruction happens at the end of the frame, so the health change after Die in
        // JudgeIsEnd still runs.
        Destroy(gameObject);
    }
    //敌人被杀
    private void BeKilled()
    {
        BuildManager.BuildInstance.ChangeMoney(reward);
        //自杀
        Die();
    }
    //爆炸特效
    private void ShowBoom()
    {
        GameObject boom = Instantiate(explosionEffect, transform.position, transform.rotation);//在自己身上生成
        Destroy(boom, 1);//一秒自动销毁
    }
    //播放音效
    private void AudioPlay()
    {
        AudioManager.instance.AudioPlay(deathClip, transform.position);
    }

    /**
     * 销毁时计数-1
     */
    private void OnDestroy()
    {
        // Runs for both arrival and kill, so the count drops once per enemy either way.
        EnemySpawn.EnemyCount--;
    }
}
