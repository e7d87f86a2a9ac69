/*
 * Keeps monster effect packs and effect triggers as a LocalDatabase table, reached through one
 * lazily created shared instance. On first access, Instance creates the table and builds a
 * name-to-index dictionary, so GetEffectPack finds a pack by name without scanning.
 * GetEffectTrigger scans the trigger array for a matching monster id. ClearInstance drops the
 * cached table, so the next access rebuilds the table and the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rpg.Battle.Data
{

	/// <summary>
	/// モンスター基礎データ
	/// </summary>
	public class MonsterBaseData : LocalDatabase.Table {

		/// <summary>
		/// 指定名称のエフェクトパッケージ取得
		/// </summary>
		public EffectPack GetEffectPack(string name)
		{
			int idx = -1;
			if (this.packIndexDict.TryGetValue(name, out idx))
			{
				return this.effectPacks[idx];
			}
			return null;
		}

		// インデックス格納用辞書
		Dictionary<string, int> packIndexDict = new Dictionary<string, int>();


		/// <summary>
		/// エフェクトトリガーの取得
		/// </summary>
		public EffectTrigger GetEffectTrigger(int monsterId)
		{
			// Returns null when no trigger id equals monsterId; effectTriggers must be non-null
			// for Array.Find.
			return Array.Find(this.effectTriggers, p => object.Equals(p.id, monsterId));
		}

		/// <summary>
		/// データからインデックス格納用辞書を生成する
		/// </summary>
		void UpdateIndexDict()
		{
			// A null effectPacks leaves the dictionary unchanged, so lookups return null.
			if (this.effectPacks != null)
			{
				this.packIndexDict.Clear();
				for (int i = 0; i < this.effectPacks.Length; ++i)
				{
					EffectPack pack = this.effectPacks[i];
					// Duplicate names keep the last index seen.
					this.packIndexDict[pack.name] = i;
				}
			}
		}


		#region 汎化

		/// <summary>
		/// エフェクト再生制限数
		/// </summary>
		const int maxEffectNum = 30;
		/// <summary>
		/// 飛翔体エフェクト再生制限数
		/// </summary>
		const int maxFlyNum = 30;
		/// <summary>
		/// SE再生制限数
		/// </summary>
		const int maxSENum = 20;

		static MonsterBaseData instance;

		public static MonsterBaseData Instance
		{
			get
			{
				if (instance == null)
				{
					instance = LocalDatabase.CreateTable<MonsterBaseData>();
					instance.UpdateIndexDict();
				}
				return instance;
			}
		}
		public static void ClearInstance()
		{
			instance = null;
		}

		#endregion

		// エフェクトパック
		public EffectPack[] effectPacks;
		// トリガー
		public EffectTrigger[] effectTriggers;
	}
}
