/*
 * Holds the rod's per-spell use counts and drives two paths of the rod attack state: selecting a
 * spell and casting it through a combo motion. The constructor decides whether use limits apply
 * and reads extra uses from gear abilities. It also sizes invokedCounts to the rod's spell list
 * and, for the local player's hunter, creates and registers the skill button before syncing it
 * through UpdateSkill. OnSkillSelectEnter and OnSkillSelect play the selection motion.
 * OnSequenceEnter checks the limit, charges one use and starts the motion, and it sets hitCount,
 * gearBurstId and msgSkill, which OnSequence then reads to fire the spell at each hit frame and to
 * handle cancel input.
 */
using UnityEngine;
using System;
using System.Linq;
using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ロッド:通常攻撃の状態クラス
	/// </summary>
	public partial class RodAttackState : HunterAttackState
	{
		/// <summary>
		/// 発動回数
		/// </summary>
		int[] invokedCounts;
		/// <summary>
		/// 発動回数追加分
		/// </summary>
		int extraNum;
		/// <summary>
		/// 条件付可否
		/// </summary>
		bool isLimitInvoke;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RodAttackState (BattleMaster battleMaster, Hunter hunter)
		{
			// Use limits apply only outside the tutorial and only when the weapon gimmick level is
			// above 0.
			isLimitInvoke = TutorialUtil.IsTutorial () == false && hunter.Status.WeaponGimmickLevel > 0;
			// 魔法の発動回数追加分
			extraNum = hunter.Ability.Affect(battleMaster, hunter, null, (int)GearEffects.ROD_SPELL_NUM, (int)GearEffects.GIMMICK_NUM_UP);
			// 職業特化スキル初期化
			var rodInfo = hunter.Status.Profile.customData as Simulation.SimJsonRodInfo;
			if (rodInfo != null) {
				// invokedCounts stays null when the profile's custom data is not rod info.
				invokedCounts = new int [rodInfo.info.Length];
				if (hunter.Status.IsMyOwn) {
					// UI
					var buttonPrefab = BattleResources.GetPrefab (BattleResources.UIModelPath ("SkillSelectButton"));
					if (buttonPrefab != null) {
						var buttonObject = GameObject.Instantiate (buttonPrefab) as GameObject;
						if (buttonObject != null) {
							// コントロールボタンを親に持たせる
							buttonObject.transform.SetParent (RpgUIManager.ctrlButton.transform, false);
							var butt = buttonObject.GetComponent<Widget.SkillSelectButton> ();
							if (butt != null) {
								// Registered with the control buttons, where GetSkillSelectButton
								// later finds it by the Option type and index 1.
								RpgUIManager.ctrlButton.AddButtons (new RpgIfButton[]{ butt });
								// 回数制限付きを開く
								butt.OpenGimmick (isLimitInvoke);
							}
						}
					}
				}
				// Syncs the status flags and the button with the selection already stored in the
				// status.
				UpdateSkill (rodInfo, hunter, hunter.Status.SkillSelectId,  GetSkillSelectButton (hunter));
			}
		}

		/// <summary>
		/// 発動回数
		/// </summary>
		public int[] InvokedCounts {
			get {
				return invokedCounts;
			}
		}

		/// <summary>
		/// 次のスキルIDを取得する
		/// </summary>
		public int GetNextSkill (Hunter hunter)
		{
			var currentId = hunter.Status.SkillSelectId;
			var rodInfo = hunter.Status.Profile.customData as Simulation.SimJsonRodInfo;
			if (rodInfo != null) {
				var infoNum = rodInfo.info.Length;
				// 回数制限無である場合
				if (isLimitInvoke == false) {
					// Without limits the choice simply wraps around. For example, current 2 of 3
					// spells gives 0, and a single spell gives itself.
					return (currentId + 1) % infoNum;
				}
				// With limits, the other spells are tried in order after the current one, which is
				// skipped because i starts at 1. The first spell that is unlimited or has uses
				// left is chosen. With only one spell the loop never runs, so the result is -1.
				for (int i = 1; i < infoNum; i++) {
					var id = (currentId + i) % infoNum;
					// 回数制限がなければ選択
					if (rodInfo.info [id].limitNum == 0) {
						return id;
					}
					// 発動回数に余裕があれば選択
					if (invokedCounts [id] < GetLimitNum (rodInfo.info [id])) {
						return id;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// スキル選択への遷移入力
		/// </summary>
		public void OnSkillSelectEnter(BattleMaster battleMaster, Hunter hunter, int selectId)
		{
			var rodInfo = hunter.Status.Profile.customData as Simulation.SimJsonRodInfo;
			if (rodInfo == null) {
				hunter.SetState(battleMaster, "OnIdle");
				return;
			}

			var customData = HunterData.Instance.rodData;
			// アクション中処理
			hunter.Status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;
			hunter.ChangeMotion (battleMaster, customData.optionInfo.skillSelectName, customData.optionInfo.skillSelectSpeed, WrapMode.ClampForever);
			// ボタン
			UpdateSkill (rodInfo, hunter, selectId, GetSkillSelectButton (hunter));
			// スキル選択エフェクト
			hunter.Effector.EffSkillSelect (battleMaster, hunter);
			// チュートリアルイベント
			TutorialEventHandler.Trigger (TutorialEventTrigger.RodSkillSelect);
		}

		/// <summary>
		/// スキル選択入力
		/// </summary>
		public void OnSkillSelect(BattleMaster battleMaster, Hunter hunter, int selectId)
		{
			var customData = HunterData.Instance.rodData;
			var view = hunter.View;
			var status = hunter.Status;
			var frameCount = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
			//アニメ中処理
			if (view.IsAnimating) {
				// From the cancel frame on, the option capability is added every frame while the
				// motion still plays.
				if (frameCount >= customData.optionInfo.cancelFrame) {
					// キャンセルフレームで行動可能
					status.NowCapability |= customData.optionInfo.capability;
				}
				return;
			}
			// 即入力で決定、スキルセレクトに即復帰できる。
			if (customData.optionInfo.isEnablePreSelect && hunter.NextAction == Hunter.Action.SkillSelect) {
				// 入力なし
				status.NowCapability |= HunterStatus.Capability.Attack;
				hunter.IssueAction(battleMaster, false);
			} else {
				hunter.SetState(battleMaster, "OnIdle");
			}
		}

		/// <summary>
		/// 通常攻撃連撃への遷移入力
		/// </summary>
		public void OnSequenceEnter (BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			var status = hunter.Status;
			var rodInfo = status.Profile.customData as Simulation.SimJsonRodInfo;
			if (rodInfo == null) {
				hunter.SetState(battleMaster, "OnIdle");
				return;
			}

			// アクション中処理
			status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;

			// Reset so that OnSequence starts from the first hit entry of the new motion.
			hitCount = 0;

			var skillInfo = rodInfo.info [status.SkillSelectId];
			// FirstComboCount is clamped to the last attack entry. For example, 3 entries with
			// FirstComboCount 5 use index 2.
			var attackData = skillInfo.attackData [ Mathf.Min (status.FirstComboCount, skillInfo.attackData.Length - 1)];
			// Offsets the combo index by the spell's motionId before the combo is looked up.
			biAttackIndex.Value2 += attackData.motionId;
			// 連撃モーション取得
			var comboData = status.BiAttackData.GetCombo (biAttackIndex);
			var paramData = comboData != null ? status.BiAttackData.GetParam (comboData.actionType) : null;
			if (paramData == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return;
			}

			// ギアバースト
			gearBurstId = attackData.effectId;

			// Checked only for limited spells while limits are active. If the uses are exhausted,
			// or a resurrection spell finds no dead hunter, the hunter goes idle without spending
			// a use.
			if (isLimitInvoke && skillInfo.limitNum > 0) {
				var invokeCount = invokedCounts [status.SkillSelectId];
				// 回数制限を超えている場合は実行しない
				if (invokeCount >= GetLimitNum(skillInfo)) {
					hunter.SetState (battleMaster, "OnIdle");
					return;
				}
				// 復活魔法の場合
				if (GearBurstUtils.IsResurrectionSpell (gearBurstId)) {
					var deadCount = battleMaster.HunterList.Count (a => a.Status.IsAlive == false);
					// 死んだハンターがいない場合は実行しない
					if (deadCount == 0) {
						hunter.SetState (battleMaster, "OnIdle");
						return;
					}
				}
				// The use is charged before the motion starts, and the button plays its count
				// animation.
				UpdateInvokeCount (rodInfo, hunter, status.SkillSelectId, invokeCount + 1, GetSkillSelectButton (hunter), true);
			}

			// ビアタックモーション情報
			status.BiAttackIndex = biAttackIndex;
			// オプション情報
			var optionData = status.BiAttackData.GetOption (status.FirstComboCount);
			// モーション速度
			float time = 1f;
			// ビアタックモーション補正
			if (paramData.specialType == BiAttackData.SpecialType.SpeedUp) {
				// A SpeedUp combo multiplies the motion speed by optionParam.
				time *= optionData.optionParam;
			}
			hunter.ChangeMotionCrossFade (battleMaster, paramData.name, paramData.speed * time, 0.3f, WrapMode.ClampForever);
			// 魔法発動メッセージ
			msgSkill = null;
			// Index 0 holds the male message and index 1 the female one. When that entry is
			// missing or empty, effectName is used instead.
			if (skillInfo.spellMessage != null && skillInfo.spellMessage.Length >= 2) {
				var isMale = (status.Profile.hunterData.gender == GameDef.GENDER_MALE);
				msgSkill = isMale ? skillInfo.spellMessage[0] : skillInfo.spellMessage[1];
			}
			if (string.IsNullOrEmpty(msgSkill)) {
				msgSkill = skillInfo.effectName;
			}
			// 使用したコンボを結果に記録
			if (hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount) {
				hunter.Status.ComboSpAttackCount [hunter.Status._comboCount]++;
			}
		}

		/// <summary>
		/// 通常攻撃連撃入力
		/// </summary>
		public void OnSequence(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			var view = hunter.View;
			var status = hunter.Status;
			var frameCount = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
			var comboData = status.BiAttackData.GetCombo(status.BiAttackIndex);
			var paramData = comboData != null ? status.BiAttackData.GetParam(comboData.actionType) : null;

			// 攻撃判定フレーム
			var hitData = paramData.GetHitInfo(hitCount);
			// Each hit entry fires its effect and gear burst task once, and advancing hitCount
			// moves on to the next entry.
			if (hitData != null && frameCount >= hitData.frame) {
				(hunter.Effector as Effector.RodEffector).EffSequence (battleMaster, hunter, msgSkill);
				// ギアバースト
				GearBurstUtils.EntryTriggerSpellTask (battleMaster, hunter, gearBurstId);
				++hitCount;
			}
			// From the cancel frame on, defence is added. A queued GearBurst or Attack replaces
			// the capabilities and is issued at once, and only Attack advances _comboCount.
			if (frameCount >= paramData.cancelFrame) {
				// キャンセルフレームで防御可能
				status.NowCapability |= HunterStatus.Capability.Defence;
				// リキャストフレームでキャンセル
				if (hunter.NextAction == Hunter.Action.GearBurst) {
					// 入力なし
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.IssueAction(battleMaster, false);
				} else if (hunter.NextAction == Hunter.Action.Attack) {
					++status._comboCount;
					// 入力なし
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.IssueAction(battleMaster, false);
				}
			}
			// The state waits until the motion has finished before returning to idle.
			if (hunter.View.IsAnimating) {
				return;
			}
			// 攻撃終了
			hunter.SetState(battleMaster, "OnIdle");
		}
	}
}
