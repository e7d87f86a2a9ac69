/*
 * Holds condition data for hunters and monsters, plus a step table for life-span animation, as a
 * lazily created singleton. Spec lookups scan the array for a matching ConditionFactor, and the
 * accessor methods turn a miss into -1, false or null. GetLifeSpanStep walks up the step table
 * while each step's threshold still covers the current remaining rate or time. Editor imports read
 * the "conditionSpec" table from the first sheet, and the hunter import also loads
 * "lifeSpanAnimInfo".
 */
using System;
using System.IO;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle.Data
{
	public class ConditionBaseData : LocalDatabase.Table
	{
		static ConditionBaseData instance;

		public static ConditionBaseData Instance
		{
			get
			{
				if(instance == null)
				{
					instance = LocalDatabase.CreateTable<ConditionBaseData>();
				}
				return instance;
			}
		}

		// 経年変化情報
		public LifeSpanAnimInfo[] lifeSpanAnimInfos;

		public HunterConditionSpec[] hunterSpecs;

		public MonsterConditionSpec[] monsterSpecs;

		public static void ClearInstance()
		{
			instance = null;
		}

		public HunterConditionSpec GetHunterConditionSpec(Hunter.ConditionFactor factor)
		{
			if (hunterSpecs != null)
			{
				// Linear scan: the first spec whose id matches wins, and a null array returns
				// null.
				foreach(var spec in hunterSpecs)
				{
					if (spec.id == factor)
					{
						return spec;
					}
				}
			}
			return null;
		}

		public MonsterConditionSpec GetMonsterConditionSpec(Monster.ConditionFactor factor)
		{
			if (monsterSpecs != null)
			{
				foreach(var spec in monsterSpecs)
				{
					if (spec.id == factor)
					{
						return spec;
					}
				}
			}
			return null;
		}

		public int GetHunterConditionAspect(Hunter.ConditionFactor factor)
		{
			var spec = GetHunterConditionSpec(factor);
			return spec != null ? spec.aspect : -1;
		}

		public bool IsHunterConditionRestrict(Hunter.ConditionFactor factor)
		{
			var spec = GetHunterConditionSpec(factor);
			return spec != null ? spec.isRestrict : false;
		}

		public string GetHunterConditionIconName(Hunter.ConditionFactor factor)
		{
			var spec = GetHunterConditionSpec(factor);
			return spec != null ? spec.iconName : null;
		}

		public int GetMonsterConditionAspect(Monster.ConditionFactor factor)
		{
			var spec = GetMonsterConditionSpec(factor);
			return spec != null ? spec.aspect : -1;
		}
		
		// 指定条件に応じたアニメパターンの再生ステップ数を取得する
		public int GetLifeSpanStep(int playStep, int remainRate, float remainTime = 0.0f)
		{
			int ret_step = playStep;

			// テーブルデータ不整合が発生していた時は指定アニメのステップ数をそのまま返す
			if (	(lifeSpanAnimInfos == null) 
				||	(lifeSpanAnimInfos.Length <= 0)
			) {
				return ret_step;
			}

			// An out-of-range step clamps to the nearest end without checking thresholds, which
			// also ends the recursion at the last step.
			if (ret_step < 0) {

				ret_step = 0;
			}
			else if (ret_step >= lifeSpanAnimInfos.Length) {

				ret_step = lifeSpanAnimInfos.Length - 1;
			}
			else {
				
				// Example: rates [80,50,20], playStep 0, remainRate 40. Steps 80 and 50 cover 40
				// but 20 does not, so 2 is returned. With remainRate 10 every step covers it, step
				// 3 is out of range, and 2 is returned.
				LifeSpanAnimInfo step_info = lifeSpanAnimInfos[ret_step];

				bool	is_decrease_or_equal = false;
				// A positive remainRate threshold compares against the rate. Otherwise the step
				// compares remainTime, so each step uses one kind of threshold.
				if (step_info.remainRate > 0) {

					if (step_info.remainRate >= remainRate) {
						is_decrease_or_equal = true;
					}
				}
				else
				{
					if (step_info.remainTime >= remainTime) {
						is_decrease_or_equal = true;
					}
				}

				if (is_decrease_or_equal) {

					// 今回以上のステップは条件を満たしている
					// もっと上のステップが条件を満たしているかどうかを再帰呼び出しで調べる
					ret_step = GetLifeSpanStep(( ret_step + 1 ), remainRate, remainTime );
				}
			}

			return ret_step;
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportConditionHunterSpecFromJson(string path)
		{
			var table = LocalDatabase.CreateTable<ConditionBaseData>();

			// The callback runs on the same sheet before conditionSpec is read, so the hunter
			// import also replaces the life-span table.
			table.hunterSpecs = ImportConditionSpecFromJson<HunterConditionSpec>(path, (sheet) => {
				var lifeSpanAnimInfo = JsonUtils.FindTable(sheet.dictionary["Datas"], "lifeSpanAnimInfo");
				table.lifeSpanAnimInfos = JsonUtils.Import<LifeSpanAnimInfo[]>(lifeSpanAnimInfo);
			});
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportConditionMonsterSpecFromJson(string path)
		{
			var table = LocalDatabase.CreateTable<ConditionBaseData>();
			table.monsterSpecs = ImportConditionSpecFromJson<MonsterConditionSpec>(path);
		}

		/// <summary>
		/// Shared importer: it reads the file, takes the first sheet, lets the optional action read
		/// extra tables, then imports the conditionSpec table as T[].
		/// </summary>
		static T[] ImportConditionSpecFromJson<T>(string path, Action<SysJsonData> action = null)
		{
			var sr = new StreamReader(path);
			var json = sr.ReadToEnd();
			var sheet = SysJsonData.CreateFromJsonText(json).dictionary["Sheets"].list[0];

			if (action != null)
			{
				action(sheet);
			}

			var conditionSpec = JsonUtils.FindTable(sheet.dictionary["Datas"], "conditionSpec");
			return JsonUtils.Import<T[]>(conditionSpec);
		}

		[Serializable]
		public class HunterConditionSpec
		{
			public Hunter.ConditionFactor id;
			/// <summary>
			/// Defaults to -1, the same value the aspect accessors return when no spec is found.
			/// </summary>
			public int aspect = -1;
			public bool isRestrict;
			public string iconName;
		}
		
		[Serializable]
		public class MonsterConditionSpec
		{
			public Monster.ConditionFactor id;
			public int aspect = -1;
			public string iconName;
		}

		// 経年変化情報クラス
		[Serializable]
		public class LifeSpanAnimInfo
		{
			public int		remainRate;		// 残りHP割合
			public float	remainTime;		// 残り時間
		}
	}
}
