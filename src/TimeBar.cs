/*
 * Shows the time-back charge and the elapsed run time from GameData events. The charge percent
 * drives the bar material's _Rate, with the bar's ends taken from the high and low transforms. The
 * time label shows two decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBar : MonoBehaviour
{

    [SerializeField]
    private Material material;
    [SerializeField]
    private Transform high;
    [SerializeField]
    private Transform low;

    [SerializeField]
    private Text timeText;

    private void Awake()
    {
        GameEvent.EventBase<NotifyCurrentTimeBack>.AddEventListener((e) =>
        {
            // The endpoint world positions are sent again on every event rather than being cached.
            material.SetVector("_LowPos", low.position);
            material.SetVector("_HighPos", high.position);
            material.SetFloat("_Rate", e.CurrentTimeBackPercent);
        });

        GameEvent.EventBase<NotifyCurrentTime>.AddEventListener((e) =>
        {
            timeText.text = e.CurrentTime.ToString("F2");
        });

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
