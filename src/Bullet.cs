using UnityEngine;

/// <summary>
/// Flies out from where it is spawned: a target kind toward the player, the others in a random
/// direction. It leaves the field once past the ring.
/// </summary>
public class Bullet : EntityBase
{
    [SerializeField]
    private bool target;

    [SerializeField]
    private float speed = 0.05f;

    [SerializeField]
    private float range = 3.5f;

    private Vector3 direction;

    public override void Add()
    {
        base.Add();
        if (target)
        {
            direction = (FindObjectOfType<Player>().trans.position - trans.position).normalized;
        }
        else
        {
            float angle = Random.Range(0, 2 * Mathf.PI);
            direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
        }
    }

    protected override void Move()
    {
        trans.position += direction * speed;
        if (trans.position.magnitude > range)
        {
            Leave();
        }
    }
}
