/*
 * Lazily built singleton table of camera-shake specs, addressed by integer index or by string id.
 * Instance creates the table through LocalDatabase and builds an id-to-index map. The string
 * lookup resolves the id to an index first, then the bounds-checked index lookup returns the spec.
 * An editor-only importer fills specs from the "shakeCamSpec" table of a JSON sheet and rebuilds
 * the map. ClearInstance forces the next Instance access to reload.
 */
#pragma warning disable 219
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using DRAROTEC;
using Rpg.Battle;
using Simulation;

namespace Rpg.Battle.Data {
	// 注意：
	// 上のusing句ではなく、この下に【何も書かないこと】！
	// この場所に記述されたusing句はエクスポートで出力されません

public class ShakeCamBaseData : LocalDatabase.Table
{
    private static ShakeCamBaseData instance;
    public static ShakeCamBaseData Instance
    {
        get
        {
            if (instance == null) {
                instance = LocalDatabase.CreateTable<ShakeCamBaseData>();
                instance.UpdateIndexDict();
            }
            return instance;
        }
    }

    public static void ClearInstance()
    {
        instance = null;
    }

    public ShakeCamSpec[] specs;

    private Dictionary<string, int> indexDict = new Dictionary<string, int>();

    /// <summary>
    /// Out-of-range indices, including -1, return null.
    /// </summary>
    public ShakeCamSpec GetShakeCamSpec(int refId)
    {
        return refId >= 0 && refId < specs.Length ? specs[refId] : null;
    }

    public ShakeCamSpec GetShakeCamSpec(string id)
    {
        return GetShakeCamSpec(GetShakeCamSpecIndex(id));
    }

    /// <summary>
    /// A null or empty id skips the dictionary and returns -1, which GetShakeCamSpec(int) turns
    /// into null.
    /// </summary>
    public int GetShakeCamSpecIndex(string id)
    {
        var refId = -1;
        if (!string.IsNullOrEmpty(id))
            indexDict.TryGetValue(id, out refId);
        return refId;
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void ImportShakeCamSpecFromJson(string path)
    {
        var exBaseData = LocalDatabase.CreateTable<ShakeCamBaseData>();
        var reader = new System.IO.StreamReader(path);
        var strJson = reader.ReadToEnd();

        var tableJson = SysJsonData.CreateFromJsonText(strJson).dictionary["Sheets"].list[0];
        var mapDataJson = tableJson.dictionary["Datas"];

        // The map is rebuilt right after import, so lookups on this table match the new specs.
        exBaseData.specs = JsonUtils.Import<ShakeCamSpec[]>(JsonUtils.FindTable(mapDataJson, "shakeCamSpec"));
        exBaseData.UpdateIndexDict();
    }

    private void UpdateIndexDict()
    {
        if (specs != null) {
            indexDict.Clear();
            for (int ai = 0; ai < specs.Length; ai++) {
                var spec = specs[ai];
                // If two specs share an id, the later index wins.
                indexDict[spec.id] = ai;
            }
        }
    }
}

[Serializable]
public class ShakeCamSpec
{
    public string id;

    public int shakeHRate;

    public int shakeVRate;

    public float delta;

    public float duration;

    public float decay;
}

} // SEND
