/*
 * Test scene component that draws five large GUI buttons. They register Unity Ads with AdManager,
 * then load and show rewarded and interstitial ads through the manager's singleton.
 */
using UnityEngine;

public class TestSample : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnGUI()
    {
        if (GUILayout.Button("Add Ad Platform", GUILayout.Width(300), GUILayout.Height(120)))
        {

            AdManager.Instance.AddAdPlantform(AdEnum.UnityAd, "YOUR_UNITY_ADS_GAME_ID");
            // This line runs on every press, even when AddAdPlantform skips a repeated platform,
            // so after two presses the handler fires twice per reward.
            AdManager.Instance.HandleRewardBasedVideoRewarded += Instance_HandleRewardBasedVideoRewarded;

        }
        if (GUILayout.Button("Load Reward Video Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.LoadRewardVideoAd();
        }
        if (GUILayout.Button("Show Reward Video Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.ShowRewardVideoAd();
        }


        if (GUILayout.Button("Load Interstitial Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.LoadIntersitialAd();
        }
        if (GUILayout.Button("Show Interstitial Ad", GUILayout.Width(300), GUILayout.Height(120)))
        {
            AdManager.Instance.ShowIntersitialAd();
        }

    }

    /// <summary>
    /// Receives the reward callback that AdManager raises after a finished rewarded video, and only
    /// writes a debug log.
    /// </summary>
    private void Instance_HandleRewardBasedVideoRewarded(string type, double reward, object obj)
    {
        Debug.Log("SDLFKJDF");
    }
}
