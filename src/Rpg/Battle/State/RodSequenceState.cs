/// <summary>
/// 竜バトン
/// </summary>
using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
using Rpg.Battle.Effector;
using Simulation;
using UnityEngine;

namespace Rpg.Battle.State {

/// <summary>
/// Drives rod skill selection and skill casting. For the local player's own hunter, the constructor
/// adds a skill button to the control bar. OnSkillSelectEnter moves the selection through
/// UpdateSkill, which wraps it and updates the label and icon. OnSequenceEnter picks the attack
/// data for the selected skill and level, shifts the combo index by its motionId, and stores the
/// gear burst id and spoken text in fields. OnSequence reads those fields, queues one gear burst
/// task per hit frame, and handles cancel and next-action chaining.
/// </summary>
public class RodSequenceState
{
	// ヒット数
	private int hitCount = 0;

	// ギアバーストID
	private int gearBurstId = 0;
    
    // 詠唱読み上げ用文字列
    private string msgSkill;

	// ロッド情報
	private SimJsonRodInfo rodInfo = null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public RodSequenceState(Hunter hunter)
	{
		// 自分の場合はUI表示を設定しておく
		if(hunter.Status.IsMyOwn)
		{
            // Only created for the local player's own hunter, and each null check silently skips
            // the button.
            GameObject prefab = Rpg.Battle.Data.BattleResources.GetPrefab(Rpg.Battle.Data.BattleResources.UIModelPath("SkillSelectButton"));
			if(prefab != null)
			{
				GameObject buttonObject = GameObject.Instantiate(prefab) as GameObject;
				if(buttonObject != null)
				{
					// Passing false keeps the prefab's local layout instead of its world position.
					buttonObject.transform.SetParent(RpgUIManager.ctrlButton.transform, false);

					SkillSelectButton button = buttonObject.GetComponent<SkillSelectButton>();
					if(button != null)
					{
						RpgUIManager.ctrlButton.AddButtons(button);

						// Calling this here wraps the stored selection and draws its initial label
						// and icon.
						UpdateSkill(hunter, hunter.Status.SkillSelectId, button);
					}
				}
			}
		}
	}

	/// <summary>
	/// スキル選択状態の開始
	/// </summary>
	public void OnSkillSelectEnter(BattleMaster battleMaster, Hunter hunter, int selectId)
	{
		RodCustomData rodData = HunterData.Instance.rodData;

		HunterStatus status = hunter.Status;
		status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;

		// モーションチェンジ。
		hunter.ChangeMotion(battleMaster, rodData.optionInfo.skillSelectName, rodData.optionInfo.skillSelectSpeed, WrapMode.ClampForever);

		// ボタン表示の更新
		SkillSelectButton button = hunter.Status.IsMyOwn ? RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Option, 1) as SkillSelectButton : null;

		// スキルアップデート
		UpdateSkill(hunter, selectId, button);

		// The button is fetched only for the own hunter; UpdateSkill skips the UI when it is null
		// but still stores the wrapped id.
		hunter.Effector.EffSkillSelect(battleMaster, hunter);

		// SSM-000266: スキル選択
		TutorialEventHandler.Trigger(TutorialEventTrigger.RodSkillSelect);
	}

	/// <summary>
	/// スキル選択状態
	/// </summary>
	public void OnSkillSelect(BattleMaster battleMaster, Hunter hunter, int selectId)
	{
		RodCustomData rodData = HunterData.Instance.rodData;

		// プロパティの取得
		HunterView view = hunter.View;
		HunterStatus status = hunter.Status;
		// The frame is time × frameRate truncated toward zero.
		int nowFrame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);

