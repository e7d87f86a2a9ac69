/// <summary>
/// ソード力溜め
/// </summary>
using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
using UnityEngine;

namespace Rpg.Battle.State {
/// <summary>
/// OnHoldingEnter must run before OnHolding, because it sets attackTime and actionStartTime, which
/// OnHolding reads on every call.
/// </summary>
public class SwordHoldingState
{
	// １グレード当たりの基準時間
	private float attackTime = 0;

	// アクション開始時間
	private float actionStartTime = 0;

	/// <summary>
	/// 力溜め状態の開始
	/// </summary>
	public System.Action OnHoldingEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterStatus status = hunter.Status;
		status.NowCapability = HunterStatus.Capability.AttackInput;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
		// A null combo gives a null param, so a missing combo and a missing param both end the
		// state.
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
		if(nowParam == null)
		{
			// 技情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return null;
		}

		// 技情報の設定をしておく
		status.BiAttackIndex = biAttackIndex;

		// グレードを初期化しておく
		status.AttackGrade = 0;

		// 経過時間初期化
		actionStartTime = Time.time;

		// 溜め時間を取得する
		BiAttackData.OptionInfo optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
		// optionParam is used as the seconds per grade that OnHolding compares with the elapsed
		// Time.time.
		attackTime = optionInfo.optionParam;

		hunter.ChangeMotionCrossFade(battleMaster, "attack_07", 1.0f, 0.15f, WrapMode.Loop);

		((Rpg.Battle.Effector.SwordEffector)hunter.Effector).EffCharge(battleMaster, hunter);
		// The returned delegate ends the charge effect started above. It is null when the state
		// ended early.
		return () => {
			((Rpg.Battle.Effector.SwordEffector)hunter.Effector).EffEndCharge(battleMaster, hunter);
		};
	}

	/// <summary>
	/// 力をためている中
	/// </summary>
	public void OnHolding(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterStatus status = hunter.Status;

		BattleRules battleRules = BattleRules.Instance;

		// 経過時間加算
		if( status.AttackGrade < battleRules.holdingMaxCount && Time.time - actionStartTime > attackTime ) {
			// Advancing the start by attackTime keeps any leftover time, so grades stay on a fixed
			// schedule. For example, with attackTime 0.5 and a start of 0, a check at 0.6 gives
			// grade 1 and a start of 0.5, and the next grade comes after 1.0. Each call adds at
			// most one grade.
			actionStartTime += attackTime;
			status.AttackGrade++;

		   	//力溜めMaxで、アビリティ122を発動
		   	if (status.AttackGrade == battleRules.holdingMaxCount) {
                Monster monster_ = battleMaster.LeaderMonster;
                // This runs only on the call where the grade first reaches holdingMaxCount, with
                // the leader monster as the target.
                hunter.Ability.AffectAny(battleMaster, hunter, monster_, 122);
			}

			((Rpg.Battle.Effector.SwordEffector)hunter.Effector).EffCharge(battleMaster, hunter);
		}

		// Release happens at max grade, when SP is no longer pressed, or for the own hunter when
		// the left mouse button is up, unless the tutorial forces holding.
		if(status.AttackGrade >= battleRules.holdingMaxCount || !status.IsSpPress ||
			 (status.IsMyOwn && !Input.GetMouseButton(0) && !TutorialFlag.GetFlag(TutorialFlagType.ForceHolding))) {
			// 離すか、最大になった
			hunter.SetReleaseAction(status.AttackGrade);
			hunter.IssueAction(battleMaster, true);

			// 力溜め
		    if(status.AttackGrade >= 1) {
		        // Any grade of 1 or more counts as the max-hold trigger, not only holdingMaxCount.
		        TutorialEventHandler.Trigger(TutorialEventTrigger.MaxHoldingAttack); // SSM-000183: 力溜めひっさつわざを直撃
		    } else {
		        TutorialEventHandler.Trigger(TutorialEventTrigger.LessHoldingAttack); // SSM-000182: 力溜めひっさつわざを外す
		    }
		}
	}
}
} // namespace Rpg.Battle.State
