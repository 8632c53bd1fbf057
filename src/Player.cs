using UnityEngine;

/// <summary>
/// Circles the centre on a ring, steered by the shared Direction. A bullet that touches it pauses the
/// game while rewind time is left, and ends it otherwise.
/// </summary>
public class Player : EntityBase
{
    public static Direction Direction = Direction.Middle;

    [SerializeField]
    private float radius = 3;

    [SerializeField]
    private GameObject bulletProof;

    /// <summary>
    /// Seconds of play that a gift's effect lasts.
    /// </summary>
    [SerializeField]
    private float giftTime = 5;

    private float smallTime;
    private float bulletProofTime;

    protected override void Move()
    {
        Vector3 p = trans.position;
        float angle = Mathf.Atan2(p.y, p.x);
        if (Direction == Direction.Left)
        {
            angle -= Singleton<GameData>.instance.PlayerSpeed;
        }
        else if (Direction == Direction.Right)
        {
            angle += Singleton<GameData>.instance.PlayerSpeed;
        }
        trans.position = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;

        if (smallTime > 0 && (smallTime -= Time.fixedDeltaTime) <= 0)
        {
            trans.localScale = Vector3.one;
        }
        if (bulletProofTime > 0 && (bulletProofTime -= Time.fixedDeltaTime) <= 0)
        {
            bulletProof.SetActive(false);
        }
    }

    public void GetSmall()
    {
        smallTime = giftTime;
        trans.localScale = Vector3.one * 0.5f;
    }

    public void ShowBulletProof()
    {
        bulletProofTime = giftTime;
        bulletProof.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        GameData data = Singleton<GameData>.instance;
        if (other.CompareTag("Bullet") && data.TimeState == TimeStateEnum.GoOn)
        {
            if (data.HasTime())
            {
                data.TimeState = TimeStateEnum.Pause;
                GameEvent.EventBase<NotifyGamePause>.Notify(new NotifyGamePause());
            }
            else
            {
                data.TimeState = TimeStateEnum.End;
                GameEvent.EventBase<NotifyGameOver>.Notify(new NotifyGameOver());
            }
        }
    }
}
