/*
 * Applies color themes to the game. Each Style holds colors for the player, five bullet materials
 * and gifts, and writing a style sets them on shared Materials and the time label. RefreshColor
 * picks a random style at the start of a run, or the default style until the controller guide is
 * dismissed. During play, Update starts a coroutine every interval seconds that fades to a
 * different random style over about two seconds. Game over resets that timer and stops any fade in
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Style
{
    public Color playColor;
    /// <summary>
    /// Written to the player material's _Color2 property.
    /// </summary>
    public Color playColor2;

    public Color bullet1;
    public Color bullet2;
    public Color bullet3;
    public Color bullet4;
    public Color bullet5;

    public Color gift;

}

public class StyleController : SingletonBehaviour<StyleController>
{

    [SerializeField]
    private Style[] styles;
    [SerializeField]
    private Material playM;

    [SerializeField]
    private Material bullet1M;
    [SerializeField]
    private Material bullet2M;
    [SerializeField]
    private Material bullet3M;
    [SerializeField]
    private Material bullet4M;
    [SerializeField]
    private Material bullet5M;

    [SerializeField]
    private Material giftM;

    /// <summary>
    /// Index into styles used until the guide is dismissed; it must be within the array.
    /// </summary>
    [SerializeField]
    private int defaultId = 1;

    [SerializeField]
    private Material boundM;

    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Material bulletProofEffectM;

    /// <summary>
    /// Counts seconds only while time state is GoOn, so paused time does not count.
    /// </summary>
    private float currentCd = 0;
    [SerializeField]
    private float interval = 15;

    /// <summary>
    /// Index of the style currently applied; ChangeColor fades from it.
    /// </summary>
    private int currentId;
    // Start is called before the first frame update
    void Start()
    {
        GameEvent.EventBase<NotifyGameOver>.AddEventListener((e) =>
        {
            currentCd = 0;
            // Stopping a fade midway leaves the materials at blended colors, and currentId stays
            // on the old style.
            StopAllCoroutines();
        });
    }

    /// <summary>
    /// The same key that ControllerGuide writes when the guide is skipped.
    /// </summary>
    private const string CONTROLLER_GUIDE_KEY = "CONTROLLER_GUIDE_KEY";
    // Update is called once per frame
    void Update()
    {
        if (Singleton<GameData>.instance.TimeState == TimeStateEnum.GoOn)
        {
            // With interval 15, a fade starts after 15 seconds of running time and the counter
            // restarts; the frame that triggers it adds no deltaTime.
            if (currentCd >= interval)
            {
                currentCd = 0;
                StartCoroutine(ChangeColor());
            }
            else
            {
                currentCd += Time.deltaTime;
            }
        }

    }

    public void RefreshColor()
    {
        int id = Random.Range(0, styles.Length);
        // Until the guide is skipped, the random pick is replaced by defaultId.
        if (!PlayerPrefs.HasKey(CONTROLLER_GUIDE_KEY))
        {
            id = defaultId;
        }

        currentId = id;
        

        Style s = styles[id];
        playM.color = s.playColor;
        playM.SetColor("_Color2", s.playColor2);

        bullet1M.color = s.bullet1;
        bullet2M.color = s.bullet2;
        bullet3M.color = s.bullet3;
        bullet4M.color = s.bullet4;
        bullet5M.color = s.bullet4;

        giftM.color = s.gift;

        // The bounds, the time label and the bullet-proof effect all follow the player's main
        // color.
        boundM.color = s.playColor;
        timeText.color = s.playColor;

        bulletProofEffectM.color = s.playColor;

    }

    /// <summary>
    /// Editor command that copies the current material colors into a new style appended to styles.
    /// </summary>
    [ContextMenu("Add Style")]
    public void AddStyle()
    {
        List<Style> slist = new List<Style>(styles);

        Style s = new Style();
        s.playColor = playM.color;
        s.playColor2 = playM.GetColor("_Color2");
        s.bullet1 = bullet1M.color;
        s.bullet2 = bullet2M.color;
        s.bullet3 = bullet3M.color;
        s.bullet4 = bullet4M.color;
        s.gift = giftM.color;

        slist.Add(s);
        styles = slist.ToArray();

    }

    [ContextMenu("SetDefaultStyle")]
    public void SetDefaultStyle()
    {
        // Unlike RefreshColor, this also sets the player material's _Rate to 1.
        currentId = defaultId;
        Style s = styles[defaultId];
        playM.color = s.playColor;
        playM.SetColor("_Color2", s.playColor2);
        playM.SetFloat("_Rate", 1f);

        bullet1M.color = s.bullet1;
        bullet2M.color = s.bullet2;
        bullet3M.color = s.bullet3;
        bullet4M.color = s.bullet4;
        bullet5M.color = s.bullet4;

        giftM.color = s.gift;

        boundM.color = s.playColor;
        timeText.color = s.playColor;

        bulletProofEffectM.color = s.playColor;

    }

    private IEnumerator ChangeColor()
    {
        // Rerolls until a different index comes up, so styles must hold at least two entries for
        // this loop to end.
        int id = Random.Range(0, styles.Length);
        while(id == currentId)
        {
            id = Random.Range(0, styles.Length);
        }

        Style from = styles[currentId];
        Style to = styles[id];

        float time = 0;
        while(time < 1)
        {
            playM.color = Color.Lerp(from.playColor, to.playColor, time);
            playM.SetColor("_Color2", Color.Lerp(from.playColor2, to.playColor2, time));



            bullet1M.color = Color.Lerp(from.bullet1, to.bullet1, time);
            bullet2M.color = Color.Lerp(from.bullet2, to.bullet2, time);
            bullet3M.color = Color.Lerp(from.bullet3, to.bullet3, time);
            bullet4M.color = Color.Lerp(from.bullet4, to.bullet4, time);
            bullet5M.color = Color.Lerp(from.bullet4, to.bullet4, time);

            giftM.color = Color.Lerp(from.gift, to.gift, time);

            boundM.color = Color.Lerp(from.playColor, to.playColor, time);
            timeText.color = Color.Lerp(from.playColor, to.playColor, time);

            bulletProofEffectM.color = Color.Lerp(from.playColor, to.playColor, time);

            // Time advances at half real speed, so a fade lasts about 2 seconds, e.g. 120 frames
            // at 60 fps.
            time += Time.deltaTime * 0.5f;
            yield return null;
        }


        // The loop's last frame used a time below 1, so the target colors are written once more at
        // exactly 1.
        time = 1f;
        playM.color = Color.Lerp(from.playColor, to.playColor, time);
        playM.SetColor("_Color2", Color.Lerp(from.playColor2, to.playColor2, time));

        bullet1M.color = Color.Lerp(from.bullet1, to.bullet1, time);
        bullet2M.color = Color.Lerp(from.bullet2, to.bullet2, time);
        bullet3M.color = Color.Lerp(from.bullet3, to.bullet3, time);
        bullet4M.color = Color.Lerp(from.bullet4, to.bullet4, time);
        bullet5M.color = Color.Lerp(from.bullet4, to.bullet4, time);

        giftM.color = Color.Lerp(from.gift, to.gift, time);

        boundM.color = Color.Lerp(from.playColor, to.playColor, time);
        timeText.color = Color.Lerp(from.playColor, to.playColor, time);

        bulletProofEffectM.color = Color.Lerp(from.playColor, to.playColor, time);

        // Updated only after the fade finishes, so the next fade starts from the completed style.
        currentId = id;
    }

}
