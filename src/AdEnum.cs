/// <summary>
/// Identifies an ad platform; StartButton passes UnityAd when it registers ads with AdManager.
/// </summary>
public enum AdEnum
{
    AdMob,
    UnityAd
}
