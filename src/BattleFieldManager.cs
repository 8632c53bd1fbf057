using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The entities on the field and the seconds played. Each physics step moves every entity forward
/// while time goes on, and back along its path while time is rewound.
/// </summary>
public class BattleFieldManager : SingletonBehaviour<BattleFieldManager>
{
    private List<EntityBase> entities = new List<EntityBase>();

    private int step;

    public List<EntityBase> Entities
    {
        get
        {
            return entities;
        }
    }

    public float CurrentTime
    {
        get
        {
            return step * Time.fixedDeltaTime;
        }
    }

    public void AddEntity(EntityBase entity)
    {
        entities.Add(entity);
    }

    public void RemoveEntity(EntityBase entity)
    {
        entities.Remove(entity);
    }

    /// <summary>
    /// Empties the field for a new game and sets the time back to 0.
    /// </summary>
    public void Clear()
    {
        ClearBattleField();
        step = 0;
    }

    /// <summary>
    /// Empties the field and keeps CurrentTime, which the game over reads for the best score.
    /// </summary>
    public void ClearBattleField()
    {
        foreach (EntityBase entity in entities)
        {
            GameObjectPool.Instance.Despawn(entity.trans);
        }
        entities.Clear();
    }

    private void FixedUpdate()
    {
        GameData data = Singleton<GameData>.instance;
        if (data.TimeState == TimeStateEnum.GoOn)
        {
            step++;
            foreach (EntityBase entity in entities.ToArray())
            {
                entity.GoOn();
            }
            data.SetCurrentTimeBackChange(data.CurrentTimeBack + data.RecoverSpeed);
        }
        else if (data.TimeState == TimeStateEnum.GoBack && step > 0)
        {
            step--;
            foreach (EntityBase entity in entities.ToArray())
            {
                entity.GoBack();
            }
            data.SetCurrentTimeBackChange(data.CurrentTimeBack - Time.fixedDeltaTime);
            if (!data.HasTime())
            {
                data.TimeGoOn();
            }
        }
        else
        {
            return;
        }
        GameEvent.EventBase<NotifyCurrentTime>.Notify(new NotifyCurrentTime { CurrentTime = CurrentTime });
    }
}
