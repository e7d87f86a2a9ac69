/*
 * Runs a confused hunter on its own: each frame ConfusionAction passes any Option operation from
 * the recognizer to DecideAction (other operations only update the gear burst info panel), then
 * advances a small state machine. Wait zeroes the timer and moves to Idle; Idle picks an action by
 * roulette once confusionActionInterval seconds have passed; each On* state does its first step,
 * and the paired state runs until it falls back to Wait. Every action fills the reused operation
 * field and goes through the base DecideAction, so button remapping, condition checks and
 * capability checks apply as they do to real input. ConfusionActionEnter or ResetAction puts the
 * machine back at Wait.
 */
using System;
using System.Collections.Generic;
using Rpg.Battle.Data;

namespace Rpg.Battle.Activity
{
	public class ConfusionActivity : HunterActivityBase
	{
		enum ActionType
		{
			Wait,
			Idle,
			OnGuard,
			Guard,
			OnBiAttack,
			BiAttack,
			OnSpAttack,
			SpAttack,
			OnGearBurst,
			GearBurst,
		}

		/// <summary>
		/// Each On* state is handled once and then moves to its paired state or back to Wait, so
		/// the first step of an action never repeats.
		/// </summary>
		private ActionType nowAction;
		private int biAttackCount;
		private float guardTime;
		/// <summary>
		/// Seconds accumulated across every state; Wait zeroes it, and Guard zeroes it again to
		/// time the hold.
		/// </summary>
		private float passTime;

		private RpgOperationInfo operation = new RpgOperationInfo();
		/// <summary>
		/// Initial capacity equals the number of GearType names. The list never grows past that, so
		/// Capacity in SelectAction always equals the gear type count, even after Clear.
		/// </summary>
		private List<int> enableGBList = new List<int>(Enum.GetNames(typeof(GearType)).Length);

		public ConfusionActivity()
			: base()
		{
		}

		public void ConfusionActionEnter(BattleMaster battleMaster, Hunter hunter)
		{
			LocalReset();
		}

		public void ConfusionAction(BattleMaster battleMaster, Hunter hunter)
		{
			BattleRules rules = BattleRules.Instance;
			RpgOperationInfo operation = RpgOperationRecognize.operation;

			switch (operation.type)
			{
				case RpgOperationType.Option:
					DecideAction(battleMaster, hunter, operation);
					break;

				default:
					DispGearBurstInfo(battleMaster, hunter, operation);
					break;
			}

			// Time is added before the state switch, so Idle counts the current frame toward the
			// interval.
			passTime += UnityEngine.Time.deltaTime;
			switch (nowAction)
			{
				case ActionType.Wait:
					passTime = 0.0f;
					nowAction = ActionType.Idle;
					break;
				case ActionType.Idle:
					if (passTime >= rules.confusionActionInterval)
					{
						SelectAction(battleMaster, hunter);
					}
					break;
				case ActionType.OnGuard:
				case ActionType.Guard:
					DoGuardAction(battleMaster, hunter);
					break;
				case ActionType.OnBiAttack:
				case ActionType.BiAttack:
					DoBiAttackAction(battleMaster, hunter);
					break;
				case ActionType.OnSpAttack:
				case ActionType.SpAttack:
					DoSpAttackAction(battleMaster, hunter);
					break;
				case ActionType.OnGearBurst:
				case ActionType.GearBurst:
					DoGearBurstAction(battleMaster, hunter);
					break;
			}
		}

		public override void ResetAction(BattleMaster battleMaster, Hunter hunter)
		{
			base.ResetAction(battleMaster, hunter);
			LocalReset();
		}

		private void LocalReset()
		{
			nowAction = ActionType.Wait;
		}

		private void SelectAction(BattleMaster battleMaster, Hunter hunter)
		{
			// Gear burst is checked first with its own probability; only if it is not chosen does
			// the three-way roulette run.
			BattleJudgment judgment = battleMaster.Judgment;
			BattleRules rules = BattleRules.Instance;

			// 使用可能なギアバーストを探す.
			enableGBList.Clear();
			for (int i = 0; i < enableGBList.Capacity; ++i)
			{
				if (hunter.Status.IsMaxBurstGauge((GearType)i))
				{
					enableGBList.Add(i);
				}
			}

			// 小手先分岐に倣って、数値の低いパターンから実行する
			// つまりルーレットリストの0番から順にチェックしていく
			
			// ギアバーストは最低1個あり、ゲージMAXで、プレイヤーまたは許可モンスターならば...
			if(enableGBList.Count > 0)
				if (hunter.Status.IsPlayer || hunter.Status.Profile.isNpcGearBurst)
					if (judgment.DecideWithRoulette(rules.confusionGearBurstProbability))
					{
						nowAction = ActionType.OnGearBurst;
						return;
					}
			
			// The roulette result is an index into confusionActionProbabilities: 2 is guard, 1 is
			// SP attack, and any other value, including 0, is a combo attack.
			switch (judgment.SelectWithRoulette(rules.confusionActionProbabilities))
			{
				case 2:
					nowAction = ActionType.OnGuard;
					break;
				case 1:
					nowAction = ActionType.OnSpAttack;
					break;
				default:
					nowAction = ActionType.OnBiAttack;
					break;
			}
		}

