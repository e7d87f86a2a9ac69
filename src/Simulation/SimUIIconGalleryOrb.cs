/*
 * Supplies the orb list's sort keys and filters for the fast icon gallery. Both Setup overloads
 * build three arrays in input order: the orbs, their base data, and their level base data. They do
 * this before calling the inherited Setup, so every accessor can read index p. Level base data
 * supplies price and medal values and the alchemy recipe. generate uses that recipe to pick a
 * cursor state.
 */
using System;
using System.Linq;

namespace Simulation {

	public class SimUIIconGalleryOrb : SimUIIconGalleryFast<SimJsonOrbData> {

		public SimUIIconGalleryOrb() {
		}

		SimJsonOrbData[] jsonDatas_ = new SimJsonOrbData[0];
		SimJsonOrbBaseData[] baseDatas_ = new SimJsonOrbBaseData[0];
		SimJsonOrbLevelBaseData[] levelBaseDatas_ = new SimJsonOrbLevelBaseData[0];

		public SimUIIconGalleryNum Setup(SimJsonOrbData[] iconDatas,
			SimSortRule sortRule,
			SimSortAttribute attributes,
			SimSortOrder sortOrder,
			Func<SimJsonOrbData, bool> selector = null)
		{
			jsonDatas_ = iconDatas;
			// The base data and level base data arrays stay aligned with jsonDatas_, so one index
			// addresses all three.
			baseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetBaseData(p)).ToArray();
			levelBaseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetLevelBaseData(p)).ToArray();
			return Setup(iconDatas, sortRule, attributes, sortOrder,
				selector, null);
		}

		public SimUIIconGalleryNum Setup(SimJsonOrbData[] iconDatas,
			SimSortInfo sortInfo,
			Func<SimJsonOrbData, bool> selector = null)
		{
			jsonDatas_ = iconDatas;
			baseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetBaseData(p)).ToArray();
			levelBaseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetLevelBaseData(p)).ToArray();
			return Setup(iconDatas, sortInfo,
				selector, null);
		}

		/// <summary>
		/// Kind 100 shows under every tab. Otherwise the rule matches the gear gallery: tab 0 shows
		/// all kinds, tab 110 also takes kinds of 110 or above, and any other tab needs an exact
		/// kind match.
		/// </summary>
		protected override bool isTabSelected_(SimSortInfo sortInfo, int p) {
			var kind = baseDatas_[p].parts;
			// 神殿武器
			if (kind >= 110 && sortInfo.selectedTab == 110) return true;

			if (kind == 100) return true;

			if (sortInfo.selectedTab == kind) return true;
			if (sortInfo.selectedTab == 0) return true;
			return false;
		}

		/// <summary>
		/// Every search word must occur in the name or in the symbol-stripped text of the level
		/// base data at the orb's current level. With no search words, everything passes.
		/// </summary>
		protected override bool isMatchSelected_(SimSortInfo sortInfo, int p) {
			if (sortInfo.searchWords.Length > 0) {
				var sourceWords = new System.Collections.Generic.List<string>();
				sourceWords.Add(baseDatas_[p].name);
				sourceWords.Add(NGUIText.StripSymbols(SimBaseDataUtil.GetLevelBaseData(baseDatas_[p], jsonDatas_[p].level).text));
				if (sortInfo.searchWords.All(q => sourceWords.Any(r => r.Contains(q))) == false) return false;
			}
			return true;
		}

		/// <summary>
		/// Kind ascending, then rarity descending, then level descending, then base id ascending.
		/// </summary>
		protected override int defaultSortRule_(int p, int q) {
			return gearKind(p) != gearKind(q) ? gearKind(p) - gearKind(q) :
				rarity(q) != rarity(p) ? rarity(q) - rarity(p) :
				level(q) != level(p) ? level(q) - level(p) :
				baseId(p) - baseId(q);
		}
		/// <summary>
		/// Every orb passes the attribute filter.
		/// </summary>
		protected override bool matchAttribute_(int p, SimSortAttribute attributes) {
			return true;
		}
		public override int baseId(int p) {
			return SimItemUtil.GetItemBaseId(baseDatas_[p].id);
		}
		public override int kindForSort(int p) {
			return SimItemUtil.GetItemKind(baseDatas_[p].id);
		}
		public override int rarity(int p) {
			return baseDatas_[p].rarity;
		}
		public override int level(int p) {
			return datas[p].level;
		}
		public override long getOrder(int p) {
			return datas[p].uniqueId;
		}
		public override int eventOrder(int p) {
			return 0;
		}
		public override int attributeAttack(int p) {
			return 0;
		}
		public override int critical(int p) {
			return 0;
		}
		public override int hp(int p) {
			return 0;
		}
		public override int power(int p) {
			return 0;
		}
		public override int gearKind(int p) {
			return SimGearUtil.GetSortOrbKind(baseDatas_[p].parts);
		}
		public override int numPosession(int p) {
			return 0;
		}
		public override int numerical(int p) {
			return 0;
		}
		public override int beast(int p) {
			return 0;
		}
		public override int monsterProperty(int p) {
			return baseDatas_[p].property;
		}
		/// <summary>
		/// Price and medal come from the level base data, so they vary with the orb's level.
		/// </summary>
		public override int gold(int p) {
			return levelBaseDatas_[p].price;
		}
		public override int hunterMedal(int p) {
			return levelBaseDatas_[p].medal;
		}
		public override int exceedLimit(int p) {
			return 0;
		}
		public override int orbEquip(int p) {
			return 0;
		}
		public override int awake(int p) {
			return 0;
		}

		/// <summary>
		/// The checks run in order: a non-positive uniqueId gives 0, and otherwise the first recipe
		/// entry needing more than the owned count gives 1. Example: a recipe needing 5 of an item
		/// when only 3 are owned gives 1. An empty recipe gives 2.
		/// </summary>
		public override int generate(int p) {
			var data = jsonDatas_[p];
			var bdata = levelBaseDatas_[p];
			if (data.uniqueId <= 0) return 0; // 通常カーソル
			foreach (var recipe in bdata.recipe) {
				if (recipe.num > SimItemUtil.GetEquipSoulNumber(recipe.itemId)) return 1; // 錬金不可能カーソル
			}
			return 2; // 錬金可能のカーソル(錬金不可能よりも優先)
		}
	}
}
