/*
 * Keeps the player's save in memory once it has been read from PlayerData.json in
 * persistentDataPath on first use. AddDiamond, UpdateIap and the unlock methods change only that
 * copy; SavePlayerData writes it back as JSON. Each PlayerDataService holds its own copy, so a
 * second instance sees a save only if it first reads after that save.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerDataService
{
    private PlayerData playerData;

    private static string SavePath => Path.Combine(Application.persistentDataPath, "PlayerData.json");

    /// <summary>
    /// Read once from the save file; a player without one starts with new data.
    /// </summary>
    public PlayerData GetPlayerData()
    {
        return playerData ??= File.Exists(SavePath)
            ? JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(SavePath))
            : new PlayerData();
    }

    public void SavePlayerData()
    {
        // WriteAllText doesn't create folders, so the save folder is made first.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonConvert.SerializeObject(GetPlayerData()));
    }

    public void AddDiamond(int amount)
    {
        GetPlayerData().diamond += amount;
    }

    public void UpdateIap(string productID)
    {
        // The value is set by key, so buying the same product twice just leaves it true.
        GetPlayerData().IapDictionary[productID] = true;
    }

    public void UnlockSongs()
    {
        GetPlayerData().IsUnlockSongs = true;
    }

    public void UnlockBalls()
    {
        GetPlayerData().IsUnlockBalls = true;
    }

    public void UnlockRoads()
    {
        GetPlayerData().IsUnlockRoads = true;
    }
}

public class PlayerData
{
    public int diamond;
    public bool isPremiumGame;
    public bool IsUnlockSongs, IsUnlockBalls, IsUnlockRoads;
    public Dictionary<string, bool> IapDictionary = new Dictionary<string, bool>();
    public IapPurchase IapPurchase = new IapPurchase();
}

public class IapPurchase
{
    public bool IsBuySongs, IsBuyBalls, IsVipPass;
}
