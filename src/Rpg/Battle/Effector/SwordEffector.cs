/*
 * Builds the visual and sound effects of a sword-wielding hunter during battle. The constructor
 * fetches every effect pack by key from the shared hunter base data once, and the effect methods
 * only read those fields afterwards. Charge effects come from a three-dimensional table indexed by
 * combo count, attack grade and phase, with every index clamped into range. EffCharge and
 * EffEndCharge share seId, so only one charge sound plays at a time and EffEndCharge stops the
 * last one. The hit, guard and attribute methods pick a pack from their flags and can shift the
 * spawned nodes by a caller-given offset.
 */
using UnityEngine;
using System;

namespace Rpg.Battle.Effector {
//================================================================
// 片手剣エフェクター
//================================================================
public class SwordEffector : HunterEffector {
	/// <summary>
	/// Six combo rows by four grades by two phases. The code reads phase 0 as the bound charge
	/// effect in EffCharge and phase 1 as the attack effect in EffBeginAttack.
	/// </summary>
	static readonly string[,,] spChargeNames = new string[,,]{
		{  { "HN_SWD_CHG_WAIT_LV0"           , "HN_SWD_CHG_ATK_LV0"           }, { "HN_SWD_CHG_WAIT_LV1"           , "HN_SWD_CHG_ATK_LV1"           }, { "HN_SWD_CHG_WAIT_LV2"           , "HN_SWD_CHG_ATK_LV2"           }, { "HN_SWD_CHG_WAIT_LV3"           , "HN_SWD_CHG_ATK_LV3"           }, },
		{  { "HN_SWD_CHG_WAIT_LV0_CMB01"     , "HN_SWD_CHG_ATK_LV0_CMB01"     }, { "HN_SWD_CHG_WAIT_LV1_CMB01"     , "HN_SWD_CHG_ATK_LV1_CMB01"     }, { "HN_SWD_CHG_WAIT_LV2_CMB01"     , "HN_SWD_CHG_ATK_LV2_CMB01"     }, { "HN_SWD_CHG_WAIT_LV3_CMB01"     , "HN_SWD_CHG_ATK_LV3_CMB01"     }, },
		{  { "HN_SWD_CHG_WAIT_LV0_CMB02"     , "HN_SWD_CHG_ATK_LV0_CMB02"     }, { "HN_SWD_CHG_WAIT_LV1_CMB02"     , "HN_SWD_CHG_ATK_LV1_CMB02"     }, { "HN_SWD_CHG_WAIT_LV2_CMB02"     , "HN_SWD_CHG_ATK_LV2_CMB02"     }, { "HN_SWD_CHG_WAIT_LV3_CMB02"     , "HN_SWD_CHG_ATK_LV3_CMB02"     }, },
		{  { "HN_SWD_CHG_WAIT_LV0_CMB03"     , "HN_SWD_CHG_ATK_LV0_CMB03"     }, { "HN_SWD_CHG_WAIT_LV1_CMB03"     , "HN_SWD_CHG_ATK_LV1_CMB03"     }, { "HN_SWD_CHG_WAIT_LV2_CMB03"     , "HN_SWD_CHG_ATK_LV2_CMB03"     }, { "HN_SWD_CHG_WAIT_LV3_CMB03"     , "HN_SWD_CHG_ATK_LV3_CMB03"     }, },
		{  { "HN_SWD_CHG_WAIT_LV0_CMB04"     , "HN_SWD_CHG_ATK_LV0_CMB04"     }, { "HN_SWD_CHG_WAIT_LV1_CMB04"     , "HN_SWD_CHG_ATK_LV1_CMB04"     }, { "HN_SWD_CHG_WAIT_LV2_CMB04"     , "HN_SWD_CHG_ATK_LV2_CMB04"     }, { "HN_SWD_CHG_WAIT_LV3_CMB04"     , "HN_SWD_CHG_ATK_LV3_CMB04"     }, },
		{  { "HN_SWD_CHG_WAIT_LV0_CMB05"     , "HN_SWD_CHG_ATK_LV0_CMB05"     }, { "HN_SWD_CHG_WAIT_LV1_CMB05"     , "HN_SWD_CHG_ATK_LV1_CMB05"     }, { "HN_SWD_CHG_WAIT_LV2_CMB05"     , "HN_SWD_CHG_ATK_LV2_CMB05"     }, { "HN_SWD_CHG_WAIT_LV3_CMB05"     , "HN_SWD_CHG_ATK_LV3_CMB05"     }, },
	};

