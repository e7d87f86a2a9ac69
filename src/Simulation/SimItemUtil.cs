/*
 * Splits and builds the integer item ids used across the simulation, where an id is kind *
 * 10000000 plus a base id, and uses the kind to choose the base-data table for names, units and
 * descriptions. It also reads and changes the player's holdings in SimParamManager: item counts,
 * the resource fields on jsonHome.userParam, and the soul, orb and recipe lists in jsonEquipDatas.
 * The orb counters scan every owned orb, and the equip checks also walk every slot of every gear,
 * so each call covers the whole list. AddItemNum ends by pushing user parameters to the UI through
 * SimUserParamUtil.ApplyToUI.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimItemUtil
	{
		//! アイテムデータの分割
		public static int GetItemBaseId(int itemId)
		{
			// The low seven digits are the base id and the rest is the kind, so 30001234 splits
			// into kind 3 and base 1234; negative ids give negative parts, which match no kind.
			return itemId % 10000000;
		}
		public static int GetItemKind(int itemId)
		{
			return itemId / 10000000;
		}

		//! アイテムデータの生成
		public static int GetItemId(int kind, int itemId)
		{
			// Only the base part of itemId is kept, so GetItemId(6, 30001234) gives 60001234; kind
			// * 10000000 plus base must stay within int range, which limits kinds to 214.
			return kind * 10000000 + GetItemBaseId(itemId);
		}

		//! アイテムデータの分割
		public static SimItemType GetItemType(int itemId)
		{
			// Kinds are tested in order. Gear starts at kind 100, so every gear id is at least
			// 1000000000, and any kind not listed, including 0, maps to None.
			int kind = GetItemKind(itemId);
			if (kind == 1 || kind == 2 || kind == 7 || kind == 91 || kind == 92)
			{
				return SimItemType.Item;
			}
			if (kind == 3)
			{
				return SimItemType.Orb;
			}
			if (kind == 4 || kind == 5)
			{
				return SimItemType.Soul;
			}
			if (kind == 6)
			{
				return SimItemType.Recipe;
			}
			if (kind == 8)
			{
				return SimItemType.BreedMonster;
			}
			// NOTE: FG側は装備品の大分類番号が1〜3ではない
			if (kind >= 100 && kind <= 129)
			{
				return SimItemType.Gear;
			}
			if (kind >= 130 && kind <= 169)
			{
				return SimItemType.Monster;
			}
			if (kind >= 201 && kind <= 206)
			{
				return SimItemType.Gem;
			}
			return SimItemType.None;
		}

		//! ItemIdから名前を取得
		public static string GetItemName(int itemId)
		{
			// Each type reads its own base table; a missing entry breaks out of the switch and
			// falls through to the error text with the id appended.
			SimItemType itemType = GetItemType(itemId);
			switch(itemType)
			{
				case SimItemType.Item:
				{
					SimJsonItemBaseData jsonBase = SimBaseDataUtil.GetItemBaseData(itemId);
					if (jsonBase != null)
					{
						return jsonBase.name;
					}
					break;
				}
				case SimItemType.Gear:
				{
					SimJsonGearBaseData jsonBase = SimBaseDataUtil.GetGearBaseData(itemId);
					if (jsonBase != null)
					{
						return jsonBase.name;
					}
					break;
				}
				case SimItemType.Monster:
				{
					SimJsonMonsterBaseData jsonBase = SimBaseDataUtil.GetMonsterBaseData(itemId);
					if (jsonBase != null)
					{
						return jsonBase.name;
					}
					break;
				}
				case SimItemType.Orb:
				{
					SimJsonOrbBaseData jsonBase = SimBaseDataUtil.GetOrbBaseData(itemId);
					if (jsonBase != null)
					{
						return jsonBase.name;
					}
					break;
				}
				case SimItemType.Recipe:
				{
					// A recipe shares its base id with an orb, so recipe 60001234 reads orb
					// 30001234 and wraps that orb's name in the equip_orb_recipe text.
					int orbId = GetItemId(3, GetItemBaseId(itemId));
					SimJsonOrbBaseData jsonOrbBase = SimBaseDataUtil.GetOrbBaseData(orbId);
					if (jsonOrbBase != null)
					{
						return SysTextData.GetText("equip_orb_recipe", jsonOrbBase.name);
					}
					break;
				}
				case SimItemType.Soul:
				{
					SimJsonSoulBaseData jsonBase = SimBaseDataUtil.GetSoulBaseData(itemId);
					if (jsonBase != null)
					{
						return jsonBase.name;
					}
					break;
				}
				case SimItemType.BreedMonster:
				{
					// Egg data is tried first and the general breed table second; either entry's
					// monsterId leads to the monster name used in the common_breed_monster text.
					SimJsonBreedMonsterBaseData jsonItemBase = SimBaseDataUtil.GetBreedMonsterBaseDataEgg(itemId);
					if(jsonItemBase == null)
					{
						jsonItemBase = SimBaseDataUtil.GetBreedMonsterBaseData(itemId);
						if(jsonItemBase == null)
							break;
					}
					SimJsonMonsterBaseData jsonBase = SimBaseDataUtil.GetMonsterBaseData(jsonItemBase.monsterId);
					if(jsonBase != null)
					{
						return SysTextData.GetText("common_breed_monster", jsonBase.name);
					}
					break;
				}
				case (SimItemType.Gem):
                {
					SimJsonGemBaseData jsonBase = SimBaseDataUtil.GetGemBaseData(itemId);
					if(jsonBase != null)
					{
						// Rarity sits between the star and the name with no space, so rarity 5 and
						// name X give ★5X.
						return "★" + jsonBase.rarity + jsonBase.name;
					}
					break;
				}
			}
			return "エラー：不明なアイテム" + itemId;
		}

		//! ItemIdから名前を取得
		public static string GetGearType(int itemId)
		{
			// Returns the equipment type's display name for a gear id; a missing base entry or an
			// empty type name gives the error text instead.
			SimJsonGearBaseData jsonBase = SimBaseDataUtil.GetGearBaseData(itemId);
			if(jsonBase != null)
			{
				string typeName = SimIconUtil.GetEquipName(jsonBase.type);
				if(!typeName.IsNullOrEmpty())
					return typeName;
			}
			return "エラー：不明な武器";
		}

		//! ItemIdからアイテム数 単位付きを取得
		public static string GetItemNum(int itemId, int itemNum)
		{
			// The count comes first, then the unit from GetItemUnit with no separator.
			return itemNum + GetItemUnit(itemId);
		}

		//! ItemIdから単位を取得
		public static string GetItemUnit(int itemId)
		{
			// Plain items carry their own unit in base data. Gear, orbs, souls, recipes and gems
			// share the item_count_ko text, breed monsters use item_count_tai, and monsters or
			// unknown types get no unit.
			SimItemType itemType = GetItemType(itemId);
			if(itemType == SimItemType.Item)
			{
				SimJsonItemBaseData jsonBase = SimBaseDataUtil.GetItemBaseData(itemId);
				if(jsonBase != null)
				{
					return jsonBase.unit;
				}
				return string.Empty;
			}
			if (itemType == SimItemType.Gear || itemType == SimItemType.Orb || itemType == SimItemType.Soul || itemType == SimItemType.Recipe || itemType == SimItemType.Gem)
			{
				return SysTextData.GetText("item_count_ko");
			}
			if(itemType == SimItemType.BreedMonster)
			{
				return SysTextData.GetText("item_count_tai");
			}
			return string.Empty;
		}

		//! ItemIdからポストフィックスを取得
		public static string GetItemPostFix(int itemId)
		{
			// Only the listed resource and item ids have a postfix; any other id returns an empty
			// string.
			switch (itemId)
			{
				case GameDef.RESOURCE_ID_GOLD: return "gold";
				case GameDef.RESOURCE_ID_CP: return "gear_rainbow";
				case GameDef.RESOURCE_ID_HUNTER_MEDAL: return "hunter_medal";
				case GameDef.RESOURCE_ID_FP: return "gear_silver";
				case GameDef.RESOURCE_ID_COMPETITION_ITEM: return "competition_medal";
				case GameDef.ITEM_ID_STAMINA_RECOVER: return "stamina";
				case GameDef.ITEM_ID_LICENSE_RECOVER: return "permit";
				case GameDef.ITEM_ID_PREMIUM_TICKET: return "ticket";
				case GameDef.ITEM_ID_KEY_GOLD: return "key_gold";
				case GameDef.ITEM_ID_KEY_PLATINUM: return "key_platinum";
				case GameDef.ITEM_ID_REMOVE_ORB: return "orb_remove";
				case GameDef.ITEM_ID_KEY_ADVENT: return "key_advent";
				case GameDef.ITEM_ID_ALCHEMY_RESETTER:return "alchemy_resetter";
				default: return string.Empty;
			}
		}

		//! ItemIdから所持数を取得
		public static int GetItemNumber(int itemId)
		{
			// With no item list loaded the count is 0; otherwise the first entry with a matching
			// id wins.
			if(SimParamManager.jsonItemGet == null)
				return 0;
			foreach(SimJsonItemData item in SimParamManager.jsonItemGet.items)
			{
				if(item.id == itemId)
				{
					return item.num;
				}
			}
			return 0;
		}

		//! ItemIdから所持数を増減
		public static void AddItemNum(int itemId, int num, bool paidOnly = false)
		{
			// The item list entry changes only if the id is already in it, while the resource
			// fields below change regardless; num may be negative to spend.
			SimJsonItemData itemData = Array.Find(SimParamManager.jsonItemGet.items,
				p => p.id == itemId);
			if(itemData != null)
			{
				itemData.num += num;
			}

			switch(itemId)
			{
				// Sim側は２色使った
				case (GameDef.RESOURCE_ID_CP):
					SimParamManager.jsonHome.userParam.cp += num;
					// CP is also split into paid and free pools. With paidOnly the whole change
					// goes to the paid pool. Otherwise a gain, or a spend that the free pool
					// covers, goes to free, and a larger spend empties free and takes the rest
					// from paid: free 30, paid 100 and num -50 leave free 0 and paid 80.
					if(paidOnly)
					{
						SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (-num);
					}
					else
					{
						if(SimParamManager.jsonHome.userParam.rainbowGearFree >= -num)
						{
							SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - (-num);
						}
						else
						{
							SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (-num - SimParamManager.jsonHome.userParam.rainbowGearFree);
							SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
						}
					}
					break;
				case (GameDef.RESOURCE_ID_HUNTER_MEDAL):
					SimParamManager.jsonHome.userParam.coin += num;
					break;
				case (GameDef.RESOURCE_ID_GOLD):
					SimParamManager.jsonHome.userParam.gold += num;
					break;
				case (GameDef.RESOURCE_ID_FP):
					SimParamManager.jsonHome.userParam.fp += num;
					// The badge counter is raised only when badge data exists, but the badge
					// display is refreshed either way.
					if(SimParamManager.jsonBadgeData != null)
						SimParamManager.jsonBadgeData.fp += num;	//装備プラメダルブッジカウント加算
					SimParamManager.OnBadgeData();	//バッジ表示更新
					break;
				case (GameDef.RESOURCE_ID_COMPETITION_ITEM):
					SimParamManager.jsonHome.userParam.competition += num;
					SimParamManager.OnBadgeData();	//バッジ表示更新
					break;

				default: break;
			}

			// Runs for every id, so the UI is updated after each single change.
			SimUserParamUtil.ApplyToUI();
		}

		//! 装備品ソウルの所持数を取得
		public static int GetEquipSoulNumber(int soulId)
		{
			foreach(SimJsonSoulData soul in SimParamManager.jsonEquipDatas.soul)
			{
				if(soul.id == soulId)
				{
					return soul.num;
				}
			}
			return 0;
		}

		//! 装備品玉の所持数を取得
		public static int GetOrbPossession(int orbId, int level)
		{
			// Each owned orb entry with matching id and level counts once, whether it is on gear
			// or loose.
			int num = 0;
			foreach(SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb)
			{
				if(orb.id == orbId && orb.level == level)
				{
					num++;
				}
			}
			return num;
		}

		//! 装備品玉の装備数を取得
		public static int GetEquipPossession(int orbId, int level)
		{
			int num=0;
			foreach(SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb)
			{
				if(orb.id == orbId && orb.level == level)
				{
					// CheckEquipOrb scans all gear slots, so this loop costs orbs times slots;
					// SimOrbUtil keeps the same counts cached.
					if(CheckEquipOrb(orb.uniqueId) == null)
						continue;
					num++;
				}
			}
			return num;
		}

		//! 装備品玉の未装備数を取得
		public static int GetNoneEquipPossession(int orbId, int level)
		{
			int num=0;
			foreach(SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb)
			{
				if(orb.id == orbId && orb.level == level)
				{
					if(CheckEquipOrb(orb.uniqueId) != null)
						continue;
					num++;
				}
			}
			return num;
		}

		//! 玉の未装備数を取得
		public static int GetNoneEquipPossession(int orbId, int level, SimJsonGearData gearData)
		{
			int num=0;
			foreach(SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb)
			{
				if(orb.id == orbId && orb.level == level)
				{
					// Orbs in gearData's own slots are skipped before the global check; this only
					// changes the result when gearData is not one of the entries CheckEquipOrb
					// scans.
					if(isEquipTryOrb(gearData, orb.uniqueId))
						continue;
					if(CheckEquipOrb(orb.uniqueId) != null)
						continue;
					num++;
				}
			}
			return num;
		}

		//! 玉を装備中の武器を取得、NULLはなし
		public static SimJsonGearData CheckEquipOrb(long orbUniqueId)
		{
			foreach(SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
			{
				foreach(SimJsonOrbData orb in data.orb)
				{
					// Slots with uniqueId 0 are skipped so an empty slot never matches; the first
					// gear holding the orb is returned.
					if(orb.uniqueId == 0)
						continue;
					if(orb.uniqueId == orbUniqueId)
						return data;
				}
			}
			return null;
		}

		//! 玉が指定の装備に装着されているか
		public static bool isEquipTryOrb(SimJsonGearData gearData, long orbUniqueId)
		{
			// Unlike CheckEquipOrb this does not skip 0, so a uniqueId of 0 matches any empty slot
			// in gearData.
			foreach(SimJsonOrbData orb in gearData.orb)
			{
				if(orb.uniqueId == orbUniqueId)
					return true;
			}
			return false;
		}

		//! 玉放出レシピの所持数を取得
		public static int GetOrbRecipeNum(int recipeId)
		{
			// Matches on receiptId and returns the first matching entry's count, or 0 when there
			// is none.
			foreach(SimJsonOrbRecipeData orbRecipe in SimParamManager.jsonEquipDatas.orbRecipe)
			{
				if(orbRecipe.receiptId == recipeId)
				{
					return orbRecipe.num;
				}
			}
			return 0;
		}

		//! アイテムタイトル、説明、取得
		public static global::Rpg.Tuple<string, string> GetItemText(int id, int level = 1)
		{
			// Returns the name and the description. Items and breed monsters both read the item
			// table, orbs also need a level entry, and gear and monsters get an empty description.
			// Any miss returns Nil.
			switch (GetItemType(id))
			{
				case (SimItemType.Item):
				case (SimItemType.BreedMonster):
				{
					SimJsonItemBaseData jsonItemBase = SimBaseDataUtil.GetItemBaseData(id);
					if(jsonItemBase != null)
					{
						return new global::Rpg.Tuple<string, string>(jsonItemBase.name, jsonItemBase.info);
					}
					break;
				}
				case (SimItemType.Orb):
				{
					SimJsonOrbBaseData jsonOrbBase = SimBaseDataUtil.GetOrbBaseData(id);
					if(jsonOrbBase != null)
					{
						SimJsonOrbLevelBaseData jsonOrbLevelBase= SimBaseDataUtil.GetOrbLevelBaseData(id, level);
						if(jsonOrbLevelBase != null)
						{
							return new global::Rpg.Tuple<string, string>(jsonOrbBase.name, jsonOrbLevelBase.text);
						}
					}
					break;
				}
				case (SimItemType.Soul):
				{
					SimJsonSoulBaseData jsonSoulBase = SimBaseDataUtil.GetSoulBaseData(id);
					if(jsonSoulBase != null)
					{
						return new global::Rpg.Tuple<string, string>(jsonSoulBase.name, jsonSoulBase.text);
					}
					break;
				}
				case (SimItemType.Gem):
				{
					SimJsonGemBaseData jsonGemBase = SimBaseDataUtil.GetGemBaseData(id);
					if(jsonGemBase != null)
					{
						return new global::Rpg.Tuple<string, string>(jsonGemBase.name, jsonGemBase.text);
					}
					break;
				}
				case (SimItemType.Recipe):
				{
					// GetItemId keeps only the base part of id, so the recipe id can be passed
					// unchanged.
					int orbId = GetItemId(3, id);
					SimJsonOrbBaseData jsonOrbBase = SimBaseDataUtil.GetOrbBaseData(orbId);
					if(jsonOrbBase != null)
					{
						return new global::Rpg.Tuple<string, string>(SysTextData.GetText("equip_orb_recipe", jsonOrbBase.name), SysTextData.GetText("equip_orb_recipe_text", jsonOrbBase.name));
					}
					break;
				}
				case (SimItemType.Gear):
				{
					SimJsonGearBaseData jsonBase = SimBaseDataUtil.GetGearBaseData(id);
					if(jsonBase != null)
					{
						return new global::Rpg.Tuple<string, string>(jsonBase.name, String.Empty);
					}
					break;
				}
				case (SimItemType.Monster):
				{
					SimJsonMonsterBaseData jsonBase = SimBaseDataUtil.GetMonsterBaseData(id);
					if(jsonBase != null)
					{
						return new global::Rpg.Tuple<string, string>(jsonBase.name, String.Empty);
					}
					break;
				}
			}
			return global::Rpg.Tuple<string, string>.Nil;
		}

		//! 対象モンスターから作製可能な卵アイテムのIDを取得
		public static int GetBreedEggId(int monsterId)
		{
			// Keeps the base part of the monster id and replaces its kind with the egg kind, so
			// base 1234 becomes ID_TYPE_EGG * 10000000 + 1234.
			int id = GetItemBaseId(monsterId);
			return id + GameDef.ID_TYPE_EGG  * 10000000;
		}
	}
}
