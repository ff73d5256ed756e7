using System;
using System.IO;
using System.Reflection;
using Evvezo.Utils;
using UnityEngine;
using Xunit;

// The game's singletons and the ad network's event are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new save folder, fresh game singletons, an unpaid store and the example's scene.
/// </summary>
public abstract class PopupTest : IDisposable
{
    protected readonly Scene scene;

    protected PopupTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        typeof(Singleton<PlayerDataService>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, null);
        new GameObject("MainGameManager").AddComponent<MainGameManager>();
        new GameObject("CyraraLocalization").AddComponent<CyraraLocalization>();
        AdUtils.isRemoveAd = false;
        IAPService.Instance.isPaid = false;
        scene = new Scene();
    }

    protected static PlayerData Player => Singleton<PlayerDataService>.Instance.GetPlayerData();

    public void Dispose()
    {
        scene.popup.gameObject.SetActive(false);
    }
}
