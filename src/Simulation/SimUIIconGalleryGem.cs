/*
 * Supplies the gem list's sort keys for the fast icon gallery. Setup keeps the icon array and
 * builds a parallel base data array in the same order, so each accessor reads index p from either
 * one. Attribute filtering accepts every gem, and most numeric keys are fixed at 0.
 */
using System;
using System.Linq;

namespace Simulation {
	public class SimUIIconGalleryGem : SimUIIconGalleryFast<SimJsonGemData> {

		public SimUIIconGalleryGem() {
		}

		private SimJsonGemData[] iconDatas_ = new SimJsonGemData[0];
		private SimJsonGemBaseData[] baseDatas_ = new SimJsonGemBaseData[0];
		/// <summary>
		/// iconDatas_ must be stored before the inherited Setup runs, because numPosession reads
		/// owned counts from it by index.
		/// </summary>
		public void Setup(SimJsonGemData[] iconDatas,
			SimSortRule sortRule,
			SimSortAttribute attributes,
			SimSortOrder sortOrder,
			Func<SimJsonGemData, bool> selector)
		{
			iconDatas_ = iconDatas;
			baseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetBaseData(p)).ToArray();
			Setup(iconDatas, sortRule, attributes, sortOrder,
				selector, null);
		}

		/// <summary>
		/// The keys, in order: beast ascending, rarity descending, base id ascending, and owned
		/// count descending as the last key.
		/// </summary>
		protected override int defaultSortRule_(int p, int q) {
			return beast(p) != beast(q) ? beast(p) - beast(q) :
				rarity(q) != rarity(p) ? rarity(q) - rarity(p) :
				baseId(p) != baseId(q) ? baseId(p) - baseId(q) :
				numPosession(q) - numPosession(p);
		}
		/// <summary>
		/// Every gem passes, whatever flags are set.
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
			return 0;
		}
		public override long getOrder(int p) {
			return 0;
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
			return 0;
		}
		public override int numPosession(int p) {
			return iconDatas_[p].num;
		}
		public override int numerical(int p) {
			return 0;
		}
		/// <summary>
		/// The monster base data is looked up again on each call rather than cached in an array.
		/// </summary>
		public override int monsterProperty(int p) {
			return SimBaseDataUtil.GetMonsterBaseData(baseDatas_[p].monsterId).property;
		}
		public override int gold(int p) {
			return 0;
		}
		public override int hunterMedal(int p) {
			return 0;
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
	}
}
