/*
 * Reads StreamingAssets/ConfigIAP.json whenever a ConfigManager is made, giving a list of product
 * IDs, each with an integer discount.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class ConfigManager
{
    public ConfigIAPData configIAPData = JsonConvert.DeserializeObject<ConfigIAPData>(
        File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "ConfigIAP.json")));
}

public class ConfigIAPData
{
    public List<IapData> iapDataList = new List<IapData>();
}

public class IapData
{
    public string productID;
    public int Discount;
}
