/*
 * Caches per-orb possession counts so UI queries need not rescan the way SimItemUtil does. Setup
 * rebuilds two maps from SimParamManager.jsonEquipDatas: one from each equipped orb's uniqueId to
 * its gear, then counts per orb id and level, split into equipped and not equipped. Before Setup
 * the maps are empty, so queries return 0 or null. Counts reflect the last Setup until it runs
 * again.
 */
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// 玉管理クラス。UI表示向けに玉の状態塊を使いやすいように管理しています。
	/// </summary>
	public class SimOrbUtil
	{
		public void Setup(SimJsonGetEquipData equipDatas)
		{
			equippedOrb_ = new Dictionary<long, SimJsonGearData>();
			orbInfos_ = new Dictionary<int, OrbInfo>();

			// 装着玉を記録
			foreach (SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
			{
				foreach (SimJsonOrbData orb in data.orb)
				{
					// Empty slots with uniqueId 0 are skipped; if two gear entries hold the same
					// uniqueId, the later gear wins.
					if (orb.uniqueId == 0) continue;
					equippedOrb_[orb.uniqueId] = data;
				}
			}
			foreach (SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb)
			{
				int identity = GetOrbLevelIdentity(orb.id, orb.level);
				OrbInfo info;
				if (!orbInfos_.TryGetValue(identity, out info))
				{
					info = new OrbInfo();
					orbInfos_[identity] = info;
				}
				info.possession++;
				// Equipped status comes from the map filled above, so the gear loop must run
				// first.
				if (CheckEquipOrb(orb.uniqueId) != null)
				{
					info.equipPossession ++;
				}
				else
				{
					info.noneEquipPossession ++;
				}
			}
		}

		//! 装備品玉の所持数を取得
		public int GetOrbPossession(int orbId, int level)
		{
			OrbInfo info;
			int identity = GetOrbLevelIdentity(orbId, level);
			if (orbInfos_.TryGetValue(identity, out info))
			{
				return info.possession;
			}
			return 0;
		}

		//! 装備品玉の装備数を取得
		public int GetEquipPossession(int orbId, int level)
		{
			OrbInfo info;
			int identity = GetOrbLevelIdentity(orbId, level);
			if (orbInfos_.TryGetValue(identity, out info))
			{
				return info.equipPossession;
			}
			return 0;
		}

		//! 装備品玉の未装備数を取得
		public int GetNoneEquipPossession(int orbId, int level)
		{
			OrbInfo info;
			int identity = GetOrbLevelIdentity(orbId, level);
			if (orbInfos_.TryGetValue(identity, out info))
			{
				return info.noneEquipPossession;
			}
			return 0;
		}

		//! 玉の未装備数を取得
		public int GetNoneEquipPossession(int orbId, int level, SimJsonGearData gearData)
		{
			// This overload is not cached and scans live data through SimItemUtil.
			return SimItemUtil.GetNoneEquipPossession(orbId, level, gearData);
		}

		//! 玉を装備中の武器を取得、NULLはなし
		public SimJsonGearData CheckEquipOrb(long orbUniqueId)
		{
			SimJsonGearData gearData;
			if (equippedOrb_.TryGetValue(orbUniqueId, out gearData))
			{
				return gearData;
			}
			return null;
		}

		//! 玉が指定の装備に装着されているか
		public bool isEquipTryOrb(SimJsonGearData gearData, long orbUniqueId)
		{
			SimJsonGearData orbInfo = CheckEquipOrb(orbUniqueId);
			// An unequipped orb yields null, so a null gearData returns true for any unequipped
			// orb.
			return orbInfo == gearData;
		}
		
		public int GetOrbLevelIdentity(int orbId, int orbLevel)
		{
			// Puts the level above the id: orb 30001234 at level 2 gives 230001234. Keys stay
			// distinct while orbId is below 100000000, and the sum must fit in an int, which holds
			// up to level 21 for ids of that size.
			return orbId + orbLevel * 100000000;
		}
		
		class OrbInfo
		{
			public int possession;
			public int equipPossession;
			public int noneEquipPossession;
		}

		/// <summary>
		/// 玉ID＋レベルを物理所持数
		/// </summary>
		Dictionary<int, OrbInfo> orbInfos_ = new Dictionary<int, OrbInfo>();
		/// <summary>
		/// 適用されている玉のuniqueId=>装備
		/// </summary>
		Dictionary<long, SimJsonGearData> equippedOrb_ = new Dictionary<long, SimJsonGearData>();
	}
}
