/*
 * Runs the start screen. StartGame clears the battlefield, refills the time-back charge, adds the
 * bullet spawner and the player, resumes time, swaps the UI, and starts music and a color style.
 * On NotifyGameOver the screen reappears, clears the field, records the run time as a best score
 * and hides the gameplay objects. It also keeps the money label in sync. When ads are enabled it
 * registers Unity Ads, shows the watch-video button only while a rewarded video is loaded, and
 * pays rewards into player money.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{

    [SerializeField]
    private GameObject title;

    [SerializeField]
    private GameObject highestScore;

    /// <summary>
    /// Gameplay objects that are shown during a run and hidden on the start screen.
    /// </summary>
    [SerializeField]
    private GameObject[] objs;

    [SerializeField]
    private BulletCreater bulletCreater;

    [SerializeField]
    private Player player;

    [SerializeField]
    private Text bestScore;

    [SerializeField]
    private Text moneyText;

    [SerializeField]
    private GameObject watchVideoButton;
    // Start is called before the first frame update
    void Start()
    {
        GameEvent.EventBase<NotifyGameOver>.AddEventListener((e) =>
        {
            gameObject.SetActive(true);
            highestScore.SetActive(true);
            SingletonBehaviour<BattleFieldManager>.instance.ClearBattleField();
            foreach (GameObject item in objs)
            {
                item.SetActive(false);
            }

            // SetBestScore receives this run's time, and the label then shows BestScore with two
            // decimals, e.g. 12.3456 → "12.35".
            Singleton<GameData>.instance.SetBestScore(SingletonBehaviour<BattleFieldManager>.instance.CurrentTime);

            bestScore.text = Singleton<GameData>.instance.BestScore.ToString("F2");
        });

        GameEvent.EventBase<NotifyPlayerMoneyChange>.AddEventListener((e) =>
        {
            moneyText.text = Singleton<GameData>.instance.PlayerMoney.ToString();
        });


        // Ad events are only subscribed when ads are used, and removed in OnDestroy.
        if(AdManager.Instance.UseAd)
        { 
            AdManager.Instance.AddAdPlantform(AdEnum.UnityAd, PlatformController.instance.UnityAdsGameId);
            AdManager.Instance.HandleRewardBasedVideoRewarded += Instance_HandleRewardBasedVideoRewarded;
            AdManager.Instance.HandleRewardBasedVideoIsLoaded += Instance_HandleRewardBasedVideoIsLoaded;
            AdManager.Instance.HandleRewardVideoOpenAction += Instance_HandleRewardVideoOpenAction;
        }

        // Sets the initial labels from stored values before any event has fired.
        bestScore.text = Singleton<GameData>.instance.BestScore.ToString("F2");

        moneyText.text = Singleton<GameData>.instance.PlayerMoney.ToString();
    }

    private void OnDestroy()
    {
        // Handlers are removed whether or not Start added them.
        AdManager.Instance.HandleRewardBasedVideoRewarded -= Instance_HandleRewardBasedVideoRewarded;
        AdManager.Instance.HandleRewardBasedVideoIsLoaded -= Instance_HandleRewardBasedVideoIsLoaded;
        AdManager.Instance.HandleRewardVideoOpenAction -= Instance_HandleRewardVideoOpenAction;
    }

    private void Instance_HandleRewardBasedVideoRewarded(string type, double reward, object obj)
    {
        // The reward amount is truncated to an int, e.g. 49.9 adds 49.
        Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney + (int)reward);
    }

    private void Instance_HandleRewardVideoOpenAction()
    {
        watchVideoButton.SetActive(false);
    }

    private void Instance_HandleRewardBasedVideoIsLoaded()
    {
        watchVideoButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The button is rechecked each time the start screen reappears, covering a video that loaded
    /// while the screen was hidden.
    /// </summary>
    private void OnEnable()
    {
        //检查广播是否可用
        if(AdManager.Instance.UseAd)
        {
            if (AdManager.Instance.IsLoadRewardVideoAd())
            {
                watchVideoButton.SetActive(true);
            }
            else
            {
                watchVideoButton.SetActive(false);
            }
        }
    }
    public void StartGame()
    {
        // The field is cleared before the spawner and the player are added, so the run starts
        // empty.
        SingletonBehaviour<BattleFieldManager>.instance.Clear();

        title.SetActive(false);
        // Refills the time-back charge to its current maximum, which the store can raise.
        Singleton<GameData>.instance.SetCurrentTimeBackChange(Singleton<GameData>.instance.MaxTimeBack);

        bulletCreater.Add();
        player.Add();

        Singleton<GameData>.instance.TimeState = TimeStateEnum.GoOn;

        foreach (GameObject item in objs)
        {
            item.SetActive(true);
        }
        gameObject.SetActive(false);

        // Resets steering so input held over from the previous run does not carry into the new
        // one.
        Player.Direction = Direction.Middle;

        SingletonBehaviour<SoundManager>.instance.PlayBgm();

        SingletonBehaviour<StyleController>.instance.RefreshColor();
    }

    public void WatchVideo()
    {
        //检查广播是否可用
        if (AdManager.Instance.UseAd)
        {
            // The button is hidden first so it can't be pressed again; the next loaded event or
            // OnEnable check shows it again.
            watchVideoButton.SetActive(false);
            AdManager.Instance.ShowRewardVideoAd();
        }
    }
}
