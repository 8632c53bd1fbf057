using System.Linq;
using UnityEngine;

/// <summary>
/// Spawns bullets and gifts where it stands by the CreaterData rows: while a row's StartTime &lt;=
/// CurrentTime &lt; EndTime, one every Interval seconds, its kind drawn by the row's weights.
/// </summary>
public class BulletCreater : EntityBase
{
    /// <summary>
    /// The kinds in the order of their weights; each is a prefab under Resources named after its field.
    /// </summary>
    private static readonly string[] KINDS = { "NormalBullet", "TargetBullet", "TargetBullet2", "TargetBullet3", "OvalBullet", "Gift_AddPower", "Gift_GetSmall", "Gift_Bulletproof" };

    private CreaterData[] rows;

    private GameObject[] prefabs;

    private void Awake()
    {
        rows = JsonLoader.Load<CreaterDataJson>(JsonEnum.CreaterDataJson).Items;
        prefabs = KINDS.Select(kind => Resources.Load<GameObject>(kind)).ToArray();
    }

    protected override void Move()
    {
        float time = SingletonBehaviour<BattleFieldManager>.instance.CurrentTime;
        foreach (CreaterData row in rows)
        {
            if (row.StartTime <= time && time < row.EndTime && Intervals(row, time) != Intervals(row, time - Time.fixedDeltaTime))
            {
                Spawn(row);
            }
        }
    }

    /// <summary>
    /// Whole intervals from the row's StartTime to time; the margin keeps a step that lands on one
    /// from counting just short of it.
    /// </summary>
    private static int Intervals(CreaterData row, float time)
    {
        return Mathf.FloorToInt((time - row.StartTime) / row.Interval + 0.001f);
    }

    private void Spawn(CreaterData row)
    {
        float[] weights = { row.NormalBullet, row.TargetBullet, row.TargetBullet2, row.TargetBullet3, row.OvalBullet, row.Gift_AddPower, row.Gift_GetSmall, row.Gift_Bulletproof };
        float r = Random.Range(0, weights.Sum());
        int kind = 0;
        while (kind < weights.Length - 1 && (r -= weights[kind]) >= 0)
        {
            kind++;
        }
        EntityBase entity = GameObjectPool.Instance.Spawn(prefabs[kind]).GetComponent<EntityBase>();
        entity.trans.position = trans.position;
        entity.Add();
    }
}
