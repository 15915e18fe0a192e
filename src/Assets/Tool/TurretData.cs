/*
 * Inspector-editable build data for one turret kind: base prefab and cost, two upgrade prefabs
 * with their costs, and its type.
 */
using UnityEngine;

[System.Serializable]//让类可以在面板上编辑
public class TurretData
{
    public GameObject turretPrefab;//炮塔的预制体
    public int buildCost;//炮塔价格

    public GameObject turretFirstUpdatePrefab;
    public int firstUpdateCost;

    public GameObject turretSecondUpdatePrefab;
    public int secondUpdateCost;

    public TurretType type;
}
