/// <summary>
/// Names the JSON data sets that are loaded.
/// </summary>
public enum JsonEnum
{
    CreaterDataJson,
    LocalizationDataJson
}
