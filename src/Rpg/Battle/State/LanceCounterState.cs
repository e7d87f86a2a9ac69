/// <summary>
/// ランス・カウンター
/// </summary>
using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
using UnityEngine;

namespace Rpg.Battle.State {
/// <summary>
/// Holds a lance counter stance. Entering sets Attack and TargetNoDamage, stores the attack index,
/// and reads the cancel and attack delays in seconds from the option data. Each frame adds
/// Time.deltaTime to passTime, adds Defence once the cancel delay has passed, and issues the
/// counter attack once the attack delay has passed.
/// </summary>
public class LanceCounterState
{
	// パス時間
	private float passTime = 0;

	// 攻撃時間
	private float attackTime = 0;

	// キャンセル時間
	private float cancelTime = 0;

	/// <summary>
	/// カウンター状態の開始
	/// </summary>
	public void OnCounterEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		// ハンターの行動状態を変更。
		HunterStatus status = hunter.Status;
		// Replaces the whole set, so the hunter takes no damage for the whole stance.
		status.NowCapability = HunterStatus.Capability.Attack | HunterStatus.Capability.TargetNoDamage;

		// カウンターだった事を保存
		status.BiAttackIndex = biAttackIndex;

		// 経過時間初期化
		passTime = 0.0f;

		// オプション情報取得
		BiAttackData.OptionInfo option = status.BiAttackData.GetOption(status.FirstComboCount);
		// 攻撃時間
		attackTime = option.optionParam;
		// キャンセル時間
		cancelTime = option.optionParam2;

		// モーションチェンジ。
		hunter.ChangeMotionCrossFade(battleMaster, "attack_08", 0.15f, 0.3f, WrapMode.ClampForever);

		hunter.Effector.EffPrepareCounter(battleMaster, hunter);
	}

	/// <summary>
	/// カウンター中の処理
	/// </summary>
	public void OnCounter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
	{
		HunterStatus status = hunter.Status;

		// 無限カウンター
		if (RpgDebugFlag.GetFlag(RpgDebugFlagType.InfinityCounter) || TutorialFlag.GetFlag(TutorialFlagType.InfinityCounter))
		{
			// Returning before the time is added keeps passTime frozen, so the stance never times
			// out into the attack.
			return;
		}

		// 時間チェック
		passTime += Time.deltaTime; 

		// キャンセルチェック
		if (passTime >= cancelTime)
		{
			status.NowCapability = status.NowCapability | HunterStatus.Capability.Defence;
		}

		// 攻撃チェック
		if (passTime >= attackTime)
		{
			hunter.SetAttackAction(biAttackIndex);
			// Once passTime reaches attackTime, the attack is set and issued immediately with the
			// index passed in.
			hunter.IssueAction(battleMaster, true);
		}
	}
}
} // namespace Rpg.Battle.State
