/*
 * Keeps effect packs, weapon effect packs and effect triggers as a LocalDatabase table and serves
 * them through one lazily created shared instance. On first access, Instance creates the table and
 * then builds name-to-index dictionaries, so GetEffectPack and GetGearBurstPack find packs by name
 * without scanning. GetEffectTrigger instead scans the trigger array. ClearInstance drops the
 * cached table, so the next access creates it again and rebuilds both dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rpg.Battle.Data
{

	/// <summary>
	/// ハンター基礎データ
	/// </summary>
	public class HunterBaseData : LocalDatabase.Table {

		/// <summary>
		/// 指定名称のエフェクトパッケージ取得
		/// </summary>
		public EffectPack GetEffectPack(string name)
		{
			int idx = -1;
			if (this.packIndexDict.TryGetValue(name, out idx))
			{
				// The stored index is only valid while effectPacks is the same array that
				// UpdateIndexDict indexed.
				return this.effectPacks[idx];
			}
			return null;
		}

		// インデックス格納用辞書
		Dictionary<string, int> packIndexDict = new Dictionary<string, int>();

		/// <summary>
		/// 武器演出パックの取得
		/// </summary>
		public GearBurstPack GetGearBurstPack(string name)
		{
			int idx = -1;
			if (this.gearburstIndexDict.TryGetValue(name, out idx))
			{
				return this.gearburstPacks[idx];
			}
			return null;
		}
		// インデックス格納用辞書
		Dictionary<string, int> gearburstIndexDict = new Dictionary<string, int>();

		/// <summary>
		/// エフェクトトリガーの取得
		/// </summary>
		public EffectTrigger GetEffectTrigger(int weaponId)
		{
			// Returns the first trigger whose id equals weaponId, or null when none matches;
			// effectTriggers must be non-null because Array.Find rejects a null array.
			return Array.Find(this.effectTriggers, p => object.Equals(p.id, weaponId));
		}

		/// <summary>
		/// データからインデックス格納用辞書を生成する
		/// </summary>
		void UpdateIndexDict()
		{
			// When an array is null, its dictionary is left as it was, and lookups then return
			// null.
			if (this.effectPacks != null)
			{
				this.packIndexDict.Clear();
				for (int i = 0; i < this.effectPacks.Length; ++i)
				{
					EffectPack pack = this.effectPacks[i];
					// With duplicate names the later index overwrites the earlier one, so the last
					// pack with a given name is the one returned.
					this.packIndexDict[pack.name] = i;
				}
			}

			if (this.gearburstPacks != null)
			{
				this.gearburstIndexDict.Clear();
				for (int i = 0; i < this.gearburstPacks.Length; ++i)
				{
					GearBurstPack pack = this.gearburstPacks[i];
					this.gearburstIndexDict[pack.name] = i;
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

		static HunterBaseData instance;

		public static HunterBaseData Instance
		{
			get
			{
				if (instance == null)
				{
					instance = LocalDatabase.CreateTable<HunterBaseData>();
					// The dictionaries must be built right after creation, because the getters
					// read only the dictionaries and never the arrays.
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
		// 武器演出パック
		public GearBurstPack[] gearburstPacks;
		// トリガー
		public EffectTrigger[] effectTriggers;
	}
}
