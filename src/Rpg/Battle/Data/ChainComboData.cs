/*
 * Stores the chain combo tables as a lazily created singleton. The editor fills them from the
 * "chainComboSpec" table in the first sheet of a JSON file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DRAROTEC;

namespace Rpg.Battle.Data
{
	public class ChainComboData : LocalDatabase.Table
	{
		static ChainComboData instance;

		public static ChainComboData Instance
		{
			get
			{
				if(instance == null)
				{
					instance = LocalDatabase.CreateTable<ChainComboData>();
				}
				return instance;
			}
		}

		public RpgComboTable[] comboTables;

		public static void ClearInstance()
		{
			instance = null;
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportSpecFromJson(string path)
		{
			// A missing file returns without touching the table.
			if(!File.Exists(path))
			{
				return;
			}

			var table = LocalDatabase.CreateTable<ChainComboData>();
			var sr = new StreamReader(path);
			var chainJson = sr.ReadToEnd();

			var chainData = SysJsonData.CreateFromJsonText(chainJson).dictionary["Sheets"].list[0].dictionary["Datas"];

			var specJson = JsonUtils.FindTable(chainData, "chainComboSpec");
			var list = new List<RpgComboTable>();
			foreach(var jd in specJson.list)
			{
				var chainSpec = JsonUtils.Import<RpgComboTable>(jd);
				var colorJD = jd.dictionary["colorValue"];
				var colorArray = JsonUtils.Import<float[]>(colorJD);
				// The first three floats of each row's colorValue array give red, green and blue.
				// Unity's three-argument Color sets alpha to 1.
				chainSpec.color = new UnityEngine.Color(colorArray[0], colorArray[1], colorArray[2]);
				list.Add(chainSpec);
			}
			table.comboTables = list.ToArray();
		}
	}
}
