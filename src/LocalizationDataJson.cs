/// <summary>
/// Serializable localization table in which each row maps a key to English and Chinese text.
/// </summary>
[System.Serializable]
public class LocalizationDataJson : DataJsonBase<LocalizationData>
{

}
[System.Serializable]
public class LocalizationData
{
    /** 辨識 KEY */
    public string Key;

    /** 英文 */
    public string En;

    /** 中文 */
    public string Zh;
}
