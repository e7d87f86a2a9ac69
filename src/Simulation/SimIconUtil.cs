/*
 * Maps equipment, orb, attribute, item and sort-rule values to icon name parts, colors, file paths
 * and label flags for the UI. Equipment names and postfixes are passed straight to SimGearUtil.
 * Orb and attribute postfixes come from fixed switches, where unknown ids fall back to the number
 * as text, an empty string or white. The attack and defence variants check whether the gear id is
 * a weapon or a guard before running the shared highest-attribute search. All members are static
 * and keep no state.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimIconUtil
	{
		//! 装備種別ポストフィックス
		public static string GetEquipTypePostFix(int equipType)
		{
			return SimGearUtil.GetIconPostFix(equipType);
		}
		//! 装備アイコン名取得
		public static string GetEquipIconName(SimJsonGearBaseData baseData)
		{
			return SimGearUtil.GetIconName(baseData);
		}
		public static string GetEquipIconName(int equipType)
		{
			return SimGearUtil.GetIconName(equipType);
		}
		public static string GetEquipIconName(int equipType, int affectId)
		{
			return SimGearUtil.GetIconName(equipType, affectId);
		}
		public static string GetEquipName(int equipType)
		{
			return SimGearUtil.GetName(equipType);
		}

		//! 玉カテゴリポストフィックス
		public static string GetOrbCategoryPostFix(int categoryId)
		{
			// Categories 1 to 5 have fixed names; any other category returns its id as text, so
			// category 9 yields "9".
			switch (categoryId)
			{
				case 1: return "attack";
				case 2: return "defense";
				case 3: return "rengeki";
				case 4: return "gearburst";
				case 5: return "ability";
				default: return categoryId.ToString();
			}
		}
		//! 玉基礎色
		public static Color GetOrbBaseColor(int attributeId)
		{
			// Channels are given as 0 to 255 values divided by 255 to fit Unity's 0 to 1 Color
			// range; attribute 6 and unknown ids both return white.
			switch (attributeId)
			{
				case 1: return new Color(237f/ 255f, 28f/ 255f, 36f/ 255f, 1f);
				case 2: return new Color(41f/ 255f, 171f/ 255f, 226f/ 255f, 1f);
				case 3: return new Color(57f/ 255f, 181f/ 255f, 74f/ 255f, 1f);
				case 4: return new Color(255f/ 255f, 255f/ 255f, 0f/ 255f, 1f);
				case 5: return new Color(147f/ 255f, 39f/ 255f, 143f/ 255f, 1f);
				case 6: return Color.white;
				default: return Color.white;
			}
		}
		//! 属性ネーム
		public static string GetAttributePostFix(int attributeId)
		{
			// Unknown attribute ids return an empty string rather than a name.
			switch (attributeId)
			{
				case 1: return "fire";
				case 2: return "water";
				case 3: return "wood";
				case 4: return "light";
				case 5: return "dark";
				case 6: return "various";
				default: return string.Empty;
			}
		}
		//! 最も属性技撃が高い属性を返却
		public static void GetHighestAttributeAttack(SimJsonGearData gearData, out int attributeId, out int number)
		{
			// Non-weapon gear returns the invalid attribute and 0 without looking at its attribute
			// values.
			if (!SimHunterUtil.IsWeapon(gearData.id))
			{
				attributeId = GameDef.ATTRIBUTE_INVALID;
				number = 0;
			}
			else
			{
				GetHighestAttribute(gearData, out attributeId, out number);
			}
		}
		//! 最も属性技撃が高い属性を返却
		public static void GetHighestAttributeDefence(SimJsonGearData gearData, out int attributeId, out int number)
		{
			// Non-guard gear returns the invalid attribute and 0 without looking at its attribute
			// values.
			if (!SimHunterUtil.IsGuard(gearData.id))
			{
				attributeId = GameDef.ATTRIBUTE_INVALID;
				number = 0;
			}
			else
			{
				GetHighestAttribute(gearData, out attributeId, out number);
			}
		}
		//! 最も値が高い属性を返却
		public static void GetHighestAttribute(SimJsonGearData gearData, out int attributeId, out int number)
		{
			// Starting from the invalid attribute and 0 means gear whose five values are all 0 or
			// below returns ATTRIBUTE_INVALID with number 0.
			attributeId = GameDef.ATTRIBUTE_INVALID;
			number = 0;
			// Each check uses a strict greater-than in the order fire, water, wood, light, dark,
			// so a tie keeps the earlier attribute: fire 20, water 20, dark 35 gives dark 35,
			// while fire 20 and water 20 alone give fire 20.
			if (gearData.fire > number)
			{
				attributeId = GameDef.ATTRIBUTE_FIRE;
				number = gearData.fire;
			}
			if (gearData.water > number)
			{
				attributeId = GameDef.ATTRIBUTE_WATER;
				number = gearData.water;
			}
			if (gearData.wood > number)
			{
				attributeId = GameDef.ATTRIBUTE_WOOD;
				number = gearData.wood;
			}
			if (gearData.light > number)
			{
				attributeId = GameDef.ATTRIBUTE_LIGHT;
				number = gearData.light;
			}
			if (gearData.dark > number)
			{
				attributeId = GameDef.ATTRIBUTE_DARK;
				number = gearData.dark;
			}
		}

		//! アイテムIDからアイコンファイル名を取得
		public static string GetItemIconFilename(int itemId)
		{
			// Stamps use their base id padded to eight digits, so base id 1234 gives
			// stamp_00001234.png; every other kind uses the full item id unpadded.
			if(SimItemUtil.GetItemKind(itemId) == GameDef.ID_TYPE_STAMP)
			{
				return "Assets/DLC/2DTextures/Stamp_Guild/stamp_{0:d8}.png".FormatString(SimItemUtil.GetItemBaseId(itemId));
			}
			else
			{
				return "Assets/DLC/2DTextures/Item_Icon/item_{0}.png".FormatString(itemId);
			}
		}

		public static SimUIGearIcon.IconLabel GetIconLabel(SimSortRule sortRule, SimItemType itemType)
		{
			// Builds a flag set: gear always gets Level and ExceedLimit, and the sort rule may add
			// one more flag, so a Level sort on gear changes nothing because Level is already set.
			SimUIGearIcon.IconLabel ret = SimUIGearIcon.IconLabel.None;

			// 装備品は装備表記を追加
            // NOTE: RLの都合でレベルも同じタイミングで表示するようにした
			if(itemType == SimItemType.Gear)
            {
				ret |= SimUIGearIcon.IconLabel.Level | SimUIGearIcon.IconLabel.ExceedLimit;
            }

			// ソートが得意表示の場合は得意表示（装備品のみ）
			switch (sortRule)
			{
				// 攻撃の得意属性
				case SimSortRule.AttributeAttack:
					ret |= SimUIGearIcon.IconLabel.AttributeAttack;
					break;
				// 防御の得意属性
				case SimSortRule.AttributeDefence:
					ret |= SimUIGearIcon.IconLabel.AttributeDefence;
					break;
				// クリティカル率
				case SimSortRule.Critical:
					ret |= SimUIGearIcon.IconLabel.Critical;
					break;
				// HP増加
				case SimSortRule.HP:
					ret |= SimUIGearIcon.IconLabel.HP;
					break;
				// 攻撃量,防御Ptt
				case SimSortRule.Power:
					ret |= SimUIGearIcon.IconLabel.Power;
					break;

				// 金額
				case SimSortRule.Gold:
					ret |= SimUIGearIcon.IconLabel.Gold;
					break;
				// ハンターレベル
				case SimSortRule.HunterMedal:
					ret |= SimUIGearIcon.IconLabel.HunterMedal;
					break;

			    // レベル(※このゲームは装備品所持数)
				case SimSortRule.Level:
					ret |= SimUIGearIcon.IconLabel.Level;
					break;

				// Sort rules not listed here add no flag, so a non-gear item with such a rule
				// returns None.
				default:
					break;
			}
			
			return ret;
		}

		// ソートせずのタブチェック。SimSortRule.Noneなどで処理を抜けてしまう困りものにつき。
		public static SimSortRule GetNoneSortCheckTab(SimSortRule sortRule, int selectedTab)
		{
			return sortRule;
		}

		// モンスターからアビリティ名を取得する
		public static string GetMonsterSkillIconName(int passiveId)
		{
			// Linear search over the passive base table; an unknown passiveId returns an empty
			// string instead of an icon name.
			SimJsonMonsterPassiveBaseData jsonBase = Array.Find(SimParamManager.jsonGameBaseData.monsterPassiveBase,
				p => p.id == passiveId);
			if(jsonBase == null)
				return string.Empty;

			// The icon id is padded to three digits, so iconId 7 gives spr_psv_007.
			return "spr_psv_{0:d3}".FormatString(jsonBase.iconId);
		}
	}
}