	Rpg.Battle.Data.EffectPack guard;
	Rpg.Battle.Data.EffectPack justGuard;
	Rpg.Battle.Data.EffectPack normalHit;
	Rpg.Battle.Data.EffectPack specialHit;
	Rpg.Battle.Data.EffectPack normalAbiHit;
	Rpg.Battle.Data.EffectPack specialAbiHit;
	Rpg.Battle.Data.EffectPack extraAbiHit;
	Rpg.Battle.Data.EffectPack attrFire;
	Rpg.Battle.Data.EffectPack attrFireHit;
	Rpg.Battle.Data.EffectPack attrWater;
	Rpg.Battle.Data.EffectPack attrWaterHit;
	Rpg.Battle.Data.EffectPack attrWood;
	Rpg.Battle.Data.EffectPack attrWoodHit;
	Rpg.Battle.Data.EffectPack attrLight;
	Rpg.Battle.Data.EffectPack attrLightHit;
	Rpg.Battle.Data.EffectPack attrDark;
	Rpg.Battle.Data.EffectPack attrDarkHit;

	/// <summary>
	/// Indexed by FirstComboCount capped at 5; the constructor fills only slots 2 to 5, so slots 0
	/// and 1 stay null.
	/// </summary>
	Rpg.Battle.Data.EffectPack[] spCombos;
	Rpg.Battle.Data.EffectPack[,,] spCharges;

	readonly string[] seNormalAttackList = new string[]{
		"se_sword_attack01",
		"se_sword_attack02",
		"se_sword_attack03",
		"se_sword_attack04",
		"se_sword_attack05",
		"se_sword_attack06",
		"se_sword_attack07",
	};

	/// <summary>
	/// Indexed by AttackGrade clamped to 0..3; grades 0 and 1 use the same sound.
	/// </summary>
	readonly string[] seChargeGradeList = new string[]{
		"se_sword_special01",
		"se_sword_special01",
		"se_sword_special01_02",
		"se_sword_special01_03",
	};

	/// <summary>
	/// Indexed by AttackGrade clamped to 0..2, so grade 3 and above reuse the last entry.
	/// </summary>
	readonly string[] seCutterAttackList = new string[]{
		"se_sword_special02",
		"se_sword_special03",
		"se_sword_special04",
	};

	readonly string[] seThrustAttackList = new string[]{
		"se_sword_special05",
		"se_sword_special06",
		"se_sword_special07",
	};
	/// <summary>
	/// Text is fetched once, when the effector is constructed.
	/// </summary>
	readonly string strChargeAttack = DRAROTEC.SysTextData.GetText("battle_msg_charge_attack");

	/// <summary>
	/// Id of the charge sound now playing, or -1 when none; shared by EffCharge and EffEndCharge.
	/// </summary>
	int seId = -1;

