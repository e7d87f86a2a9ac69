/*
 * Writes attribute values into ten labels, five elements for attack and five for defence, all
 * through set_, which picks the row from its bool. Hunter data fills both rows from one of four
 * value sets: base, Plus, PlusOrb or PlusMoncore. Gear data fills only the row that
 * SimHunterUtil.IsWeapon chooses, so the other row keeps whatever it last showed. The caller picks
 * the value set by choosing which method to call.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 属性値の表示（攻撃・防御それぞれ火・水・木・光・闇）。基本値、強化分、オーブ分、モンコア分を出し分ける
	/// A gear shows on the attack row when it is a weapon, on the defence row otherwise.
	/// </summary>
	public class SimUIDetailAttributeLabel : MonoBehaviour
	{
		[SerializeField]
		private UILabel _attackFire;
		[SerializeField]
		private UILabel _attackWater;
		[SerializeField]
		private UILabel _attackWood;
		[SerializeField]
		private UILabel _attackLight;
		[SerializeField]
		private UILabel _attackDark;
		[SerializeField]
		private UILabel _defenceFire;
		[SerializeField]
		private UILabel _defenceWater;
		[SerializeField]
		private UILabel _defenceWood;
		[SerializeField]
		private UILabel _defenceLight;
		[SerializeField]
		private UILabel _defenceDark;

		public void Setup(SimJsonHunterData h)
		{
			// The attack row always comes from the attack fields and the defence row from the
			// defence fields, in the fixed element order fire, water, wood, light, dark.
			set_(true, h.attackFire, h.attackWater, h.attackWood, h.attackLight, h.attackDark);
			set_(false, h.defenceFire, h.defenceWater, h.defenceWood, h.defenceLight, h.defenceDark);
		}

		public void SetupPlus(SimJsonHunterData h)
		{
			set_(true, h.attackFirePlus, h.attackWaterPlus, h.attackWoodPlus, h.attackLightPlus, h.attackDarkPlus);
			set_(false, h.defenceFirePlus, h.defenceWaterPlus, h.defenceWoodPlus, h.defenceLightPlus, h.defenceDarkPlus);
		}

		public void SetupPlusOrb(SimJsonHunterData h)
		{
			set_(true, h.attackFirePlusOrb, h.attackWaterPlusOrb, h.attackWoodPlusOrb, h.attackLightPlusOrb, h.attackDarkPlusOrb);
			set_(false, h.defenceFirePlusOrb, h.defenceWaterPlusOrb, h.defenceWoodPlusOrb, h.defenceLightPlusOrb, h.defenceDarkPlusOrb);
		}

		public void SetupPlusMoncore(SimJsonHunterData h)
		{
			set_(true, h.attackFirePlusMoncore, h.attackWaterPlusMoncore, h.attackWoodPlusMoncore, h.attackLightPlusMoncore, h.attackDarkPlusMoncore);
			set_(false, h.defenceFirePlusMoncore, h.defenceWaterPlusMoncore, h.defenceWoodPlusMoncore, h.defenceLightPlusMoncore, h.defenceDarkPlusMoncore);
		}

		/// <summary>
		/// For a gear, IsWeapon on its id picks the row. For example, a weapon id writes the five
		/// attack labels and leaves the defence labels untouched. There is no Moncore variant for
		/// gears.
		/// </summary>
		public void Setup(SimJsonGearData g)
		{
			set_(SimHunterUtil.IsWeapon(g.id), g.fire, g.water, g.wood, g.light, g.dark);
		}

		public void SetupPlus(SimJsonGearData g)
		{
			set_(SimHunterUtil.IsWeapon(g.id), g.firePlus, g.waterPlus, g.woodPlus, g.lightPlus, g.darkPlus);
		}

		public void SetupPlusOrb(SimJsonGearData g)
		{
			set_(SimHunterUtil.IsWeapon(g.id), g.firePlusOrb, g.waterPlusOrb, g.woodPlusOrb, g.lightPlusOrb, g.darkPlusOrb);
		}

		/// <summary>
		/// The arguments must arrive in the order fire, water, wood, light, dark to land on the
		/// matching labels. Values use plain ToString, so a negative value shows its minus sign.
		/// </summary>
		void set_(bool attack, int fire, int water, int wood, int light, int dark)
		{
			if (attack)
			{
				_attackFire.text = fire.ToString();
				_attackWater.text = water.ToString();
				_attackWood.text = wood.ToString();
				_attackLight.text = light.ToString();
				_attackDark.text = dark.ToString();
			}
			else
			{
				_defenceFire.text = fire.ToString();
				_defenceWater.text = water.ToString();
				_defenceWood.text = wood.ToString();
				_defenceLight.text = light.ToString();
				_defenceDark.text = dark.ToString();
			}
		}
	}
}