		/// <summary>
		/// Button numbers are the physical ones, so they are still remapped through the base
		/// actionFilterTable. A guard on button 0 may become another action after a shuffle.
		/// </summary>
		private void DoAction(BattleMaster battleMaster, Hunter hunter, int buttonNo, RpgOperationType opType)
		{
			// SPボタン以外を押す前に、離し忘れを防ぐためシミュレート的に一瞬離す.
			if (buttonNo != 2)
			{
				if (hunter.Status.IsSpPress)
				{
					operation.buttonNo = 2;
					operation.type = RpgOperationType.Release;
					DecideAction(battleMaster, hunter, operation);
				}
			}

			operation.buttonNo = buttonNo;
			operation.type = opType;
			DecideAction(battleMaster, hunter, operation);
		}

		// GDボタンタップ後、規定時間カウント終了後にボタン規定ボタンを離す
		private void DoGuardAction(BattleMaster battleMaster, Hunter hunter)
		{
			BattleRules rules = BattleRules.Instance;

			if (nowAction == ActionType.OnGuard)
			{
				// Float Range includes both ends, so the guard lasts between confusionGuardTimeMin
				// and confusionGuardTimeMax seconds.
				guardTime = UnityEngine.Random.Range(
					rules.confusionGuardTimeMin,
					rules.confusionGuardTimeMax);
				passTime = 0.0f;

				DoAction(battleMaster, hunter, 0, RpgOperationType.Attack);
				nowAction = ActionType.Guard;
			}
			else if (passTime >= guardTime)
			{
				// NoKey makes DecideAction call OnUnGuard, which ends the guard that button 0
				// started.
				DoAction(battleMaster, hunter, 0, RpgOperationType.NoKey);
				nowAction = ActionType.Wait;
			}
		}

		private void DoBiAttackAction(BattleMaster battleMaster, Hunter hunter)
		{
			BattleRules rules = BattleRules.Instance;
			HunterStatus status = hunter.Status;
			int comboColumn = status.BiAttackIndex.Value1;
			int comboStep = status.BiAttackIndex.Value2;

			// A combo starts only when the hunter is at combo column 0; otherwise it returns to
			// Wait without attacking.
			if (nowAction == ActionType.OnBiAttack)
			{
				// 最初の攻撃のみ ---------------------
				if (comboColumn == 0)
				{
					// Integer Range excludes the upper bound. For example, npcBiAttackMin 2 and
					// GetMaxCombo 6 give a target count from 2 to 5.
					biAttackCount = UnityEngine.Random.Range(
						rules.npcBiAttackMin,
						// ↓ 現在のコンボのMax値 0 ~ 7(rules.npcBiAttackMax=6)コンボあたりとってくる想定
						status.BiAttackData.GetMaxCombo(comboColumn));
					nowAction = ActionType.BiAttack;
				}
				else
				{
					nowAction = ActionType.Wait;
				}
				// ---------------------

				return;
			}
			else if (comboStep < biAttackCount)
			{
				// Button 1 is pressed again each frame until the combo step reaches biAttackCount.
				DoAction(battleMaster, hunter, 1, RpgOperationType.Attack);
				return;
			}
			nowAction = ActionType.Wait;
		}

		private void DoSpAttackAction(BattleMaster battleMaster, Hunter hunter)
		{
			DoAction(battleMaster, hunter, 2, RpgOperationType.Attack);
			nowAction = ActionType.Wait;
		}

		private void DoGearBurstAction(BattleMaster battleMaster, Hunter hunter)
		{
			if(enableGBList.Count > 0)
			{
				// The list is the one filled by the last SelectAction, and integer Range excludes
				// Count, so the index is always valid.
				int index = UnityEngine.Random.Range(0, enableGBList.Count);
				// Gear buttons are 1-based; the GearBurst case of DecideAction subtracts 1 to get
				// the GearType back.
				DoAction(battleMaster, hunter, enableGBList[index] + 1, RpgOperationType.GearBurst);
			}
			nowAction = ActionType.Wait;
		}
	}
}
