using UnityEngine;

public enum GiftEnum
{
    AddPower,
    GetSmall,
    Bulletproof
}

/// <summary>
/// Flies like a bullet. Touched by the player during play, it refills rewind time, makes the player
/// smaller for a while, or turns on the player's shield for a while, and leaves the field.
/// </summary>
public class Gift : Bullet
{
    [SerializeField]
    private GiftEnum gift;

    private void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        GameData data = Singleton<GameData>.instance;
        if (player == null || data.TimeState != TimeStateEnum.GoOn)
        {
            return;
        }
        if (gift == GiftEnum.AddPower)
        {
            data.SetCurrentTimeBackChange(data.MaxTimeBack);
        }
        else if (gift == GiftEnum.GetSmall)
        {
            player.GetSmall();
        }
        else
        {
            player.ShowBulletProof();
        }
        Leave();
    }
}
