/*
 * Aims and fires at enemies inside the turret's trigger collider. Enter and exit events keep a
 * list of objects tagged "enemy", and the first entry is always the target. Update adds frame time
 * to a timer. Once the timer passes attackTime while a target exists, it spawns a bullet with
 * extraDamage added and the target set, then plays the attack sound. Every frame the head turns
 * horizontally toward the target. Null entries left by destroyed enemies are purged when the front
 * one is null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炮塔
/// </summary>
public class Turret : MonoBehaviour
{
    public Transform firePostion;
    public GameObject bulletPrefab;
    public AudioClip attackClip;//攻击音效
    public List<GameObject> enemies = new List<GameObject>(); //所有坦克
    private Transform head;//炮塔的头部

    public int extraDamage;//额外进攻力量

    private float timer; //计时器
    public float attackTime = 1f; //攻击频率

    //当进入
    void OnTriggerEnter(Collider col)
    {
        // Entry order sets priority, because only index 0 is attacked.
        if (col.tag == "enemy")
        {
            enemies.Add(col.gameObject);
        }
    }
    //离开索敌范围
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "enemy")
        {
            enemies.Remove(col.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Starting the timer full lets the first shot fire on the first frame an enemy is present.
        timer = attackTime;
        // A child named "Turret" must exist, or every use of head fails.
        head = GameManager.instance.FindHideChildGameObject(gameObject, "Turret").transform;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (enemies.Count > 0 && timer > attackTime)
        {
            // Leftover time is dropped, so with attackTime 1 shots come slightly more than one
            // second apart.
            timer = 0;
            //进入攻击 
            Attack();
        }
        // The null check skips a destroyed front enemy until Attack purges it.
        if (enemies.Count > 0 && enemies[0] != null)
        {
            Vector3 towerFace = enemies[0].transform.position;
            // Flattening y makes the head turn only around the vertical axis.
            towerFace.y = transform.position.y;
            head.LookAt(towerFace);
        }
    }
    /**
     * 攻击
     */
    private void Attack()
    {
        //如果为空则 更新敌人列表
        if (enemies[0] == null) UpdateEnemies();
        //检查是否有敌人
        if (enemies.Count > 0)
        {
            Quaternion rotation = firePostion.rotation;
            rotation.y += 180;//旋转180度
            //生成子弹
            GameObject bullet = Instantiate(bulletPrefab, firePostion.position, rotation);//生成位置、角度方向（炮身眼睛朝子弹方向看）
            // The bonus is added to the newly spawned bullet's damage.
            bullet.GetComponent<Bullet>().damage += extraDamage; //额外伤害（给子弹附加上的）
            //给子弹信息：敌人坐标,同时生成
            bullet.GetComponent<Bullet>().SetTarget(enemies[0].transform);
            //音效
            AudioPlay();
        }
    }
    //播放音效
    private void AudioPlay()
    {
        AudioManager.instance.AudioPlay(attackClip, transform.position);
    }
    //更新敌人列表
    private void UpdateEnemies()
    {
        //新整理列表
        List<int> indexNull = new List<int>();
        //遍历
        for (int i = 0; i < enemies.Count; ++i)
        {
            //如果为空加入到 存储要删除的索引
            if (enemies[i] == null) indexNull.Add(i);
        }
        //一一删除
        for (int i = 0; i < indexNull.Count; ++i)
        {
            //去除null的那些，减i是因为每删除一个后面的索引都会前移一位
            enemies.RemoveAt(indexNull[i] - i);
        }
    }
}
