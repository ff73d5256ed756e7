/*
 * Holds the current language's strings by numeric ID, and its font, both loaded from
 * StreamingAssets/Localization_{language}.json. Awake loads English. ChangeLanguage reloads both,
 * then raises OnUpdateLocalization so that listeners read the new strings and currentFont.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evvezo.Utils;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class CyraraLocalization : SingletonMono<CyraraLocalization>
{
    public Font currentFont;
    public event Action OnUpdateLocalization;
    private Dictionary<int, string> strings;

    protected override void Awake()
    {
        base.Awake();
        LoadLanguage("en");
    }

    public string GetString(int id)
    {
        // An ID that is missing from the loaded file throws KeyNotFoundException.
        return strings[id];
    }

    /// <summary>
    /// Switches to the language whose file is StreamingAssets/Localization_{language}.json.
    /// </summary>
    public void ChangeLanguage(string language)
    {
        LoadLanguage(language);
        OnUpdateLocalization?.Invoke();
    }

    private void LoadLanguage(string language)
    {
        JObject data = JObject.Parse(File.ReadAllText(
            Path.Combine(Application.streamingAssetsPath, $"Localization_{language}.json")));
        strings = data["strings"].ToObject<Dictionary<int, string>>();
        // Each load makes a new Font, named by the file's "font" value.
        currentFont = new Font((string) data["font"]);
    }
}
