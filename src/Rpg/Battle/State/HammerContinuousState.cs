/// <summary>
/// ハンマー連続攻撃
/// </summary>
using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Effector;
using Rpg.Battle.Widget;
using Simulation;
using UnityEngine;


namespace Rpg.Battle.State {
/// <summary>
/// Runs a hammer attack in three motion phases: an opening "_A" motion, a looping "_B_lp" motion
/// that is re-entered until a repeat limit is reached, and a closing "_C" motion.
/// OnContinuousBeginEnter has to run first, because it sets the fields that the later phases read:
/// play speed, repeat limit, special-attack flag and special rates. Each per-frame method turns the
/// motion time into a frame and passes it to ProcessContinuous with a limit of 1, 2 or 3. Because
/// the enter methods set hitCount to 0, 1 or 2, each phase can land at most one hit. Each phase
/// moves on when its motion stops animating.
/// </summary>
public class HammerContinuousState
{
	// ヒット数
	private int hitCount = 0;

	// 攻撃回数
	private int attackCount = 0;

	// 最大攻撃回数
	private int maxAttackCount = 0;

	// スペシャル技ダメージ率
	private int spDamageRate = 0;

	// スペシャル技スタン倍率
	private int spStunRate = 0;

	// 怒り値倍率
    private int spAngryRate = 0;
    
    // スペシャル技かどうか
    private bool isSpAttack = false;

	// 時間の乗算
	private float timeScale = 1.0f;

	/// <summary>
	/// 連続入力開始
	/// </summary>
	public void OnContinuousBeginEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterView view = hunter.View;

		HunterStatus status = hunter.Status;
		// Replaces the whole capability set, not just adding bits, so during the opening motion
		// only attack, defence and continuous input are accepted.
		status.NowCapability = HunterStatus.Capability.AttackInput
			 | HunterStatus.Capability.DefenceInput | HunterStatus.Capability.ContinuousInput;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
		// nowParam is null both when the combo lookup fails and when the param lookup fails, and
		// either case sends the hunter to idle.
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
		if(nowParam == null)
		{
			// 技情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}

		// 技情報の設定をしておく
		status.BiAttackIndex = biAttackIndex;

		// スペシャル技はボタン番号２
		isSpAttack = (nowParam.buttonNo == 2);

        // ヒット数初期化
        hitCount = 0;
		// timeScale is reset before the SpeedUp multiplier is applied, so repeated entries don't
		// compound it; with optionParam 1.5 every later phase plays at speed × 1.5.
		timeScale = 1.0f;

		// 連打数を初期化しておく
		attackCount = 0;

		// 連続入力最大数を取得する
		BiAttackData.OptionInfo optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
		// The option is looked up by FirstComboCount rather than by the attack index; extraParam1
		// is the number of loop passes that OnContinuous allows.
		maxAttackCount = optionInfo.extraParam1;

		// スペシャル技ダメージ倍率
		spDamageRate = optionInfo.spDamageRate;

		// スペシャル技スタン倍率
		spStunRate = optionInfo.spStunRate;

		// 怒り値倍率
		spAngryRate = optionInfo.spAngryRate;

		// スペシャル技は倍率をかける
		if(nowParam.specialType == BiAttackData.SpecialType.SpeedUp)
		{
			timeScale *= optionInfo.optionParam;
		}

		// ClampForever holds the last frame, so view.IsAnimating is what tells the per-frame
		// methods that the motion has ended.
		hunter.ChangeMotion(battleMaster, nowParam.name + "_A",  nowParam.speed * timeScale, WrapMode.ClampForever);

		// The per-frame methods read CurrentState.time and clip, so with a null CurrentState the
		// state must end here instead.
		if(view.CurrentState == null) {
			// モーションが無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}
		hunter.Effector.EffBeginAttack(battleMaster, hunter, nowParam.actionType, isSpAttack);
	}

	/// <summary>
	/// 連続入力開始
	/// </summary>
	public void OnContinuousBegin(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterView view = hunter.View;
		// The frame is time × frameRate truncated toward zero; 0.52 s at 30 fps gives frame 15.
		int nowFrame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);

		HunterStatus status = hunter.Status;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
		// A limit of 1 lets only hit index 0 fire. When the motion stops, a reserved Continuous
		// action is issued at once; otherwise the hunter moves to the loop phase.
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;

		// 入力中の処理
		if(!ProcessContinuous(battleMaster, hunter, nowFrame, nowCombo, nowParam, 1))
		{
			// モーションが終わった
			if( hunter.NextAction == Hunter.Action.Continuous )
			{
				// 予約されていたら即終了して、次へ
				hunter.IssueAction(battleMaster, true);
			}
			else
			{
				// 連続中状態に遷移する
				hunter.SetState(battleMaster, "OnContinuous");
			}
		}
	}

