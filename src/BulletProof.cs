using UnityEngine;

/// <summary>
/// Spinning shield that destroys bullets it touches.
/// </summary>
public class BulletProof : SelfTransform
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fixed 7 degrees per frame, so the spin speed follows the frame rate.
        trans.localEulerAngles -= Vector3.forward * 7;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Bullet"))
        {

            EntityBase entity = other.GetComponent<EntityBase>();
            // Removed from the battlefield list before going back to the pool, so the manager
            // keeps no pooled object.
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(entity);
            GameObjectPool.Instance.Despawn(entity.trans);
        }
    }
}
