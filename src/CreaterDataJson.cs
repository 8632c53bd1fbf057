/// <summary>
/// Serializable data for a spawn schedule; the JSON wrapper holds CreaterData rows through
/// DataJsonBase.
/// </summary>
[System.Serializable]
public class CreaterDataJson : DataJsonBase<CreaterData>
{

}
/// <summary>
/// Each row covers a time window, a spawn interval, and chance values for bullet kinds and gift
/// pickups.
/// </summary>
[System.Serializable]
public class CreaterData
{
    /** 開始時間 */
    public int StartTime;

    /** 結束時間 */
    public int EndTime;

    /** 產生間隔 */
    public float Interval;

    /** 普通子彈生成中心機率 */
    public float NormalBullet;

    /** 鎖定子彈生成中心機率 */
    public float TargetBullet;

    /** 鎖定子彈生成中心機率 */
    public float TargetBullet2;

    /** 鎖定子彈生成中心機率 */
    public float TargetBullet3;

    /** 增加力量機率 */
    public float Gift_AddPower;

    /** 縮小機率 */
    public float Gift_GetSmall;

    /** 防護罩機率 */
    public float Gift_Bulletproof;

    /** 區域生成中心機率 */
    public float OvalBullet;
}