	/// <summary>
	/// 連続中開始
	/// </summary>
	public void OnContinuousEnter(BattleMaster battleMaster, Hunter hunter)
	{
		HunterView view = hunter.View;

		HunterStatus status = hunter.Status;

		// ヒットカウントをセットする
		hitCount = 1;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(status.BiAttackIndex);
		// hitCount is reset to 1 on every entry, and with limit 2 in OnContinuous exactly one hit
		// (index 1) can land per loop pass.
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
		if(nowParam == null)
		{
			// 技情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}

		// The loop motion reuses the timeScale fixed in OnContinuousBeginEnter.
		hunter.ChangeMotion(battleMaster, nowParam.name + "_B_lp",  nowParam.speed * timeScale, WrapMode.ClampForever);
		if(view.CurrentState == null) {
			// モーションが無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}
		// A direct cast, so the hunter's Effector must be a HammerEffector or this throws
		// InvalidCastException.
		HammerEffector hammerEffector = (HammerEffector)hunter.Effector;
		hammerEffector.EffBeginContinuous(battleMaster, hunter);
	}

	/// <summary>
	/// 連続中
	/// </summary>
	public void OnContinuous(BattleMaster battleMaster, Hunter hunter)
	{
		HunterView view = hunter.View;
		int nowFrame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);

		HunterStatus status = hunter.Status;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(status.BiAttackIndex);
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;

		// 入力中の処理
		if(!ProcessContinuous(battleMaster, hunter, nowFrame, nowCombo, nowParam, 2))
		{
			// attackCount counts finished loop passes. With maxAttackCount 3, passes 1 and 2
			// re-enter the loop, and after pass 3 the count is 3 and the end action is issued. A
			// limit of 0 or 1 ends after the first pass.
			attackCount++;
            // A reserved Continuous action takes priority over any remaining loop passes.
            if (hunter.NextAction == Hunter.Action.Continuous)
            {
                // 予約されていたら即終了して、次へ
                hunter.IssueAction(battleMaster, true);
            }
            else if (attackCount < maxAttackCount)
            {
                // ステートを切り替えて続ける
                hunter.SetState(battleMaster, "OnContinuous");
            }
            else
            {
                // 連続攻撃終了へ
                hunter.SetContinuousEndAction();
                // The end action is set as the next action and issued immediately, which leads
                // into OnContinuousEndEnter.
                hunter.IssueAction(battleMaster, true);
            }
		}
	}

	/// <summary>
	/// 連続終了開始
	/// </summary>
	public System.Action OnContinuousEndEnter(BattleMaster battleMaster, Hunter hunter)
	{
		HunterView view = hunter.View;

		HunterStatus status = hunter.Status;

		// This callback is returned on every path, failures included, and clears the attack only
		// when _comboCount is still 0, meaning OnContinuousEnd did not chain another attack.
		System.Action leaveOneBiAttackAttachment = () => {
			// コンボカウントが０の場合はクリアする（コンボから抜けたので）
			if(status._comboCount == 0)
			{
				hunter.ClearBiAttack();
			}
		};

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(status.BiAttackIndex);
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
		if(nowParam == null)
		{
			// 技情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");

			return leaveOneBiAttackAttachment;
		}

		// 連続攻撃終了モーション
		hunter.ChangeMotion(battleMaster, nowParam.name + "_C",  nowParam.speed * timeScale, WrapMode.ClampForever);
		if(view.CurrentState == null) {
			// モーションが無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return leaveOneBiAttackAttachment;
		}

		// ホールド状態は解除
		status.NowCapability &= ~HunterStatus.Capability.Hold;

		// ヒットカウントをセットする
		hitCount = 2;

		// hitCount was set to 2 above, so with limit 3 only hit index 2 fires in the closing
		// motion. The buttonNo == 2 test is the same one that set isSpAttack.
		hunter.Effector.EffEndAttack(battleMaster, hunter,  nowParam.actionType,nowParam.buttonNo == 2 );

		// 力溜め
		if(attackCount >= 1) {
		    // attackCount >= 1 means at least one full loop pass finished before the closing
		    // motion.
		    TutorialEventHandler.Trigger(TutorialEventTrigger.MaxHoldingAttack); // SSM-000183: 力溜めひっさつわざを直撃
		} else {
		    TutorialEventHandler.Trigger(TutorialEventTrigger.LessHoldingAttack); // SSM-000182: 力溜めひっさつわざを外す
		}

		return leaveOneBiAttackAttachment;
	}

	/// <summary>
	/// 連続終了
	/// </summary>
	public void OnContinuousEnd(BattleMaster battleMaster, Hunter hunter)
	{
		HunterView view = hunter.View;

		HunterStatus status = hunter.Status;

		int nowFrame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(status.BiAttackIndex);
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;

		// 入力中の処理
		if(ProcessContinuous(battleMaster, hunter, nowFrame, nowCombo, nowParam, 3))
		{
			// キャンセルフレーム以降は待機状態フラグをONにする
			if(nowFrame >= nowParam.cancelFrame)
			{
				// Defence is ORed in, so the existing bits stay; the two branches below replace
				// the whole set with Attack alone before issuing.
				status.NowCapability |= HunterStatus.Capability.Defence;

				// キャンセル受付フレームより後で、ギアバースト使用決定済み
				if (hunter.NextAction == Hunter.Action.GearBurst)
				{
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.IssueAction(battleMaster, false);
				}
				// キャンセル受付フレームより後で、次の技使用決定済み
				else if(hunter.NextAction == Hunter.Action.Attack)
				{
					// 予約されていたら次の技を予約できるようにステートを切り替えて、次へ
					status._comboCount++;

					// ステートを切り替えて続ける
					status.NowCapability = HunterStatus.Capability.Attack;
					// _comboCount is raised before issuing, so the callback from
					// OnContinuousEndEnter sees a nonzero count and leaves the attack in place.
					hunter.IssueAction(battleMaster, false);
				}
			}
		}
        else
        {
            // アイドル状態に遷移する
            hunter.SetState(battleMaster, "OnIdle");
        }
	}

	/// <summary>
	/// 連続入力中処理
	/// </summary>
	private bool ProcessContinuous(BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, int limitCount)
	{
		// Returns view.IsAnimating whether or not a hit fired. A hit fires on the first frame at
		// or past nowHit.frame while hitCount is below limitCount; a negative hit frame disables
		// it. nowParam is dereferenced without a null check.
		HunterView view = hunter.View;

		// ヒットデータを取得
		BiAttackData.HitInfo nowHit = nowParam.GetHitInfo(hitCount);

		if(nowHit != null && hitCount < limitCount)
		{
			// 当たり判定が有効な場合
			if(nowHit.frame >= 0 && frame >= nowHit.frame)
			{
				// ダメージ率等取得
				int damageRate = nowCombo.damageRate;
				// The hunter rates are percentages with truncating integer division: addStun 15 at
				// rate 130 gives 1950 / 100 = 19.
				int addStun = (nowCombo.addStun * hunter.AddStunRate) / 100;
				int addAngry = nowCombo.addAngry;
				int addGb = (nowCombo.addGb * hunter.AddGbRate) / 100;

				// スペシャル技は倍率をかける
				if(isSpAttack)
				{
					// Special rates are also percentages, applied after the hunter rate:
					// damageRate 100 with spDamageRate 150 gives 150.
					damageRate = (damageRate * spDamageRate) / 100;
					addStun = (addStun * spStunRate) / 100;
					addAngry = (addAngry * spAngryRate) / 100;
				}

				// 当たり判定が有効ならダメージアクション
				battleMaster.JudgeHunterAttack(hunter, nowHit, nowCombo.DamageCap, damageRate, addStun, addAngry, addGb, (nowCombo.addMb * hunter.AddMbRate) / 100, 0, 0, true, isSpAttack, false, false);
				// Advancing hitCount stops this hit from firing again on later frames and moves to
				// the next hit record.
				hitCount++;

				if (hunter.Status.IsMyOwn)
				{ 
					// Only the local player's own hunter adds to the shared spin counter.
					BattleContext.Instance.HammerSpinNum++;
				}

				// エフェクト
				if( nowHit.rate != 0 )
				{
					// Hits with rate 0 still go through damage judgement but show no hit effect.
					hunter.Effector.EffHitAttack(battleMaster, hunter, nowParam.actionType, isSpAttack);
				}
			}
		}

		// The caller treats false as the end of the phase's motion.
		return view.IsAnimating;
	}
}
} // namespace Rpg.Battle.State
