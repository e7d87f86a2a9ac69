/*
 * Supplies the sort keys and filters that the fast icon gallery base class uses to list gear,
 * reading every value by item index p. Setup resolves each gear entry to its base data, and that
 * base data to its monster base data, into two arrays kept in input order. This lets every
 * accessor read datas[p], baseDatas_[p] and monsterBaseDatas_[p] with the same p. The tab, search,
 * attribute and default-sort overrides all read these arrays. A selected gear passed to Setup is
 * remembered so that matching exceed-limit materials can be flagged. Success rates are supplied
 * separately through SetSuccessRate and are read by the same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Simulation {

	public class SimUIIconGalleryGear : SimUIIconGalleryFast<SimJsonGearData> {

		/// <summary>
		/// These three fields identify the selected gear. They are written only when that gear's
		/// exceedLimit is still below its base exceedLimitMax, and they are read by
		/// exceedLimitMaterial.
		/// </summary>
		private int exceedLimitMaterialId_;
		private int exceedLimitMaterialBaseId_;
		private int exceedLimitMaterialBaseType_;

		public SimUIIconGalleryGear() {}

		/// <summary>
		/// Parallel to the icon data array: entry p is the base data of item p. It starts empty, so
		/// no accessor can be used before a Setup call.
		/// </summary>
		private SimJsonGearBaseData[] baseDatas_ = new SimJsonGearBaseData[0];
		private SimJsonMonsterBaseData[] monsterBaseDatas_ = new SimJsonMonsterBaseData[0];

		public SimUIIconGalleryNum Setup(SimJsonGearData[] iconDatas,
			SimSortInfo sortInfo,
			SimJsonGearData selectedGearData = null,
			Func<SimUIIconGalleryFast<SimJsonGearData>, int, int, int> customSort = null)
		{
			// This builds one base data per icon, in the same order, because the accessors below
			// index this array with the same p as datas.
			baseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetBaseData(p)).ToArray();
			monsterBaseDatas_ = baseDatas_.Select(p => SimBaseDataUtil.GetMonsterBaseData(p.monsterId)).ToArray();
			// Example: with a base exceedLimitMax of 5 and a current exceedLimit of 3, the gear is
			// recorded. With 5 and 5, nothing is written, and the fields keep the values they
			// already had (zero on a new instance).
			if (selectedGearData != null &&
				SimBaseDataUtil.GetBaseData(selectedGearData).exceedLimitMax > selectedGearData.exceedLimit) {
					exceedLimitMaterialId_ = selectedGearData.id;
					exceedLimitMaterialBaseId_ = SimBaseDataUtil.GetBaseData(selectedGearData).monsterId;
					exceedLimitMaterialBaseType_ = SimBaseDataUtil.GetBaseData(selectedGearData).type;
			}
			// Casting null to the selector type picks the base overload that takes a selector,
			// because a bare null would not tell the overloads apart.
			return base.Setup(iconDatas, sortInfo, (Func<SimJsonGearData, bool>)null, customSort);
		}

		public SimUIIconGalleryNum Setup(SimJsonGearData[] iconDatas,
			SimSortRule sortRule,
			SimSortAttribute attributes,
			SimSortOrder sortOrder,
			Func<SimJsonGearData, bool> selector)
		{
			// Fills the same parallel arrays as the other overload but leaves the exceed-limit
			// fields untouched, then passes a null last argument to the inherited Setup.
			baseDatas_ = iconDatas.Select(p => SimBaseDataUtil.GetBaseData(p)).ToArray();
			monsterBaseDatas_ = baseDatas_.Select(p => SimBaseDataUtil.GetMonsterBaseData(p.monsterId)).ToArray();
			return Setup(iconDatas, sortRule, attributes, sortOrder,
				selector, null);
		}

		/// <summary>
		/// Indexed by p like the other arrays. successRate(p) therefore needs SetSuccessRate to
		/// have supplied an array covering every item index.
		/// </summary>
		private float[] successRate_ = new float[0];
		public void SetSuccessRate(float[] rate) {
			successRate_ = rate;
		}

		/// <summary>
		/// Tab 0 accepts every kind, and otherwise the kind must equal the tab. The one exception
		/// is tab 110, which also accepts every kind of 110 or above. For example, kind 112 appears
		/// under tab 110 and under tab 112.
		/// </summary>
		protected override bool isTabSelected_(SimSortInfo sortInfo, int p) {
			var kind = baseDatas_[p].type;
			// 神殿武器
			if (kind >= 110 && sortInfo.selectedTab == 110) return true;

			if (sortInfo.selectedTab == kind) return true;
			if (sortInfo.selectedTab == 0) return true;
			return false;
		}

		/// <summary>
		/// The attribute check runs first. After that, every search word must occur as a substring
		/// in at least one source: the name, or the symbol-stripped ability detail of the current
		/// awake stage. A category word must exactly equal the gear's category name, and one match
		/// is enough.
		/// </summary>
		protected override bool isMatchSelected_(SimSortInfo sortInfo, int p) {
			if (matchAttribute_(p, sortInfo.sortAttributes) == false) return false;
			if (sortInfo.searchWords.Length > 0) {
				var sourceWords = new List<string>();
				sourceWords.Add(baseDatas_[p].name);
				// The awake detail is added only when the awake array has an entry at index
				// awakeCount, which keeps the lookup inside the array bounds.
				if (baseDatas_[p].awake.Length > datas[p].awakeCount) {
					sourceWords.Add(NGUIText.StripSymbols(baseDatas_[p].awake[datas[p].awakeCount].abilityDetail));
				}
				if (sortInfo.searchWords.All(q => sourceWords.Any(r => r.Contains(q))) == false) return false;
			}
			if (sortInfo.searchWordsCategory.Length > 0) {
				var sourceWord = SimBaseDataUtil.GetGearCategoryData(baseDatas_[p]).name;
				if (sortInfo.searchWordsCategory.Any(q => q == sourceWord) == false) return false;
			}
			return true;
		}

		/// <summary>
		/// The keys, in order: monster property ascending, rarity descending, numerical ascending,
		/// gear kind ascending, exceed limit descending, and base id ascending as the final
		/// tie-breaker. Swapping p and q in a term reverses its direction.
		/// </summary>
		protected override int defaultSortRule_(int p, int q) {
			return monsterProperty(p) != monsterProperty(q) ? monsterProperty(p) - monsterProperty(q) :
				rarity(q) != rarity(p) ? rarity(q) - rarity(p) :
				numerical(p) != numerical(q) ? numerical(p) - numerical(q) :
				gearKind(p) != gearKind(q) ? gearKind(p) - gearKind(q) :
				exceedLimit(p) != exceedLimit(q) ? exceedLimit(q) - exceedLimit(p) :
				baseId(p) - baseId(q);
		}
		/// <summary>
		/// Three checks apply in turn. The bit at 16 + classis must be set, then the bit at 8 +
		/// purpose. After that, a set element flag must match the monster property. Example:
		/// classis 2 needs bit 18, and purpose 1 needs bit 9.
		/// </summary>
		protected override bool matchAttribute_(int p, SimSortAttribute attributes) {
			var byMonster = (1 << (16 + baseDatas_[p].classis) & (int)attributes) != 0;
			if (!byMonster) return false;

			var byMonsterClassis = ((1 << (8 + baseDatas_[p].purpose)) & (int)attributes) != 0;
			if (!byMonsterClassis) return false;

			int property = monsterProperty(p);
			// Property values 1 through 5 map to the Fire, Water, Wood, Light and Dark flags. The
			// first flag that matches accepts the item.
			if ((attributes & SimSortAttribute.Fire) != 0 && property == 1) return true;
			if ((attributes & SimSortAttribute.Water) != 0 && property == 2) return true;
			if ((attributes & SimSortAttribute.Wood) != 0 && property == 3) return true;
			if ((attributes & SimSortAttribute.Light) != 0 && property == 4) return true;
			if ((attributes & SimSortAttribute.Dark) != 0 && property == 5) return true;

			// This is reached only when no element flag matched. An attributes value of exactly
			// All still accepts the item unless its id is one of the six listed.
			if (attributes == SimSortAttribute.All &&
				datas[p].id != 1010000000 &&
				datas[p].id != 1020000000 &&
				datas[p].id != 1030000000 &&
				datas[p].id != 1110000000 &&
				datas[p].id != 1130000000 &&
				datas[p].id != 1140000000) return true;

			return false;
		}
		// ------------------------------------------------------------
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
		/// <summary>
		/// The attribute reported alongside the highest attack is discarded, and only the attack
		/// value is returned.
		/// </summary>
		public override int attributeAttack(int p) {
			int attribute;
			int attack;
			SimIconUtil.GetHighestAttributeAttack(datas[p], out attribute, out attack);
			return attack;
		}
		public override int attributeDefence(int p) {
			int attribute;
			int defence;
			SimIconUtil.GetHighestAttributeDefence(datas[p], out attribute, out defence);
			return defence;
		}
		public override int critical(int p) {
			return datas[p].critical;
		}
		public override int hp(int p) {
			return datas[p].hp;
		}
		public override int power(int p) {
			return datas[p].power;
		}
		public override int gearKind(int p) {
			return SimGearUtil.GetSortGearKind(baseDatas_[p].type);
		}
		public override int numPosession(int p) {
			return 0;
		}
		/// <summary>
		/// This computes the same item base id that baseId returns.
		/// </summary>
		public override int numerical(int p) {
			return SimItemUtil.GetItemBaseId(baseDatas_[p].id);
		}
		public override int beast(int p) {
			return SimMonsterUtil.GetClassisSortParameter(baseDatas_[p].classis);
		}
		/// <summary>
		/// For a weapon whose highest attribute attack is positive, returns that attribute. Any
		/// other case, including a non-weapon or zero attack, returns 6.
		/// </summary>
		public override int propertyAttack(int p) {
			if (SimHunterUtil.IsWeapon(datas[p].id)) {
				int attribute;
				int attack;
				SimIconUtil.GetHighestAttributeAttack(datas[p], out attribute, out attack);
				if (attack > 0) return attribute;
			}
			return 6;
		}
		/// <summary>
		/// The same rule as propertyAttack, applied to guards and their highest attribute defence.
		/// </summary>
		public override int propertyDefence(int p) {
			if (SimHunterUtil.IsGuard(datas[p].id)) {
				int attribute;
				int defence;
				SimIconUtil.GetHighestAttributeDefence(datas[p], out attribute, out defence);
				if (defence > 0) return attribute;
			}
			return 6;
		}
		public override int monsterProperty(int p) {
			return monsterBaseDatas_[p].property;
		}
		public override int gold(int p) {
			return baseDatas_[p].price;
		}
		public override int hunterMedal(int p) {
			return baseDatas_[p].medal;
		}
		public override int exceedLimit(int p) {
			return datas[p].exceedLimit;
		}
		/// <summary>
		/// Returns 1 for the selected gear itself. It also returns 1 for any gear that shares both
		/// the selected gear's monsterId and its type. Everything else returns 0.
		/// </summary>
		public override int exceedLimitMaterial(int p) {
			if (datas[p].id == exceedLimitMaterialId_) return 1;
			if (baseDatas_[p].monsterId == exceedLimitMaterialBaseId_ &&
				baseDatas_[p].type == exceedLimitMaterialBaseType_) return 1;
			return 0;
		}
		/// <summary>
		/// Counts the orb slots whose uniqueId is not 0. An array with no such slots gives 0.
		/// </summary>
		public override int orbEquip(int p) {
			var num = 0;
			foreach (var o in datas[p].orb) {
				if (o.uniqueId != 0) ++num;
			}
			return num;
		}
		public override int awake(int p) {
			return datas[p].awakeCount;
		}
		/// <summary>
		/// Returns the sell reward count only when the reward item id is 71000014. Any other reward
		/// gives 0.
		/// </summary>
		public override int pieces(int p) {
			if (baseDatas_[p].sellReward.itemId == 71000014) {
				return baseDatas_[p].sellReward.num;
			}
			return 0;
		}
		public override float successRate(int p) {
			return successRate_[p];
		}
	}
}
