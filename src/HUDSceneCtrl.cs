/*
 * Shows a HUD message by setting its text and then activating its layer; nothing here hides the
 * layer again.
 */
using Evvezo.Utils;
using UnityEngine;
using UnityEngine.UI;

public class HUDSceneCtrl : SingletonMono<HUDSceneCtrl>
{
    [SerializeField] private GameObject messageLayer;
    [SerializeField] private Text messageText;

    public void ShowMessageLayer(string message)
    {
        messageText.text = message;
        messageLayer.SetActive(true);
    }
}
