/*
 * Looks up display texts by key and picks the Chinese or the English text from the system
 * language.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key in the system language: Chinese, else English.
/// </summary>
public class Localization
{
    private Dictionary<string, LocalizationData> datas = new Dictionary<string, LocalizationData>();

    public Localization()
    {
        foreach (LocalizationData data in JsonLoader.Load<LocalizationDataJson>(JsonEnum.LocalizationDataJson).Items)
        {
            // If two rows share a key, the later row wins.
            datas[data.Key] = data;
        }
    }

    public string GetLable(string key)
    {
        SystemLanguage language = Application.systemLanguage;
        bool zh = language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional;
        // A key that is not loaded throws KeyNotFoundException.
        return zh ? datas[key].Zh : datas[key].En;
    }
}
