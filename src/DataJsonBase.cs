using UnityEngine;

/// <summary>
/// The rows of a JSON data set.
/// </summary>
[System.Serializable]
public class DataJsonBase<T>
{
    public T[] Items;
}

/// <summary>
/// Loads the data set that JsonEnum names from its file under Resources.
/// </summary>
public static class JsonLoader
{
    public static T Load<T>(JsonEnum json)
    {
        return JsonUtility.FromJson<T>(Resources.Load<TextAsset>(json.ToString()).text);
    }
}
