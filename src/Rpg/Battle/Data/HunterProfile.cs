/*
 * Collects one player's battle setup: user identity, comment lines, the hunter's gear, the base
 * data and effect base data for each gear slot, equipped skills, combo data, effect triggers and
 * options. The three getters map a GearType to the matching weapon, helmet, armor or gauntlet
 * slot, so callers can handle all four slots through one path instead of reading the fields
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rpg.Battle.Data
{
	/// <summary>
	/// ユーザーが選択しているハンターキャラクターのデータを保持する
	/// </summary>
	public class HunterProfile
	{	// UserID
		public uint userSpid;
		public bool isResponsible;	// 責任者か？
		public ActivityType type;	// 活動タイプ
		public int userId;	// ユーザーID
		public int posId;	// 位置ID
		public string userName;	// ユーザー名
		public string comment;	// 発言
		public string commentPinch;	// 発言（ピンチ）
		public string commentGearBurst;	// 発言（武器演出）
		public string commentMonsterBurst;	// 発言（モンスター演出）
		public string commentDeath;	// 発言（死亡時）
		public Simulation.SimJsonHunterData hunterData;	// ユーザーのハンター情報
		public int weaponAttribute;	// 武器の属性値
		public Simulation.SimJsonGearBaseData weaponBaseData;	// 武器の基礎データ
		public Simulation.SimJsonGearBurstBaseData weaponGBBaseData;	// 武器の演出基礎データ
		public Simulation.SimJsonGearAffectBaseData weaponAffectBaseData;	// 武器影響基礎データ
		public Simulation.SimJsonGearBaseData helmetBaseData;	// 頭防具の基礎データ
		public Simulation.SimJsonGearBurstBaseData helmetGBBaseData;	// 頭防具の演出基礎データ
		public Simulation.SimJsonGearBaseData armorBaseData;	// 胴部防具の基礎データ
		public Simulation.SimJsonGearBurstBaseData armorGBBaseData;	// 胴部防具の演出基礎データ
		public Simulation.SimJsonGearBaseData gauntletBaseData;	// 腕防具の基礎データ
		public Simulation.SimJsonGearBurstBaseData gauntletGBBaseData;	// 腕防具の演出基礎データ
		/// <summary>
		/// Both lists start empty, so entries can be added without a null check.
		/// </summary>
		public List<Simulation.SimJsonGearBurstBaseData> monsterBurstBaseData = new List<Simulation.SimJsonGearBurstBaseData>();	// モンスター演出の基礎データ
		public List<MoncoreData> moncoreList = new List<MoncoreData>();	// 装備スキル
		public BiAttackData biAttackData;	// コンボ情報
		public EffectTrigger effectTrigger;	// エフェクトトリガー
		public HunterOption option;	// 固有情報
		/// <summary>
		/// Typed as object, so readers must cast it to the custom data type they expect.
		/// </summary>
		public object customData;	// ゲームで追加オプション情報
		public bool isNpcGearBurst;	// NPC武器演出を行うか

		/// <summary>
		/// 装備ギア取得
		/// </summary>
		public Simulation.SimJsonGearData GetGearData(GearType gearType)
		{
			// Weapon, Helmet, Armor and Gauntlet read from hunterData, which must be set first;
			// any other GearType returns null.
			switch (gearType)
			{
				case GearType.Weapon:	return this.hunterData.weapon;
				case GearType.Helmet:	return this.hunterData.helmet;
				case GearType.Armor:	return this.hunterData.armor;
				case GearType.Gauntlet:	return this.hunterData.gauntlet;
				default:	return null;
			}
		}

		/// <summary>
		/// 装備ギア基礎データ取得
		/// </summary>
		public Simulation.SimJsonGearBaseData GetGearBaseData(GearType gearType)
		{
			// Uses the same slot mapping as GetGearData, but reads fields stored on this object,
			// so it works even when hunterData is null.
			switch (gearType)
			{
				case GearType.Weapon:	return this.weaponBaseData;
				case GearType.Helmet:	return this.helmetBaseData;
				case GearType.Armor:	return this.armorBaseData;
				case GearType.Gauntlet:	return this.gauntletBaseData;
				default:	return null;
			}
		}

		/// <summary>
		/// 装備ギアGB基礎データ取得
		/// </summary>
		public Simulation.SimJsonGearBurstBaseData GetGearBurstBaseData(GearType gearType)
		{
			// Any GearType outside the four gear slots returns null.
			switch (gearType)
			{
				case GearType.Weapon:	return this.weaponGBBaseData;
				case GearType.Helmet:	return this.helmetGBBaseData;
				case GearType.Armor:	return this.armorGBBaseData;
				case GearType.Gauntlet:	return this.gauntletGBBaseData;
				default:	return null;
			}
		}
	}
}