	public SwordEffector(Hunter hunter)
		: base(hunter) {
		var data = Rpg.Battle.Data.HunterBaseData.Instance;
		guard = data.GetEffectPack("HN_GUARD_NML");
		justGuard = data.GetEffectPack("HN_GUARD_JUST");
		normalHit = data.GetEffectPack("SWORD_NORMAL_HIT_EFFECT");
		specialHit = data.GetEffectPack("SWORD_SPECIAL_HIT_EFFECT");
		normalAbiHit = data.GetEffectPack("HUN_ATK_SWD_NM_ABI");
		specialAbiHit = data.GetEffectPack("HUN_ATK_SWD_SP_ABI");
		extraAbiHit = data.GetEffectPack("HN_SWD_WEP_ABI_EFF01");
		attrFire = data.GetEffectPack("HN_SWD_WEP_FIRE_EFF01");
		attrWater = data.GetEffectPack("HN_SWD_WEP_ICE_EFF01");
		attrWood = data.GetEffectPack("HN_SWD_WEP_TREE_EFF01");
		attrLight = data.GetEffectPack("HN_SWD_WEP_LGHT_EFF01");
		attrDark = data.GetEffectPack("HN_SWD_WEP_DARK_EFF01");
		attrFireHit = data.GetEffectPack("SWORD_FIRE_HIT_EFFECT");
		attrWaterHit = data.GetEffectPack("SWORD_ICE_HIT_EFFECT");
		attrWoodHit = data.GetEffectPack("SWORD_TREE_HIT_EFFECT");
		attrLightHit = data.GetEffectPack("SWORD_LIGHT_HIT_EFFECT");
		attrDarkHit = data.GetEffectPack("SWORD_DARK_HIT_EFFECT");
		// leve2からしかないので
		spCombos = new Rpg.Battle.Data.EffectPack[6];
		spCombos[2] = data.GetEffectPack("HN_SWD_CMB_SP_LV2");
		spCombos[3] = data.GetEffectPack("HN_SWD_CMB_SP_LV3");
		spCombos[4] = data.GetEffectPack("HN_SWD_CMB_SP_LV4");
		spCombos[5] = data.GetEffectPack("HN_SWD_CMB_SP_LV5");
		// The sizes come from the name table, so spCharges always mirrors spChargeNames, and the
		// clamps in EffCharge and EffBeginAttack follow any new row or grade.
		int l0 = spChargeNames.GetLength(0);
		int l1 = spChargeNames.GetLength(1);
		int l2 = spChargeNames.GetLength(2);
		spCharges = new Rpg.Battle.Data.EffectPack[l0, l1, l2];
		for (int i0=0; i0<l0; ++i0) {
			for (int i1=0; i1<l1; ++i1) {
				for (int i2=0; i2<l2; ++i2) {
					spCharges[i0, i1, i2] = data.GetEffectPack(spChargeNames[i0, i1, i2]);
				}
			}
		}
	}

	// チャージ
	public void EffCharge(BattleMaster battleMaster, Hunter hunter) {
		var status = hunter.Status;
		// Example: FirstComboCount 7 clamps to row 5, and an AttackGrade of -1 clamps to column 0.
		int comboIndex = Mathf.Clamp(status.FirstComboCount, 0, spCharges.GetLength(0) - 1);
		int gradeIndex = Mathf.Clamp(status.AttackGrade, 0, spCharges.GetLength(1) - 1);
		hunter.CreateBindEffect(battleMaster, spCharges[comboIndex, gradeIndex, 0]);
		// Stops the previous charge sound first, so repeated calls as the grade rises replace the
		// sound instead of layering it.
		if (seId >= 0) {
			DRAROTEC.SysAudioPlayer.StopSEId(seId);
		}
		// Example: grade 2 plays the third entry, and grade 9 plays the fourth.
		seId = DRAROTEC.SysAudioPlayer.PlaySE(seChargeGradeList[Mathf.Clamp(status.AttackGrade, 0, seChargeGradeList.Length-1)]);
	}
	// チャージ終了
	public void EffEndCharge(BattleMaster battleMaster, Hunter hunter) {
		// The id is cleared even when nothing was playing, so a later EffCharge starts from a
		// clean state.
		if (seId >= 0) {
			DRAROTEC.SysAudioPlayer.StopSEId(seId);
		}
		seId = -1;
	}
	// 魔法剣の扱いメッセージ
	public void EffMagicSword(BattleMaster battleMaster, Hunter hunter, string msg) {
		var view = hunter.View;
		if (!string.IsNullOrEmpty(msg)) {
			view.BalloonMsg(msg, 2);
		}
	}
	// 攻撃開始
	public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Battle.Data.BiAttackData.ActionType actionType, bool isSpAttack) {
		var status = hunter.Status;
		// Special attacks add the phase-1 charge effect for the same combo and grade cell that
		// EffCharge used, plus the combo pack capped at slot 5.
		if (isSpAttack) {
			int comboIndex = Mathf.Clamp(status.FirstComboCount, 0, spCharges.GetLength(0) - 1);
			int gradeIndex = Mathf.Clamp(status.AttackGrade, 0, spCharges.GetLength(1) - 1);
			hunter.CreateEffect(battleMaster, spCharges[comboIndex, gradeIndex, 1]);
			hunter.CreateEffect(battleMaster, spCombos[Mathf.Min(status.FirstComboCount, spCombos.Length - 1)]);
		}
		var view = hunter.View;
		string se = null;
		// Attack06 picks a thrust sound and Attack08 a cutter sound by grade; every other action
		// picks a normal sound by combo count, clamped to 0..6.
		switch (actionType) {
		case Rpg.Battle.Data.BiAttackData.ActionType.Attack06:
			se = seThrustAttackList[Mathf.Clamp(status.AttackGrade, 0, seThrustAttackList.Length-1)];
			break;
		case Rpg.Battle.Data.BiAttackData.ActionType.Attack08:
			var rule = Rpg.Battle.Data.BattleRules.Instance;
			// The charge-attack message appears only once the grade reaches the rules'
			// holdingMaxCount.
			if (status.AttackGrade >= rule.holdingMaxCount) {
				view.BalloonMsg(strChargeAttack, 2);
			}
			se = seCutterAttackList[Mathf.Clamp(status.AttackGrade, 0, seCutterAttackList.Length-1)];
			break;
		default:
			se = seNormalAttackList[Mathf.Clamp(status.FirstComboCount, 0, seNormalAttackList.Length-1)];
			break;
		}
		if (!string.IsNullOrEmpty(se)) {
			DRAROTEC.SysAudioPlayer.PlaySE(se);
		}
	}

