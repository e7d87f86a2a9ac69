/*
 * Breeding gallery over SimIconGalleryBreedData. Setup keeps its own reference to the array so the
 * per-index accessors can read base and breed data, then passes the array to the generic gallery.
 * The generic gallery filters entries through matchAttribute_ and orders them with these
 * accessors. Accessors for values that breeding entries lack return 0, so those rules tie on their
 * key and are settled by their tie-breakers.
 */
using System;

using DRAROTEC;

using Simulation;

namespace Simulation
{
	public class SimIconGalleryBreedData
	{
		public bool isNew;
		public bool isShow;
		public SimJsonMonsterBaseData baseData;
		public SimJsonBreedMonsterData breedData;
	}

	public class SimUIIconGalleryBreed : SimUIIconGalleryFast<SimIconGalleryBreedData>
	{
		/// <summary>
		/// Same array as the one passed to the base Setup. The base keeps its own private
		/// reference, so index p means the same entry in both.
		/// </summary>
		private SimIconGalleryBreedData[] iconDatas_ = new SimIconGalleryBreedData[0];

		public void Setup(SimIconGalleryBreedData[] iconDatas, Simulation.SimSortRule sortRule, Simulation.SimSortAttribute attributes, Simulation.SimSortOrder sortOrder, Func<SimIconGalleryBreedData, bool> selector)
		{
			iconDatas_ = iconDatas;
			// No custom sort is passed, and the returned counts are discarded.
			Setup(iconDatas_, sortRule, attributes, sortOrder, selector, null);
		}

		/// <summary>
		/// Property ascending, then rarity descending, then base id ascending. The base class
		/// negates this result in defaultSortRuleWrapper_ and then applies the sort order sign.
		/// </summary>
		protected override int defaultSortRule_(int p, int q)
		{
			// モンスター属性
			if (monsterProperty(p) != monsterProperty(q))
			{
				return monsterProperty(p) - monsterProperty(q);
			}

			// レアリティ（逆順）
			if (rarity(q) != rarity(p))
			{
				return rarity(q) - rarity(p);
			}

			// モンスターID
			return baseId(p) - baseId(q);
		}

		protected override bool matchAttribute_(int p, Simulation.SimSortAttribute attributes)
		{
			// Element bits sit at 1 << property and beast bits at 1 << (16 + classis). Property 2
			// with classis 1 needs both bit 4 and bit 0x20000 set in attributes.
			bool elementMatch = ((1 << iconDatas_[p].baseData.property) & (int)attributes) != 0;
			bool beastMatch = ((1 << (16 + iconDatas_[p].baseData.classis)) & (int)attributes) != 0;

			return elementMatch && beastMatch;
		}

		public override int baseId(int p)
		{
			return SimItemUtil.GetItemBaseId(iconDatas_[p].baseData.monsterId);
		}
		public override int kindForSort(int p)
		{
			return SimItemUtil.GetItemKind(iconDatas_[p].baseData.monsterId);
		}
		public override int rarity(int p)
		{
			return iconDatas_[p].baseData.rarity;
		}
		public override int level(int p)
		{
			return iconDatas_[p].breedData.level;
		}
		public override long getOrder(int p)
		{
			return 0;
		}
		public override int eventOrder(int p)
		{
			return 0;
		}
		public override int attributeAttack(int p)
		{
			return 0;
		}
		public override int attributeDefence(int p)
		{
			return 0;
		}
		public override int critical(int p)
		{
			return 0;
		}
		public override int hp(int p)
		{
			return iconDatas_[p].breedData.hp;
		}
		public override int power(int p)
		{
			return iconDatas_[p].breedData.attack;
		}
		public override int gearKind(int p)
		{
			return 0;
		}
		public override int numPosession(int p)
		{
			return 0;
		}
		public override int numerical(int p)
		{
			return iconDatas_[p].baseData.listNo;
		}
		public override int beast(int p)
		{
			return SimMonsterUtil.GetClassisSortParameter(iconDatas_[p].baseData.classis);
		}
		public override int monsterProperty(int p)
		{
			return iconDatas_[p].baseData.property;
		}
		public override int gold(int p)
		{
			return 0;
		}
		public override int hunterMedal(int p)
		{
			return 0;
		}
		public override int exceedLimit(int p)
		{
			return 0;
		}
		public override int orbEquip(int p)
		{
			return 0;
		}
		public override int awake(int p)
		{
			return 0;
		}
	}
}
