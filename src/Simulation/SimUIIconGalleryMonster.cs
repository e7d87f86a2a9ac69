/*
 * Supplies the monster list's sort keys for the fast icon gallery. Each item carries its own
 * monster base data, so Setup only keeps the array for the accessors to index by p. Filtering
 * tests the color and classis bits, and the default sort orders by property, rarity, list number
 * and base id.
 */
using System;

namespace Simulation {
	/// <summary>
	/// One gallery entry: the monster base data plus flags and gacha quest data. Within this file,
	/// the accessors read only baseData.
	/// </summary>
	public class SimIconGalleryMonsterItemData {
		public bool isNew;
		public bool isShow;
		public SimJsonMonsterBaseData baseData;

		public SimJsonGachaQuestData gachaQuestData;
	}

	public class SimUIIconGalleryMonster : SimUIIconGalleryFast<SimIconGalleryMonsterItemData> {

		public SimUIIconGalleryMonster() {
		}

		SimIconGalleryMonsterItemData[] iconDatas_ = new SimIconGalleryMonsterItemData[0];

		public void Setup(SimIconGalleryMonsterItemData[] iconDatas,
			SimSortRule sortRule,
			SimSortAttribute attributes,
			SimSortOrder sortOrder,
			Func<SimIconGalleryMonsterItemData, bool> selector)
		{
			// This must be stored before the inherited Setup runs, because every accessor reads
			// iconDatas_ by index.
			iconDatas_ = iconDatas;
			Setup(iconDatas_, sortRule, attributes, sortOrder,
				selector, null);
		}

		/// <summary>
		/// Property ascending, then rarity descending, then list number ascending, then base id
		/// ascending.
		/// </summary>
		protected override int defaultSortRule_(int p, int q) {
			return monsterProperty(p) != monsterProperty(q) ? monsterProperty(p) - monsterProperty(q) :
				rarity(q) != rarity(p) ? rarity(q) - rarity(p) :
				numerical(p) != numerical(q) ? numerical(p) - numerical(q) :
				baseId(p) - baseId(q);
		}
		/// <summary>
		/// Both bits must be set: the low bit at the property value and the bit at 16 + classis.
		/// Example: property 3 needs bit 3 (value 8), and classis 1 needs bit 17.
		/// </summary>
		protected override bool matchAttribute_(int p, SimSortAttribute attributes) {
			var byColor = ((1 << iconDatas_[p].baseData.property) & (int)attributes) != 0;
			var byClassis = ((1 << (16 + iconDatas_[p].baseData.classis)) & (int)attributes) != 0;
			return byColor && byClassis;
		}
		// ------------------------------------------------------------
		public override int baseId(int p) {
			// The monster id is passed where the other galleries pass an item id.
			return SimItemUtil.GetItemBaseId(iconDatas_[p].baseData.monsterId);
		}
		public override int kindForSort(int p) {
			return SimItemUtil.GetItemKind(iconDatas_[p].baseData.monsterId);
		}
		public override int rarity(int p) {
			return iconDatas_[p].baseData.rarity;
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
		public override int attributeDefence(int p) {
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
			return 0;
		}
		/// <summary>
		/// The list number serves as the numeric sort key.
		/// </summary>
		public override int numerical(int p) {
			return iconDatas_[p].baseData.listNo;
		}
		public override int beast(int p) {
			return SimMonsterUtil.GetClassisSortParameter(iconDatas_[p].baseData.classis);
		}
		public override int monsterProperty(int p) {
			return iconDatas_[p].baseData.property;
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