	// 弾いたときのエフェクト
	public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard) {
		// Just guard picks both the just-guard pack and the just-guard prefab; the two prefab
		// fields are not set in this class.
		hunter.CreateEffect(battleMaster, isJustGuard? justGuard : guard);

		// The screen effect is placed at the hunter view's current world position.
		battleMaster.Effector.CreateScreenEffect(isJustGuard ? effJustGuardPrefab : effGuardPrefab,
										hunter.View.CachedTrans.position,
										new Vector3(0.0f, -30.0f, 0.0f),
										1.2f);

		DRAROTEC.SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_sword_guard");
	}
	// ヒットエフェクト
	public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility) {
		// Random.value lies in 0..1, so rxofst lies in -10..10. One value is shared by all nodes
		// of this hit, and each call draws a new one.
		float rxofst = (1.0f - UnityEngine.Random.value * 2.0f) * 10.0f;
		// Passed to CreateEffect to run on the spawned nodes; a null node array is skipped.
		Action<BattleEffectNode[]> postFuncEffect = (nodes) => {
			if (nodes != null) {
				Array.ForEach(nodes, (node) => {
					node.AddOffset(offset.x, offset.y, offset.z, rxofst);
				});
			}
		};
		// Four packs: ability hits use the ability variants, and isSpAttack picks special over
		// normal in both branches.
		if (hasAbility) {
			hunter.CreateEffect(battleMaster, isSpAttack ? specialAbiHit : normalAbiHit, postFuncEffect);
		} else {
			hunter.CreateEffect(battleMaster, isSpAttack ? specialHit : normalHit, postFuncEffect);
		}
	}
	// 属性ダメージエフェクト
	public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage, bool hasAbility) {
		// Any attribute other than the five listed leaves both packs null when they reach
		// CreateEffect.
		Rpg.Battle.Data.EffectPack attr = null, attrHit = null;
		switch (attrDamage) {
		case AttrDamageType.Fire:
			attr = attrFire;
			attrHit = attrFireHit;
			break;
		case AttrDamageType.Water:
			attr = attrWater;
			attrHit = attrWaterHit;
			break;
		case AttrDamageType.Wood:
			attr = attrWood;
			attrHit = attrWoodHit;
			break;
		case AttrDamageType.Light:
			attr = attrLight;
			attrHit = attrLightHit;
			break;
		case AttrDamageType.Dark:
			attr = attrDark;
			attrHit = attrDarkHit;
			break;
		}
		// The ability pack is added on top of the attribute packs, not in place of them.
		if (hasAbility) {
			hunter.CreateEffect(battleMaster, extraAbiHit);
		}
		hunter.CreateEffect(battleMaster, attr);
		// Only the attribute hit pack is shifted by offset, and its fourth argument is a fixed 0
		// rather than the random value used in EffHitEffect.
		hunter.CreateEffect(battleMaster, attrHit, (nodes) => {
			if (nodes != null) {
				Array.ForEach(nodes, (node) => {
					node.AddOffset(offset.x, offset.y, offset.z, 0.0f);
				});
			}
		});
	}
	// クリティカルエフェクト
	public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset) {
		// Runs the shared critical effect first, then adds the sword's own sound.
		base.EffCriticalEffect(battleMaster, hunter, offset);
		
		// SE再生
		DRAROTEC.SysAudioPlayer.PlaySE("se_sword_critical");
	}
}
}
