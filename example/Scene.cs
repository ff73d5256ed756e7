/*
 * Builds in memory the objects the popup needs, as a loaded scene would give them, and drives the
 * popup by name. The constructor makes the sound palette and the HUD first, then the popup on an
 * inactive object, and fills each [SerializeField] field of each with a new object named after
 * that field. The popup's values go into refs and the HUD's into hudRefs, both keyed by field
 * name, and Text, HudMessage, Active and Describe read them back. Press turns a line of input into
 * a call of a popup method or a language change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Evvezo.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup's scene as the engine would load it: its objects, each [SerializeField] reference filled with a
/// new object named after the field, and the popup's buttons pressed by name.
/// </summary>
public class Scene
{
    public readonly BuyDiamondLayerCtrl popup;
    public readonly Dictionary<string, object> refs = new Dictionary<string, object>();
    private readonly Dictionary<string, object> hudRefs = new Dictionary<string, object>();

    public Scene()
    {
        // These two are made before the popup so that their Awake registers each one as the
        // singleton Instance; the palette's filled values are not kept.
        Fill(new GameObject("SoundPalette").AddComponent<SoundPalette>(), new Dictionary<string, object>());
        Fill(new GameObject("HUDSceneCtrl").AddComponent<HUDSceneCtrl>(), hudRefs);
        // These two are not popup fields; they go into refs by name so that Active and Describe
        // can report them.
        refs["ItemIapAds"] = new GameObject("ItemIapAds");
        refs["ItemIap50"] = new GameObject("ItemIap50");
        var layer = new GameObject("BuyDiamondLayer");
        // The object is inactive before the popup is added, so AddComponent sends Awake but not
        // OnEnable.
        layer.SetActive(false);
        // Fill runs after AddComponent has sent Awake, so the popup's serialized fields are still
        // null during its Awake.
        popup = Fill(layer.AddComponent<BuyDiamondLayerCtrl>(), refs);
    }

    private static T Fill<T>(T behaviour, Dictionary<string, object> filled) where T : MonoBehaviour
    {
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!field.IsDefined(typeof(SerializeField))) continue;
            object value;
            if (field.FieldType == typeof(GameObject)) value = new GameObject(field.Name);
            else if (field.FieldType == typeof(Transform)) value = new GameObject(field.Name).transform;
            else if (field.FieldType.IsSubclassOf(typeof(Component))) value = new GameObject(field.Name).AddComponent(field.FieldType);
            else value = new AudioClip { name = field.Name };
            field.SetValue(behaviour, value);
            filled[field.Name] = value;
        }

        return behaviour;
    }

    public string Text(string name) => ((Text) refs[name]).text;

    /// <summary>
    /// Fill creates messageLayer active, so until ShowMessageLayer runs this gives the Text's
    /// unset, null text.
    /// </summary>
    public string HudMessage =>
        ((GameObject) hudRefs["messageLayer"]).activeSelf ? ((Text) hudRefs["messageText"]).text : null;

    public bool Active(string name) => (refs[name] as GameObject ?? ((Component) refs[name]).gameObject).activeSelf;

    /// <summary>
    /// Presses the popup's button of that name, or, for "language zh", switches the language.
    /// </summary>
    public void Press(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        MethodInfo button = words.Length == 1 ? typeof(BuyDiamondLayerCtrl).GetMethod(words[0]) : null;
        if (words.Length == 2 && words[0] == "language")
            SingletonMono<CyraraLocalization>.Instance.ChangeLanguage(words[1]);
        else if (button != null && button.GetParameters().Length == 0)
            button.Invoke(popup, null);
        else
            Console.WriteLine($"no button named {line}");
    }

    /// <summary>
    /// The popup's visible texts and objects, then the HUD's message.
    /// </summary>
    public string Describe()
    {
        var lines = new List<string> { popup.gameObject.activeSelf ? "popup open:" : "popup closed" };
        if (popup.gameObject.activeSelf)
            foreach (var (name, value) in refs)
                if (Active(name))
                    lines.Add(value is Text text ? $"  {name}: {text.text}{(text.font == null ? "" : $" [{text.font.name}]")}" : $"  {name}");
        if (HudMessage != null) lines.Add($"HUD message: {HudMessage}");
        return string.Join(Environment.NewLine, lines);
    }
}
