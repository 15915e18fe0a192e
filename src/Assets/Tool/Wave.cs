using UnityEngine;

/// <summary>
/// 敌人生成 的数据
/// </summary>
[System.Serializable]
public class Wave
{
    /// <summary>
    /// One entry per wave: which enemy prefab, and how many.
    /// </summary>
    public GameObject enemyPrefab;//敌人的预制体
    public int count;//每一轮生成怪物的数目
}
