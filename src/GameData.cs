using UnityEngine;

/// <summary>
/// Time state, rewind time, and the player's progress: best score, coins and upgrades, kept in
/// PlayerPrefs.
/// </summary>
public class GameData
{
    private const string BEST_SCORE_KEY = "BEST_SCORE_KEY";
    private const string PLAYER_MONEY_KEY = "PLAYER_MONEY_KEY";
    private const string PLAYER_SPEED_KEY = "PLAYER_SPEED_KEY";
    private const string MAX_TIME_BACK_KEY = "MAX_TIME_BACK_KEY";
    private const string RECOVER_SPEED_KEY = "RECOVER_SPEED_KEY";

    public TimeStateEnum TimeState { get; set; }

    /// <summary>
    /// Seconds of rewind left.
    /// </summary>
    public float CurrentTimeBack { get; private set; }

    public float BestScore
    {
        get
        {
            return PlayerPrefs.GetFloat(BEST_SCORE_KEY);
        }
    }

    public int PlayerMoney
    {
        get
        {
            return PlayerPrefs.GetInt(PLAYER_MONEY_KEY);
        }
    }

    /// <summary>
    /// Radians the player moves along its ring each physics step.
    /// </summary>
    public float PlayerSpeed
    {
        get
        {
            return PlayerPrefs.GetFloat(PLAYER_SPEED_KEY, 0.03f);
        }
    }

    /// <summary>
    /// Seconds of rewind a full bar holds.
    /// </summary>
    public float MaxTimeBack
    {
        get
        {
            return PlayerPrefs.GetFloat(MAX_TIME_BACK_KEY, 1.2f);
        }
    }

    /// <summary>
    /// Seconds of rewind won back each physics step of play; none until it is bought.
    /// </summary>
    public float RecoverSpeed
    {
        get
        {
            return PlayerPrefs.GetFloat(RECOVER_SPEED_KEY);
        }
    }

    public void SetBestScore(float score)
    {
        if (score > BestScore)
        {
            PlayerPrefs.SetFloat(BEST_SCORE_KEY, score);
        }
    }

    public void SetPlayerMoney(int money)
    {
        PlayerPrefs.SetInt(PLAYER_MONEY_KEY, money);
        GameEvent.EventBase<NotifyPlayerMoneyChange>.Notify(new NotifyPlayerMoneyChange { Money = money });
    }

    public void SetPlayerSpeed(float step)
    {
        PlayerPrefs.SetFloat(PLAYER_SPEED_KEY, PlayerSpeed + step);
    }

    public void SetMaxTimeBack(float step)
    {
        PlayerPrefs.SetFloat(MAX_TIME_BACK_KEY, MaxTimeBack + step);
    }

    public void SetRecoverSpeed(float step)
    {
        PlayerPrefs.SetFloat(RECOVER_SPEED_KEY, RecoverSpeed + step);
    }

    public void SetCurrentTimeBackChange(float time)
    {
        CurrentTimeBack = Mathf.Clamp(time, 0, MaxTimeBack);
        GameEvent.EventBase<NotifyCurrentTimeBack>.Notify(new NotifyCurrentTimeBack { CurrentTimeBackPercent = CurrentTimeBack / MaxTimeBack });
    }

    public bool HasTime()
    {
        return CurrentTimeBack > 0;
    }

    public void TimeBack()
    {
        TimeState = TimeStateEnum.GoBack;
        GameEvent.EventBase<NotifyGameTimeBack>.Notify(new NotifyGameTimeBack());
    }

    public void TimeGoOn()
    {
        TimeState = TimeStateEnum.GoOn;
    }
}
