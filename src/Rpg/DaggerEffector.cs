/*
 * Drives the dagger weapon's battle presentation. The constructor loads effect packs from the
 * shared HunterBaseData instance, including a table of special-attack packs built from
 * spAttackNames. The overrides play those packs with sounds and balloon text. For special attacks,
 * the table row is the hunter's FirstComboCount clamped to 0–5. The column depends on the caller:
 * column 0 in EffBeginAttack, column 1 in EffBeginContinuous and column 2 in EffEndAttack, and
 * each is created as a bound effect.
 */
using DRAROTEC;
using System;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg
{
	namespace Battle.Effector
	{
		public class DaggerEffector : HunterEffector
		{
			EffectPack guard;
			EffectPack justGuard;
			EffectPack normalHit;
			EffectPack specialHit;
			EffectPack normalAbiHit;
			EffectPack specialAbiHit;
			EffectPack extraAbiHit;
			EffectPack specialAttack;
			EffectPack attrFire;
			EffectPack attrFireHit;
			EffectPack attrWater;
			EffectPack attrWaterHit;
			EffectPack attrWood;
			EffectPack attrWoodHit;
			EffectPack attrLight;
			EffectPack attrLightHit;
			EffectPack attrDark;
			EffectPack attrDarkHit;
			EffectPack[] spCombos;
			EffectPack[,] spAttacks;

			public DaggerEffector(Hunter hunter) : base(hunter)
			{
				var effectPackMap = HunterBaseData.Instance;
				guard = effectPackMap.GetEffectPack("HN_GUARD_NML");
				justGuard = effectPackMap.GetEffectPack("HN_GUARD_JUST");
				normalHit = effectPackMap.GetEffectPack("DAGGER_NORMAL_HIT_EFFECT");
				specialHit = effectPackMap.GetEffectPack("DAGGER_SPECIAL_HIT_EFFECT");
				normalAbiHit = effectPackMap.GetEffectPack("HUN_ATK_DGR_NM_ABI");
				specialAbiHit = effectPackMap.GetEffectPack("HUN_ATK_DGR_SP_ABI");
				extraAbiHit = effectPackMap.GetEffectPack("HN_DGR_WEP_ABI_EFF01");
				attrFire = effectPackMap.GetEffectPack("HN_DGR_WEP_FIRE_EFF01");
				attrWater = effectPackMap.GetEffectPack("HN_DGR_WEP_ICE_EFF01");
				attrWood = effectPackMap.GetEffectPack("HN_DGR_WEP_TREE_EFF01");
				attrLight = effectPackMap.GetEffectPack("HN_DGR_WEP_LGHT_EFF01");
				attrDark = effectPackMap.GetEffectPack("HN_DGR_WEP_DARK_EFF01");
				attrFireHit = effectPackMap.GetEffectPack("DAGGER_FIRE_HIT_EFFECT");
				attrWaterHit = effectPackMap.GetEffectPack("DAGGER_ICE_HIT_EFFECT");
				attrWoodHit = effectPackMap.GetEffectPack("DAGGER_TREE_HIT_EFFECT");
				attrLightHit = effectPackMap.GetEffectPack("DAGGER_LIGHT_HIT_EFFECT");
				attrDarkHit = effectPackMap.GetEffectPack("DAGGER_DARK_HIT_EFFECT");
				// All six combo levels, 0 through 5, are loaded. EffBeginAttack caps the index at
				// 5.
				spCombos = new EffectPack[6];
				spCombos[0] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV0");
				spCombos[1] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV1");
				spCombos[2] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV2");
				spCombos[3] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV3");
				spCombos[4] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV4");
				spCombos[5] = effectPackMap.GetEffectPack("HN_DGR_CMB_SP_LV5");
				// The table takes its shape from spAttackNames, 6 rows by 3 columns, so resizing
				// the name table resizes spAttacks without other edits.
				int ccCount = spAttackNames.GetLength(0);
				int atkCount = spAttackNames.GetLength(1);
				spAttacks = new EffectPack[ccCount, atkCount];
				for (int i = 0; i < ccCount; ++i) {
					for (int j = 0; j < atkCount; ++j) {
						spAttacks[i, j] = effectPackMap.GetEffectPack(spAttackNames[i, j]);
					}
				}
			}
					
			/// <summary>
			/// Rows match combo counts 0–5. Rows 1–5 share one column-0 name and differ only in
			/// columns 1 and 2.
			/// </summary>
			static readonly string[,] spAttackNames = new string[,] {
				{ "HN_DGR_SP_ATK01",       "HN_DGR_SP_ATK01_LP",       "HN_DGR_SP_ATK01_ED" },
				{ "HN_DGR_SP_ATK01_CMB01", "HN_DGR_SP_ATK01_LP_CMB01", "HN_DGR_SP_ATK01_ED_CMB01" },
				{ "HN_DGR_SP_ATK01_CMB01", "HN_DGR_SP_ATK01_LP_CMB02", "HN_DGR_SP_ATK01_ED_CMB02" },
				{ "HN_DGR_SP_ATK01_CMB01", "HN_DGR_SP_ATK01_LP_CMB03", "HN_DGR_SP_ATK01_ED_CMB03" },
				{ "HN_DGR_SP_ATK01_CMB01", "HN_DGR_SP_ATK01_LP_CMB04", "HN_DGR_SP_ATK01_ED_CMB04" },
				{ "HN_DGR_SP_ATK01_CMB01", "HN_DGR_SP_ATK01_LP_CMB05", "HN_DGR_SP_ATK01_ED_CMB05" },
			};

			/// <summary>
			/// Indexed by FirstComboCount and capped at index 6.
			/// </summary>
			readonly string[] seNormalAttackList = { "se_dagger_attack01", "se_dagger_attack02", "se_dagger_attack03", "se_dagger_attack04", "se_dagger_attack05", "se_dagger_attack06", "se_dagger_attack07" };
			readonly string[] seSpecialAttackList = { "se_dagger_special01_a", "se_dagger_special01_b", "se_dagger_special01_c" };
			readonly string strDanceAttack = SysTextData.GetText("battle_msg_dance_attack");

			public void EffBeginContinuous(BattleMaster battleMaster, Hunter hunter)
			{
				// The row is clamped at both ends. For example, a count of 8 uses row 5, and a
				// negative count uses row 0.
				var ccCount = Mathf.Clamp(hunter.Status.FirstComboCount, 0, spAttacks.GetLength(0) - 1);
				hunter.CreateBindEffect(battleMaster, spAttacks[ccCount, 1]);
			}

			public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
			{
				var status = hunter.Status;
				// A special attack binds the row's column-0 pack and adds the combo pack. The
				// spCombos index is capped only above, at 5.
				if (isSpAttack) {
					var ccCount = Mathf.Clamp(hunter.Status.FirstComboCount, 0, spAttacks.GetLength(0) - 1);
					hunter.CreateBindEffect(battleMaster, spAttacks[ccCount, 0]);
					hunter.CreateEffect(battleMaster, spCombos[Mathf.Min(status.FirstComboCount, spCombos.Length - 1)]);
				}

				string seName = null;
				// Attack06 and Attack07 have fixed sounds. Any other action picks a sound by combo
				// count; for example, count 3 plays se_dagger_attack04 and count 10 plays
				// se_dagger_attack07.
				switch (actionType) {
					case BiAttackData.ActionType.Attack06:
						seName = "se_dagger_special02";
						break;
					case BiAttackData.ActionType.Attack07:
						seName = "se_dagger_special03";
						break;
					default:
						seName = seNormalAttackList[Mathf.Min(hunter.Status.FirstComboCount, seNormalAttackList.Length-1)];
						break;
				}

				if (!string.IsNullOrEmpty(seName)) {
					SysAudioPlayer.PlaySE(seName);
				}
			}
					
			public override void EffEndAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
			{
				// A special attack ends with the same row's column-2 pack. A normal attack shows
				// nothing here.
				if (isSpAttack) {
					var ccCount = Mathf.Clamp(hunter.Status.FirstComboCount, 0, spAttacks.GetLength(0) - 1);
					hunter.CreateBindEffect(battleMaster, spAttacks[ccCount, 2]);
				}
			}

			public override void EffHitAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
			{
				if (isSpAttack) {
					// The int overload of Random.Range excludes its upper bound, so the index is
					// 0, 1 or 2.
					var seEffectID = UnityEngine.Random.Range(0, seSpecialAttackList.Length);
					SysAudioPlayer.PlaySE(seSpecialAttackList[seEffectID]);
				}
			}

			public override void EffLastAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
			{
				var view = hunter.View;
				// Only Attack08 shows a balloon; every other action shows nothing.
				switch (actionType) {
					case BiAttackData.ActionType.Attack08:
						view.BalloonMsg(strDanceAttack, 2);
						break;
				}
			}

			/// <summary>
			/// A just guard selects the just-guard pack, screen prefab and perfect-guard sound.
			/// Otherwise the normal set is used, placed at the hunter's position with a fixed (0,
			/// -30, 0) vector.
			/// </summary>
			public override void EffReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
			{
				hunter.CreateEffect(battleMaster, isJustGuard ? justGuard : guard);
				battleMaster.Effector.CreateScreenEffect(
						isJustGuard ? effJustGuardPrefab : effGuardPrefab,
						hunter.View.CachedTrans.position,
						new Vector3(0.0f, -30.0f, 0.0f));
				SysAudioPlayer.PlaySE(isJustGuard ? "se_perfectguard" : "se_sword_guard");
			}

			public override void EffHitEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, bool isSpAttack, bool hasAbility)
			{
				// The spread lies in [-45, 45]. For example, Random.value 0.75 gives (1 - 1.5) ×
				// 45 = -22.5. Nodes receive it through AddRandomOffset.
				var rxofst = (1.0f - (UnityEngine.Random.value * 2.0f)) * 45.0f;
				var proc = new System.Action<BattleEffectNode[]>(nodes => {
						if (nodes != null) Array.ForEach(nodes, node => node.AddRandomOffset(offset.x, offset.y, offset.z, rxofst));
				});
				if (hasAbility) {
					hunter.CreateEffect(battleMaster, isSpAttack ? specialAbiHit : normalAbiHit, proc);
				} else {
					hunter.CreateEffect(battleMaster, isSpAttack ? specialHit : normalHit, proc);
				}
			}

			public override void EffAttrDamageEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset, AttrDamageType attrDamage, bool hasAbility)
			{
				EffectPack effPack = null;
				EffectPack effHitPack = null;

				// For any attribute not listed, both packs stay null and are still passed to
				// CreateEffect below.
				switch (attrDamage)
				{
				case AttrDamageType.Fire:
					effPack = attrFire;
					effHitPack = attrFireHit;
					break;
				case AttrDamageType.Water:
					effPack = attrWater;
					effHitPack = attrWaterHit;
					break;
				case AttrDamageType.Wood:
					effPack = attrWood;
					effHitPack = attrWoodHit;
					break;
				case AttrDamageType.Light:
					effPack = attrLight;
					effHitPack = attrLightHit;
					break;
				case AttrDamageType.Dark:
					effPack = attrDark;
					effHitPack = attrDarkHit;
					break;
				}

				// The ability effect is added on top of the attribute effects, not in place of
				// them.
				if (hasAbility) {
					hunter.CreateEffect(battleMaster, extraAbiHit);
				}

				hunter.CreateEffect(battleMaster, effPack);
				// Only the hit pack receives the caller's offset, with a zero fourth argument and
				// no random spread.
				hunter.CreateEffect(battleMaster, effHitPack, nodes => {
						if (nodes != null) Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, 0.0f));
				});
			}

			/// <summary>
			/// The base critical effect plays first, followed by the dagger's own critical sound.
			/// </summary>
			public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
			{
				base.EffCriticalEffect(battleMaster, hunter, offset);
				SysAudioPlayer.PlaySE("se_dagger_critical");
			}
		}
	}
}