		// 発動中か？
		if(view.IsAnimating)
		{
			// キャンセルフレーム以降か？
			if(nowFrame >= rodData.optionInfo.cancelFrame)
			{
				// 状態を切り替える
				status.NowCapability |= rodData.optionInfo.capability;
			}
		}
		else
		{
			// 終了指示が無くて次にバトンが予約されているかのチェック
			if(rodData.optionInfo.isEnablePreSelect && hunter.NextAction == Hunter.Action.SkillSelect)
			{
				// Reached only after the motion ends: pre-selection must be enabled and
				// SkillSelect reserved, and then Attack is ORed in before issuing.
				status.NowCapability |= HunterStatus.Capability.Attack;
				hunter.IssueAction(battleMaster, false);
			}
			else
			{
				// アイドル状態に遷移する
				hunter.SetState(battleMaster, "OnIdle");
			}
		}
	}

	/// <summary>
	/// シーケンスの開始
	/// </summary>
	public void OnSequenceEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
        HunterStatus status = hunter.Status;
		status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;

		// ヒットカウントをクリア
		hitCount = 0;

		// 詠唱データ取得
		SimJsonRodInfo rodInfo = status.Profile.customData as SimJsonRodInfo;
		// Ends in idle when the profile's customData is not rod info.
		if(rodInfo == null)
		{
			// ロッド情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}

		// 詠唱情報取得
		SimJsonRodInfoData nowInfo = rodInfo.info[status.SkillSelectId];
		// The level index is clamped to the last entry: FirstComboCount 5 with 3 entries gives
		// index 2.
		SimJsonRodAttackData nowAttack = nowInfo.attackData[Mathf.Min(status.FirstComboCount, nowInfo.attackData.Length - 1)];	// 適正レベル
		// The second index is shifted by the skill's motionId to pick that motion's combo, e.g. 10
		// + 2 gives 12, and the shifted index is what gets stored below.
		biAttackIndex.Value2 += nowAttack.motionId;

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
		if(nowParam == null)
		{
			// 技情報が無い場合はステートを終わらせて終了
			hunter.SetState(battleMaster, "OnIdle");
			return;
		}

		// 技情報の設定をしておく
		status.BiAttackIndex = biAttackIndex;

		// オプション情報取得
		BiAttackData.OptionInfo nowOption = status.BiAttackData.GetOption(status.FirstComboCount);

		// 再生速度
		float timeScale = 1.0f;

        // スピードアップ技は倍率をかける
        if (nowParam.specialType == BiAttackData.SpecialType.SpeedUp)
		{
			// With SpeedUp and optionParam 1.5, the motion plays at speed × 1.5.
			timeScale *= nowOption.optionParam;
		}

		// モーションチェンジ。
		hunter.ChangeMotionCrossFade(battleMaster, nowParam.name, nowParam.speed * timeScale, 0.3f, WrapMode.ClampForever);

		// シーケンスIDを保存する
		gearBurstId = nowAttack.effectId;

        //読み上げ用文字の取得
        msgSkill = null;
        // Two entries are needed because the message is chosen by gender.
        if (nowInfo.spellMessage != null && nowInfo.spellMessage.Length >= 2)
        {
            // Gender 1 takes the first message and any other value takes the second.
            bool male = (status.Profile.hunterData.gender == 1);
            msgSkill = male ? nowInfo.spellMessage[0] : nowInfo.spellMessage[1];
        }
        if (string.IsNullOrEmpty(msgSkill))
        {
            // Falls back to the effect name when the array is short or the chosen message is
            // empty.
            msgSkill = nowInfo.effectName;
        }
	}

	/// <summary>
	/// シーケンス
	/// </summary>
	public void OnSequence(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterView view = hunter.View;
		HunterStatus status = hunter.Status;

		int nowFrame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);

		// 技情報を取得する
		BiAttackData.ComboInfo nowCombo = status.BiAttackData.GetCombo(status.BiAttackIndex);
		BiAttackData.ParamInfo nowParam = nowCombo != null ? status.BiAttackData.GetParam(nowCombo.actionType) : null;

		// ヒットデータを取得
		BiAttackData.HitInfo nowHit = nowParam.GetHitInfo(hitCount);

		// ギアバーストを発動するかチェック
		if(nowHit != null)
		{
			// Each hit record queues one gear burst on the first frame at or past its frame, then
			// hitCount moves on to the next record.
			if(nowFrame >= nowHit.frame)
			{
				//ギアバースト作成を依頼
                ((RodEffector)hunter.Effector).EffSequence(battleMaster, hunter, msgSkill);
                int bulletNum = 1;

				// The launcher id is the hunter Id plus one.
				uint launcherId = (uint)(hunter.Id + 1);
				GearBurstUtils.EntryGearBurstTask(battleMaster, hunter, gearBurstId, bulletNum, launcherId);

				// ヒットカウントを進める
				hitCount++;
			}
		}

		// キャンセルフレーム以降は待機状態フラグをONにする
		if(nowFrame >= nowParam.cancelFrame)
		{
			// ガードは常に有効
			status.NowCapability |= HunterStatus.Capability.Defence;

			// キャンセル受付フレームより後で、ギアバースト使用決定済み
			if (hunter.NextAction == Hunter.Action.GearBurst)
			{
				// Replaces the whole set with Attack alone before issuing the gear burst.
				status.NowCapability = HunterStatus.Capability.Attack;
				hunter.IssueAction(battleMaster, false);
			}
			// キャンセル受付フレームより後で、次の技使用決定済み
			else if (hunter.NextAction == Hunter.Action.Attack)
			{
				// 予約されていたら次の技を予約できるようにステートを切り替えて、次へ
				status._comboCount++;

				// ステートを切り替えて続ける
				status.NowCapability = HunterStatus.Capability.Attack;
				// Raising _comboCount before issuing lets the next attack continue the combo.
				hunter.IssueAction(battleMaster, false);
			}
		}

		// モーションが終わったらアイドル状態に遷移する
		if(!hunter.View.IsAnimating)
		{
			// This check runs even when an action was issued earlier in the same call.
			hunter.SetState(battleMaster, "OnIdle");
		}
	}

	/// <summary>
	/// スキル選択の更新
	/// </summary>
	private void UpdateSkill(Hunter hunter, int selectId, SkillSelectButton button)
	{
		SimJsonRodInfo rodInfo = hunter.Status.Profile.customData as SimJsonRodInfo;
		if(rodInfo != null)
		{
			int skillNum = rodInfo.info.Length;
			// The modulo wraps the selection: with 3 skills, id 3 becomes 0.
			selectId %= skillNum;
			hunter.Status.SkillSelectId = selectId;
			if(button != null)
			{
				// The label is one-based, e.g. selectId 1 of 3 shows "2/3".
				button.Label = string.Format("{0}/{1}", selectId + 1, skillNum);
				button.SetIcon(rodInfo.info[selectId].iconId);
			}
		}
	}
}
} // namespace Rpg.Battle.State
