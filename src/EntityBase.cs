using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something on the battlefield. It keeps its position before each step so that a rewind retraces it,
/// and one rewound past the step it was spawned in leaves the field.
/// </summary>
public class EntityBase : SelfTransform
{
    private List<Vector3> path = new List<Vector3>();

    public virtual void Add()
    {
        path.Clear();
        SingletonBehaviour<BattleFieldManager>.instance.AddEntity(this);
    }

    public void GoOn()
    {
        path.Add(trans.position);
        Move();
    }

    public void GoBack()
    {
        if (path.Count == 0)
        {
            Leave();
            return;
        }
        trans.position = path[path.Count - 1];
        path.RemoveAt(path.Count - 1);
    }

    protected virtual void Move()
    {
    }

    protected void Leave()
    {
        SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
        GameObjectPool.Instance.Despawn(trans);
    }
}
