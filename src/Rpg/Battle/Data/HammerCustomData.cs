/*
 * Holds hammer power attack settings, the gauge bounds derived from them, and a check of the
 * hunter's weapon for the charged variant.
 */
using System;
using Simulation;

namespace Rpg.Battle.Data
{
	[Serializable]
	public class HammerCustomData
	{
		public PowerAttackInfo powerAtkInfo;
		public ChargePowerAttackInfo chargePowerAtkInfo;

		/// <summary>
		/// チャージ式のハンマー PAが使用できるかを判定する
		/// awakeCount == 5以上
		/// または、
		/// awakeCount == 1以上 && SimJsonGearItem.categoryId == 5 && SimJsonGearItem.rarity == 7以上
		/// </summary>
		public bool CheckUseChargePowerAttack( Hunter hunter )
		{
			if( hunter == null ) return false;

			// Weapon base data must be found even for the awake-count path, and without it the
			// result is false.
			SimJsonGearBaseData weaponData = SimBaseDataUtil.GetGearBaseData( hunter.Status.Profile.hunterData.weapon.id );
			if( weaponData == null ) return false;

			if( 5 <= hunter.Status.Profile.hunterData.weapon.awakeCount )
			{
				return true;
			}
			if( 1 <= hunter.Status.Profile.hunterData.weapon.awakeCount && weaponData.rarity >= 7 && weaponData.categoryId == 5 )
			{
				return true;
			}

			return false;
		}

		// パワーチャージゲージ(HammerAttackState): 1発発動に必要な量から溜め込み数の最大まで
		public int MinGaugeValue() { return powerAtkInfo.gaugeMax; }
		/// <summary>
		/// The gauge maximum is one shot's cost times the stock limit: gaugeMax 100 and stockMax 3
		/// give 300.
		/// </summary>
		public int MaxGaugeValue() { return powerAtkInfo.gaugeMax * powerAtkInfo.stockMax; }
		public BiAttackData.ComboInfo GetComboInfo( int gaugeValue )
		{
			// Below one shot's cost there is no combo: with gaugeMax 100, a gauge of 99 gives
			// null.
			return gaugeValue >= MinGaugeValue() ? powerAtkInfo.comboInfo : null;
		}

		[Serializable]
		public class PowerAttackInfo
		{
			public int gaugeMax;// 1発発動に必要な量
			public int stockMax;// 溜め込み数の最大値
			public int AIRate; // AIが発動を決定する判定率 毎秒行われる 　なし０～３０
			public float coolTime; // 連続発動防止用クールタイム
			public BiAttackData.ComboInfo comboInfo;
		}

		[Serializable]
		public class ChargePowerAttackInfo
		{
			public float indicatorTime; // Greateまでの秒数
			public int awakeNum; // 発動に必要な覚醒回数
			public float exp; // 発動 DEBUG用直接指定
			public int expLimitStockNum; // 最大溜め込み数
			public BiAttackData.ComboInfo comboInfo;
		}
	}
}
