/*
 * Resolves a gear, monster or breed-monster item id to its monster base data and derives the
 * monster kind and the model and animation asset names from that monster's id. The kind is the
 * part of the monster id above seven digits, cast to SimMonsterKind, and the model number is the
 * remaining seven digits. The name builders read the resolved data directly, so they need an id
 * that GetMonsterBaseData can resolve.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimMonsterUtil
	{
		public static SimMonsterKind GetMonsterKind(int itemId)
		{
			SimJsonMonsterBaseData monsterBase = GetMonsterBaseData(itemId);
            SimMonsterKind monsterKind = (SimMonsterKind)(monsterBase.monsterId / 10000000);
			return monsterKind; 
		}

		public static string GetBaseModelName(int itemId)
		{
			SimJsonMonsterBaseData monsterBase = GetMonsterBaseData(itemId);
			SimMonsterKind monsterKind = (SimMonsterKind)(monsterBase.monsterId / 10000000);
			// The kind's enum name goes into the path, so a kind named K gives
			// BaseModels_Cutin/Prefabs/mo_K00_Cutin.
			return "BaseModels_Cutin/Prefabs/mo_{0}00_Cutin".FormatString(monsterKind.ToString()); 
		}

		public static string GetAnimationName(int gearId, string animeName)
		{
			string ret = GetMonsterKind(gearId).ToString();

			ret += "00_" + animeName;
			return ret;
		}
		public static string GetAnimationFolder()
		{
			return "Assets/DLC/Monsters/BaseModels/Clips/";

		}
		public static string GetModelName(int itemId)
		{
			SimJsonMonsterBaseData monsterBase = GetMonsterBaseData(itemId);
			SimMonsterKind monsterKind = (SimMonsterKind)(monsterBase.monsterId / 10000000);
            int monsterNumber = monsterBase.monsterId % 10000000;
            // The number is padded to seven digits and comes before the kind in both folder and
            // file name: number 123 with kind K gives mo_0000123_K00/mo_0000123_K00.
            return "mo_{1:D7}_{0}00/mo_{1:D7}_{0}00".FormatString(monsterKind.ToString(), monsterNumber);
		}

		//! 受け取ったIDを、モンスター情報は変換できないので、変換して返す
		public static SimJsonMonsterBaseData GetMonsterBaseData(int itemId)
		{
			SimItemType itemType = SimItemUtil.GetItemType(itemId);
			switch (itemType)
			{
				// Gear resolves through its base monsterId, monsters resolve directly, and breed
				// monsters resolve through the breed table but not the egg table; other types log
				// an error and return null.
				case (SimItemType.Gear):
				{
					SimJsonGearBaseData jsonGearBaseData = SimBaseDataUtil.GetGearBaseData(itemId);
					if(jsonGearBaseData == null)
						return null;
					return SimBaseDataUtil.GetMonsterBaseData(jsonGearBaseData.monsterId);
				}
				case (SimItemType.Monster):
				{
					return SimBaseDataUtil.GetMonsterBaseData(itemId);
				}
                case (SimItemType.BreedMonster):
                {
					SimJsonBreedMonsterBaseData jsonBreedBaseData = SimBaseDataUtil.GetBreedMonsterBaseData(itemId);
					if(jsonBreedBaseData == null)
						return null;
					return SimBaseDataUtil.GetMonsterBaseData(jsonBreedBaseData.monsterId);
				}
			}
			SysDebug.LogError("Invalid itemId: {0}", itemId);
			return null;
		}

		//! クラス別ソートで並ぶ順番
		public static int GetClassisSortParameter(int classis)
		{
			// Class IIC sorts first, then IC, then IIIC through VIC; any other value returns 0,
			// lower than all listed classes.
			switch (classis)
			{
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_IIC:
					return 1;
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_IC:
					return 2;
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_IIIC:
					return 3;
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_IVC:
					return 4;
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_VC:
					return 5;
				case (int)SimLargeClassis.MONSTER_CLASSIS_ID_VIC:
					return 6;
			}
			return 0;
		}
	}


}
