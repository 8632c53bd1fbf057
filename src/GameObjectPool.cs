/*
 * Hands out copies of prefabs and keeps despawned ones for reuse. Spawn takes a free copy of the
 * prefab or instantiates a new one, and remembers which prefab it came from. Despawn uses that
 * record to put the copy back on its prefab's free stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns copies of prefabs, reusing despawned ones. Despawn ignores objects it did not spawn.
/// </summary>
public class GameObjectPool
{
    private static GameObjectPool instance;

    /// <summary>
    /// Despawned, inactive copies for each prefab, waiting to be handed out again.
    /// </summary>
    private Dictionary<GameObject, Stack<GameObject>> free = new Dictionary<GameObject, Stack<GameObject>>();
    /// <summary>
    /// The prefab of each copy that is currently out. Despawn removes the entry, so despawning the
    /// same copy twice pushes it only once.
    /// </summary>
    private Dictionary<Transform, GameObject> prefabs = new Dictionary<Transform, GameObject>();

    public static GameObjectPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObjectPool();
            }
            return instance;
        }
    }

    public GameObject Spawn(GameObject prefab)
    {
        Stack<GameObject> stack;
        // A reused copy gets back only its active state. BulletCreater.Spawn sets the position and
        // calls Add itself.
        GameObject obj = free.TryGetValue(prefab, out stack) && stack.Count > 0 ? stack.Pop() : Object.Instantiate(prefab);
        prefabs[obj.transform] = prefab;
        obj.SetActive(true);
        return obj;
    }

    public void Despawn(Transform obj)
    {
        GameObject prefab;
        if (!prefabs.Remove(obj, out prefab))
        {
            return;
        }
        obj.gameObject.SetActive(false);
        Stack<GameObject> stack;
        if (!free.TryGetValue(prefab, out stack))
        {
            free[prefab] = stack = new Stack<GameObject>();
        }
        stack.Push(obj.gameObject);
    }
}
