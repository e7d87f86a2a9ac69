/*
 * Lazily built singleton table of named sound-effect packs. On first access, Instance creates the
 * table through LocalDatabase and maps each pack name to its array index, so GetSEPack can find
 * packs by name. An editor-only importer reads the first sheet of a JSON export and builds one
 * SEPack per "sePack" row. Each row supplies numbered cue-name and delay columns. ClearInstance
 * drops the cached table, so the next Instance access reloads it and rebuilds the name map.
 */
#pragma warning disable 219

using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using Rpg.Battle;
using Simulation;

namespace Rpg.Battle.Data {
	// 注意：
	// 上のusing句ではなく、この下に【何も書かないこと】！
	// この場所に記述されたusing句はエクスポートで出力されません

#region SEBaseData

public class SEBaseData : LocalDatabase.Table
{
    /// <summary>
    /// Highest column number read per row: queName1 through queName20.
    /// </summary>
    const int maxSENum = 20;

    public SEPack[] sePacks;

    /// <summary>
    /// Filled only by UpdateIndexDict. If two packs share a name, the later index wins.
    /// </summary>
    private Dictionary<string, int> packIndexDict = new Dictionary<string, int>();

    public SEBaseData()
    {
    }

    private static SEBaseData instance;
    public static SEBaseData Instance
    {
        get
        {
            if (instance == null) {
                instance = LocalDatabase.CreateTable<SEBaseData>();
                instance.UpdateIndexDict();
            }
            return instance;
        }
    }

    public static void ClearInstance()
    {
        instance = null;
    }

    /// <summary>
    /// Returns null for a name that is not in the dictionary.
    /// </summary>
    public SEPack GetSEPack(string name)
    {
        int refId = -1;
        return packIndexDict.TryGetValue(name, out refId) ? sePacks[refId] : null;
    }

    /// <summary>
    /// Calls to this method are removed from builds compiled without the UNITY_EDITOR symbol.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void ImportSEFromJson(string path)
    {
        var exBaseData = LocalDatabase.CreateTable<SEBaseData>();
        var reader = new System.IO.StreamReader(path);
        var strJson = reader.ReadToEnd();

        // Only the first sheet is read. Its "Datas" table holds the rows.
        var tableJson = SysJsonData.CreateFromJsonText(strJson).dictionary["Sheets"].list[0];
        var mapDataJson = JsonUtils.FindTable(tableJson.dictionary["Datas"], "sePack");
        var packList = new List<SEPack>();
        ImportSEPack(mapDataJson, (json, dataList) => {
            var pack = new SEPack(json["name"].stringValue);
            pack.seDatas = dataList.ToArray();
            packList.Add(pack);
        });
        exBaseData.sePacks = packList.ToArray();
    }

    private void UpdateIndexDict()
    {
        // When sePacks is null, the dictionary keeps whatever it already held.
        if (sePacks != null) {
            packIndexDict.Clear();
            for (int ai = 0; ai < sePacks.Length; ai++) {
                var pack = sePacks[ai];
                packIndexDict[pack.name] = ai;
            }
        }
    }

    private static void ImportSEPack(SysJsonData jsonList, Action<SysJsonData, List<SEData>> action)
    {
        if (jsonList == null)
            return;

        foreach (var json in jsonList.list) {
            var dataList = new List<SEData>();
            // The loop stops at the first missing or empty queName. If queName1 and queName2 are
            // set, queName3 is empty and queName4 is set, the row yields two entries.
            for (int ai = 1; ai <= maxSENum; ai++) {
                SysJsonData jsonDataName;
                if (!json.dictionary.TryGetValue("queName" + ai, out jsonDataName))
                    break;
                if (string.IsNullOrEmpty(jsonDataName.stringValue))
                    break;

                var name = jsonDataName.stringValue;
                // A missing delay column gives a delay of 0.
                var delay = json.dictionary.TryGetValue("delay" + ai, out jsonDataName) ? jsonDataName.floatValue : 0f;
                dataList.Add(new SEData {
                    queName = name,
                    delay = delay
                });
            }
            // The callback runs for every row, even one that has no cues.
            action(json, dataList);
        }
    }
}

[Serializable]
public class SEData
{
    public string queName;
    public float delay;
}

[Serializable]
public class SEPack
{
    public string name;
    public SEData[] seDatas;

    public SEPack(string name, SEData[] seDatas = null)
    {
        this.name = name;
        this.seDatas = seDatas;
    }
}

#endregion
} // SEND
