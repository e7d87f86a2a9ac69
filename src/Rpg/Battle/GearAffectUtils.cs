/*
 * Looks up special effects of gear in the simulation data. GetSwordAffectEx resolves a gear's
 * extended-affect set, and GetGearAffectExData returns the first entry of a given type that passes
 * an optional filter, or null. The callers use type 1 filtered by grade against int_1, type 2, and
 * type 3, whose int_1 is read as a power that is 0 when absent.
 */
using System;
using UnityEngine;

namespace Rpg.Battle
{
	// ギアの特殊効果チェック
	public static class GearAffectUtils
	{
		public static Simulation.SimJsonRodInfo GetRodInfo(Simulation.SimJsonGearBaseData baseData)
		{
			// Returns the first rodInfo whose gearId equals the gear's id, or null when none
			// matches; baseData must not be null.
			return Array.Find(Simulation.SimParamManager.jsonGameBaseData.rodInfo, (p) =>{ return p.gearId == baseData.id; });
		}

		public static Simulation.SimJsonGearAffectExData GetGearAffectExData(Simulation.SimJsonGearAffectEx affectEx, int type, Predicate<Simulation.SimJsonGearAffectExData> predicate = null)
		{
			// A null set gives null; otherwise entries are checked in order, and the first match
			// of both type and filter wins.
			if (affectEx != null) {
				foreach (var exData in affectEx.exDatas) {
					if (exData.type == type) {
						if (predicate == null || predicate(exData)) {
							return exData;
						}
					}
				}
			}
			return null;
		}

		// 剣専用スキル
		public static Simulation.SimJsonGearAffectEx GetSwordAffectEx(Simulation.SimJsonGearBaseData baseData)
		{
			return (baseData != null) ? Simulation.SimBaseDataUtil.GetGearAffectEx(baseData.gearExAffect) : null;
		}

		// 魔法渦の割合
		public static Simulation.SimJsonGearAffectExData GetMagicDamageBaseData(Simulation.SimJsonGearBaseData baseData, int grade)
		{
			// Picks the type 1 entry whose int_1 equals grade.
			return GetGearAffectExData(GetSwordAffectEx(baseData), 1, (exData) =>{ return exData.int_1 == grade; });
		}

		// ポーション効果
		public static Simulation.SimJsonGearAffectExData GetMagicPotionBaseData(Simulation.SimJsonGearBaseData baseData)
		{
			return GetGearAffectExData(GetSwordAffectEx(baseData), 2);
		}
		// 大狙撃の炎上べき乗
		public static int GetCannonCounterFire(Simulation.SimJsonGearBaseData baseData)
		{
			// Stays 0 when the gear, its affect set or a type 3 entry is missing.
			int power = 0;
			if (baseData != null) {
				var affectEx = Simulation.SimBaseDataUtil.GetGearAffectEx(baseData.gearExAffect);
				if (affectEx != null) {
					var exData = GetGearAffectExData(affectEx, 3);
					if (exData != null) {
						power = exData.int_1;
					}
				}
			}
			return power;
		}
	}
}
