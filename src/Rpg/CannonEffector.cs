/*
 * Drives the cannon weapon's battle presentation. The constructor loads every effect pack by key
 * from the shared HunterBaseData instance, and the overrides choose among those packs by combo
 * count, attack grade, guard type or damage attribute, then play them with sounds. EffSequence
 * queues a hit effect in hitAffectCache, and the next ShowDamagePlate plays it once and clears it,
 * so the sequence call must come before the damage plate. CreateEffect returns a generated id, and
 * its nodes and sound are recorded in effectUnitList when the effect callback runs. EndEffect uses
 * that id to fade the nodes, stop the sound and drop the record.
 */
using DRAROTEC;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg
{
	namespace Battle.Effector
	{
		public class CannonEffector : HunterEffector
		{
			public CannonEffector(Hunter hunter) : base(hunter)
			{
				var effectPackMap = HunterBaseData.Instance;
				guard = effectPackMap.GetEffectPack("HN_GUARD_NML");
				justGuard = effectPackMap.GetEffectPack("HN_GUARD_JUST");
				normalHit = effectPackMap.GetEffectPack("CANNON_NORMAL_HIT_EFFECT");
				specialHit = effectPackMap.GetEffectPack("CANNON_SPECIAL_HIT_EFFECT");
				normalAbiHit = effectPackMap.GetEffectPack("HUN_ATK_CNN_NM_ABI");
				specialAbiHit = effectPackMap.GetEffectPack("HUN_ATK_CNN_SP_ABI");
				extraAbiHit = effectPackMap.GetEffectPack("HN_CNN_WEP_ABI_EFF01");
				attrFire = effectPackMap.GetEffectPack("HN_CNN_WEP_FIRE_EFF01");
				attrWater = effectPackMap.GetEffectPack("HN_CNN_WEP_ICE_EFF01");
				attrWood = effectPackMap.GetEffectPack("HN_CNN_WEP_TREE_EFF01");
				attrLight = effectPackMap.GetEffectPack("HN_CNN_WEP_LGHT_EFF01");
				attrDark = effectPackMap.GetEffectPack("HN_CNN_WEP_DARK_EFF01");
				attrFireHit = effectPackMap.GetEffectPack("CANNON_FIRE_HIT_EFFECT");
				attrWaterHit = effectPackMap.GetEffectPack("CANNON_ICE_HIT_EFFECT");
				attrWoodHit = effectPackMap.GetEffectPack("CANNON_TREE_HIT_EFFECT");
				attrLightHit = effectPackMap.GetEffectPack("CANNON_LIGHT_HIT_EFFECT");
				attrDarkHit = effectPackMap.GetEffectPack("CANNON_DARK_HIT_EFFECT");

				// Only slots 2 through 5 are assigned here. Slots 0 and 1 keep their null default.
				spCombo[2] = effectPackMap.GetEffectPack("HN_CNN_CMB_SP_LV2");
				spCombo[3] = effectPackMap.GetEffectPack("HN_CNN_CMB_SP_LV3");
				spCombo[4] = effectPackMap.GetEffectPack("HN_CNN_CMB_SP_LV4");
				spCombo[5] = effectPackMap.GetEffectPack("HN_CNN_CMB_SP_LV5");

				// Both weapon tables are filled only when the profile has weapon data; otherwise
				// every entry stays null.
				var weapon = hunter.Status.Profile.weaponAffectBaseData;
				if (weapon != null) {
					var len = atkAffectCombo.GetLength(1);
					for (var i = 0; i < len; ++i) {
						// Row 0 holds the GOOD keys and row 1 the PERFECT keys, one column per
						// index 0–5. For example, weapon.effect "W" with i = 3 gives
						// "W_ATK_SPNUM03_GOOD", because D2 pads the number to two digits.
						atkAffectCombo[0,i] = effectPackMap.GetEffectPack(string.Format("{0}_ATK_SPNUM{1:D2}_GOOD", weapon.effect, i));
						atkAffectCombo[1,i] = effectPackMap.GetEffectPack(string.Format("{0}_ATK_SPNUM{1:D2}_PERFECT", weapon.effect, i));
						hitAffectCombo[0,i] = effectPackMap.GetEffectPack(string.Format("{0}_HIT_SPNUM{1:D2}_GOOD", weapon.effect, i));
						hitAffectCombo[1,i] = effectPackMap.GetEffectPack(string.Format("{0}_HIT_SPNUM{1:D2}_PERFECT", weapon.effect, i));
					}
				}
			}

			/// <summary>
			/// Plays the combo effect first. Levels 0–2 then use the GOOD row and levels 3–4 use
			/// the PERFECT row, each with its own balloon text and sound. Levels 1–4 also queue a
			/// hit effect for ShowDamagePlate. Level 0, or any level outside 0–4, leaves nothing
			/// queued, and an out-of-range level shows only the combo effect.
			/// </summary>
			public void EffSequence(BattleMaster battleMaster, Hunter hunter, int level)
			{
				var status = hunter.Status;

				// 同時にコンボ表現
				hunter.CreateEffect(battleMaster, spCombo[Mathf.Min(status.FirstComboCount, spCombo.Length - 1)]);

				// 追撃のレベルに応じたエフェクトを表示
				var atkLv = Mathf.Min(status.AttackGrade + 1, atkAffectCombo.GetLength(1) - 1);
				// Both levels are AttackGrade + 1, capped at the last column, 5. For example,
				// AttackGrade 2 gives 3, and AttackGrade 7 gives 5.
				var hitLv = Mathf.Min(status.AttackGrade + 1, hitAffectCombo.GetLength(1) - 1);
				// Clearing first stops a hit effect queued by an earlier sequence, and never
				// shown, from carrying into this one.
				hitAffectCache = null;
				switch (level) {
					case 0: // 待機なし
						hunter.CreateEffect(battleMaster, atkAffectCombo[0,atkLv]);
						hunter.View.BalloonMsg(strCannonSuccess, 2);
						SysAudioPlayer.PlaySE("se_cannon_special");
						break;
					case 1: // 待機あり
						hitAffectCache = hitAffectCombo[0,hitLv];
						hunter.CreateEffect(battleMaster, atkAffectCombo[0,atkLv]);
						hunter.View.BalloonMsg(strCannonNormal, 2);
						SysAudioPlayer.PlaySE("se_cannon_special");
						break;
					case 2: // 追撃のみ
						hitAffectCache = hitAffectCombo[0,hitLv];
						hunter.CreateEffect(battleMaster, atkAffectCombo[0,atkLv]);
						hunter.View.BalloonMsg(strCannonSuccess, 2);
						SysAudioPlayer.PlaySE("se_cannon_special");
						break;
					case 3: // パフェ
						hitAffectCache = hitAffectCombo[1,hitLv];
						hunter.CreateEffect(battleMaster, atkAffectCombo[1,atkLv]);
						hunter.View.BalloonMsg(strCannonCritical, 2);
						SysAudioPlayer.PlaySE("se_cannon_special_success");
						break;
					case 4: // パフェ & フィニッシュ
						hitAffectCache = hitAffectCombo[1,hitLv];
						hunter.CreateEffect(battleMaster, atkAffectCombo[1,atkLv]);
						hunter.View.BalloonMsg(strCannonFinish, 2);
						SysAudioPlayer.PlaySE("se_cannon_special_success");
						break;
				}
			}

			/// <summary>
			/// Every action type takes the default branch, so the sound depends only on
			/// FirstComboCount, capped at the last entry. For example, count 0 plays
			/// se_cannon_attack01 and count 9 plays se_cannon_attack05.
			/// </summary>
			public override void EffBeginAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ActionType actionType, bool isSpAttack)
			{
				var status = hunter.Status;
				string seName = null;
				switch (actionType) {
					default:
						seName = seNormalAttackList[Mathf.Min(status.FirstComboCount, seNormalAttackList.Length - 1)];
						break;
				}

				if (!string.IsNullOrEmpty(seName)) {
					SysAudioPlayer.PlaySE(seName);
				}
			}

			/// <summary>
			/// A just guard selects the just-guard pack, the base class's just-guard screen prefab
			/// and the perfect-guard sound. Otherwise the normal guard set is used, placed at the
			/// hunter's position with a fixed (0, -30, 0) vector.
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
				// Random.value lies in [0, 1], so this spread lies in [-10, 10]. For example, 0.25
				// gives (1 - 0.5) × 10 = 5. It is drawn once per call and shared by every node.
				var rxofst = (1.0f - (UnityEngine.Random.value * 2.0f)) * 10.0f;
				var proc = new System.Action<BattleEffectNode[]>(nodes => {
						if (nodes != null) {
							Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, rxofst));
						}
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

				if (hasAbility) {
					hunter.CreateEffect(battleMaster, extraAbiHit);
				}

				hunter.CreateEffect(battleMaster, effPack);
				// Only the hit pack receives the caller's offset, and it gets a zero fourth
				// argument instead of a random spread.
				hunter.CreateEffect(battleMaster, effHitPack, nodes => {
						if (nodes != null) {
							Array.ForEach(nodes, node => node.AddOffset(offset.x, offset.y, offset.z, 0.0f));
						}
				});
			}

			/// <summary>
			/// The base plate is shown first. Any hit effect queued by EffSequence then plays once
			/// and is cleared, so a later plate won't repeat it.
			/// </summary>
			public override void ShowDamagePlate(BattleMaster battleMaster, Hunter hunter, long damage, string message, bool isSpAttack, bool isFinish, float exScale = 1.0f)
			{
				base.ShowDamagePlate(battleMaster, hunter, damage, message, isSpAttack, isFinish, exScale);
				if (hitAffectCache != null) {
					hunter.CreateEffect(battleMaster, hitAffectCache);
					hitAffectCache = null;
				}
			}

			public override void EffCriticalEffect(BattleMaster battleMaster, Hunter hunter, Vector3 offset)
			{
				base.EffCriticalEffect(battleMaster, hunter, offset);
				SysAudioPlayer.PlaySE("se_cannon_critical");
			}

			/// <summary>
			/// The GUID string is returned at once, but the nodes are recorded under it only when
			/// the creation callback calls SetUnit. Until then, EndEffect finds nothing. The sound
			/// id stays -1 when no sound name is given. With an empty effect name no record is
			/// made, so EndEffect cannot stop that sound.
			/// </summary>
			public string CreateEffect(BattleMaster battleMaster, Hunter hunter, string effectName, string soundName)
			{
				var uid = System.Guid.NewGuid().ToString();
				var seId = -1;
				if (!string.IsNullOrEmpty(soundName)) {
					seId = SysAudioPlayer.PlaySE(soundName);
				}
				HunterStatus status = hunter.Status;
				if (!string.IsNullOrEmpty(effectName)) {
					var effect = HunterBaseData.Instance.GetEffectPack(effectName);
					hunter.CreateEffect(battleMaster, effect, effects => SetUnit(uid, effects, seId));
				}
				return uid;
			}

			/// <summary>
			/// The first call for an id stores a new unit. A later call for the same id bundles the
			/// new nodes, chains the earlier effects behind them so the newest bundle heads the
			/// chain, and replaces the stored sound id.
			/// </summary>
			private void SetUnit(string uid, BattleEffectNode[] effects, int seId)
			{
				var unit = GetUnit(uid);
				if (unit == null) {
					unit = new EffectUnit(uid, effects, seId);
					effectUnitList.Add(unit);
				} else {
					var bundledEffects = effects.Bundle();
					if (unit.effects) {
						bundledEffects.ChainNode = unit.effects;
						unit.effects = bundledEffects;
					} else {
						unit.effects = effects.Bundle();
					}
					unit.seId = seId;
				}
			}

			/// <summary>
			/// A null, empty or unknown id does nothing. Otherwise the stored head node fades out,
			/// the sound stops if an id ≥ 0 was recorded, and the unit is removed so the same id
			/// cannot be ended twice.
			/// </summary>
			public void EndEffect(BattleMaster battleMaster, Hunter hunter, string uid)
			{
				if (!string.IsNullOrEmpty(uid)) {
					var unit = effectUnitList.FirstOrDefault(a => a.uid == uid);
					if (unit != null) {
						((BattleEffectNode)unit.effects).FadeOut();
						if (unit.seId >= 0) {
							SysAudioPlayer.StopSEId(unit.seId);
						}
						effectUnitList.Remove(unit);
					}
				}
			}

			private EffectUnit GetUnit(string uid)
			{
				var unit = effectUnitList.FirstOrDefault(a => a.uid == uid);
				return unit;
			}

			private class EffectUnit {
				public string uid;
				public BattleEffectBaseNode effects;
				public int seId;
				public EffectUnit(string uid, BattleEffectNode[] effects, int seId) {
					this.uid = uid;
					this.effects = effects.Bundle();
					this.seId = seId;
				}
			}

			EffectPack guard;
			EffectPack justGuard;
			EffectPack normalHit;
			EffectPack specialHit;
			EffectPack normalAbiHit;
			EffectPack specialAbiHit;
			EffectPack extraAbiHit;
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
			EffectPack successHit;
			EffectPack criticalHit;
			EffectPack finalHit;
			/// <summary>
			/// Holds the hit effect queued by EffSequence until the next ShowDamagePlate consumes
			/// it.
			/// </summary>
			EffectPack hitAffectCache;
			readonly string[] seNormalAttackList = { "se_cannon_attack01", "se_cannon_attack02", "se_cannon_attack03", "se_cannon_attack04", "se_cannon_attack05" };
			readonly string strCannonMiss = SysTextData.GetText("battle_msg_cannon_miss");
			readonly string strCannonNormal = SysTextData.GetText("battle_msg_cannon_normal");
			readonly string strCannonSuccess = SysTextData.GetText("battle_msg_cannon_success");
			readonly string strCannonCritical = SysTextData.GetText("battle_msg_cannon_critical");
			readonly string strCannonFinish = SysTextData.GetText("battle_msg_cannon_finish");
			List<EffectUnit> effectUnitList = new List<EffectUnit>();
			EffectPack[] spCombo = new EffectPack[6];
			/// <summary>
			/// The first index is 0 for GOOD and 1 for PERFECT. The second index is the SPNUM
			/// number 0–5, reached through AttackGrade + 1.
			/// </summary>
			EffectPack[,] atkAffectCombo = new EffectPack[2,6];
			EffectPack[,] hitAffectCombo = new EffectPack[2,6];
			int seId = -1;
		}
	}
}
