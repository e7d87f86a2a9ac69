/*
 * Runs the battle tutorial's scenario commands by mapping each command name to a handler that
 * drives BattleMaster, the tutorial UI and TutorialFlag. Procedure picks a handler by the line's
 * first word; handlers read the line back from this.args[0], take parameters from index 1, and
 * call Done to finish. BattleTrigger and BattleExit span several calls through phase. While a
 * BattleTrigger waits, onTrigger_ resumes the script on the awaited trigger or jumps to a
 * registered interrupt's label. OnDestroy unsubscribes and, for a top-level procedure, clears
 * every tutorial flag and resumes the battle.
 */
using UnityEngine;
using DRAROTEC;
using Rpg;
using Simulation;
using Rpg.Battle.Data;
using System;
using System.Collections.Generic;

namespace Rpg.Battle
{
	/// <summary>
	/// チュートリアル専用シナリオコマンドプロシージャ
	/// </summary>
	public class TutorialScenarioProcedure : SimScenarioProcedure
	{

		/// ========================================
        private bool triggerd_ = false;
		/// <summary>
		/// The trigger the current BattleTrigger waits for, or None when nothing is awaited.
		/// triggerd_ turns true when it or an interrupt fires.
		/// </summary>
		private TutorialEventTrigger trigger_;

        private BattleMaster battleMaster_ = null;
        /// <summary>
        /// True for a nested procedure: OnDestroy then leaves the tutorial flags and the battle
        /// pause state as they are.
        /// </summary>
        private bool isSubroutine_ = false;

		// 割り込みする情報
		private class InterruptInfo
		{
			public TutorialEventTrigger trigger;
			public string label;
		}
		/// <summary>
		/// Kept in the order added; onTrigger_ follows the first entry whose trigger matches, and
		/// duplicate entries are allowed.
		/// </summary>
		private List<InterruptInfo>	interrupts_ = new List<InterruptInfo>();
		/// <summary>
		/// Dictionary.Add throws on a repeated key, so every name registered in the constructor
		/// must be distinct.
		/// </summary>
		private Dictionary<string, System.Action> funcs_ = new Dictionary<string, System.Action>();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TutorialScenarioProcedure(SimScenarioExecuter executer, BattleMaster battleMaster, bool isSubroutine = false) : base(executer)
        {
            battleMaster_ = battleMaster;
            isSubroutine_ = isSubroutine;

			funcs_.Add("BattleTrigger", cmdBattleTrigger);
            funcs_.Add("BattlePause", cmdBattlePause);
            funcs_.Add("BattleResume" , cmdBattleResume);
            funcs_.Add("BattleExit", cmdBattleExit);
            funcs_.Add("BattleTutorialButton", cmdBattleTutorialButton);
            funcs_.Add("BattleAIMonsterActivityOff", cmdBattleAIMonsterActivityOff);
            funcs_.Add("BattleAIMonsterActivityOn", cmdBattleAIMonsterActivityOn);
            funcs_.Add("BattleNoDamage", cmdBattleNoDamage);
            funcs_.Add("BattleNoDamageOff", cmdBattleNoDamageOff);
            funcs_.Add("BattleNoDead", cmdBattleNoDead);
            funcs_.Add("BattleArrowShow", cmdBattleArrowShow);
            funcs_.Add("BattleArrowHide", cmdBattleArrowHide);
            funcs_.Add("BattleArrowClear", cmdBattleArrowClear);
            funcs_.Add("BattleAreaShow", cmdBattleAreaShow);
            funcs_.Add("BattleAreaHide", cmdBattleAreaHide);
            funcs_.Add("BattleAreaClear", cmdBattleAreaClear);
            funcs_.Add("BattleLongTapShow", cmdBattleLongTapShow);
            funcs_.Add("BattleLongTapHide", cmdBattleLongTapHide);
            funcs_.Add("BattleLongTapClear", cmdBattleLongTapClear);
            funcs_.Add("BattleButtonClearAll", cmdBattleButtonClearAll);
            funcs_.Add("BattleShowRetire", cmdBattleShowRetire);
            funcs_.Add("BattleGearBurstMax", cmdBattleGearBurstMax);
            funcs_.Add("BattleInfinityCounterOn", cmdBattleInfinityCounterOn);
            funcs_.Add("BattleInfinityCounterOff", cmdBattleInfinityCounterOff);
            funcs_.Add("BattleForceHoldingOn", cmdBattleForceHoldingOn);
            funcs_.Add("BattleForceHoldingOff", cmdBattleForceHoldingOff);
            funcs_.Add("BattleSuddenAttack", cmdBattleSuddenAttack);
            funcs_.Add("BattleSuddenAttackOff", cmdBattleSuddenAttackOff);
			funcs_.Add("BattleAddInterrupt", cmdBattleAddInterrupt);
			funcs_.Add("BattleRemoveInterrupt", cmdBattleRemoveInterrupt);
            funcs_.Add("BattleZeroStun", cmdBattleZeroStun);
            funcs_.Add("BattleDeactivePoison", cmdBattleDeactivePoison);
            funcs_.Add("BattleMaxCombo3On", cmdBattleMaxCombo3On);
            funcs_.Add("BattleMaxCombo3Off", cmdBattleMaxCombo3Off);
            funcs_.Add("BattleCannonLimit", cmdCannonLimit);
            funcs_.Add("BattleDisableCannon", cmdBattleDisableCannon);
            funcs_.Add("BattleEnableCannon", cmdBattleEnableCannon);
            funcs_.Add("BattleCannonPerfectOn", cmdBattleCannonPerfectOn);
            funcs_.Add("BattleCannonPerfectOff", cmdBattleCannonPerfectOff);
            funcs_.Add("BattleCannonOnce", cmdBattleCannonOnce);
            funcs_.Add("BattleCheckWeaponGimmickLevel", cmdBattleCheckWeaponGimmickLevel);
        }

		/// <summary>
		/// 破棄時にバトル時間再開フラグをセット
		/// </summary>
        protected override void OnDestroy()
        {
            // リスナー削除
            removeTrigger_();

            // The removeTrigger_ call above also runs when no listener was added, since removing a
            // delegate that was never subscribed has no effect.
            if( isSubroutine_ == false )
            { 
                // フラグのクリア
                TutorialFlag.ClearFlag();            
                //バトルストップ解除
                battleMaster_.Resume();
            }
            
            base.OnDestroy();
        }

		/// <summary>
		/// シナリオコマンドシーケンス
		/// </summary>
        public override SysCommandRequest Procedure(string[] line)
        {
			System.Action action;
			// A name that is not in funcs_ returns null, so this procedure does not take the line.
			if (funcs_.TryGetValue(line[ 0 ], out action))
			{
				return Command(action , line );
			}
			return null;
        }

        // トリガーコマンド
		public void cmdBattleTrigger()
		{
			string[] args = ( string[] )this.args[ 0 ];
			switch (phase)
			{
			// Phase 0 parses the trigger name (Enum.Parse is case-sensitive here) and subscribes.
			// An unknown name logs an error and finishes at once, so the script does not wait.
			case 0:
				{
					// フォーマット間違ってたら無視
					TutorialEventTrigger trigger;
					try
					{
						trigger = (TutorialEventTrigger)Enum.Parse(typeof(TutorialEventTrigger), args[1]);
					}
					catch (Exception)
					{
						SysDebug.LogError("Unknown Enum '{0}'",args[1]);
						Done();
						break;
					}

					addTrigger_(trigger);
					++phase;
				}break;

			// Each call made before the trigger arrives returns without Done, keeping the script
			// on this command. onTrigger_ calls ExecuteCommand so this branch runs again with
			// triggerd_ set.
			case 1:
				// トリガーされなければ続行しない
                if (!triggerd_)
				{
					break;
				}

				// リスナー削除
				removeTrigger_();
				Done();
				break;
			}
		}
		private void addTrigger_(TutorialEventTrigger trigger)
		{
			// Subscribing only here means onTrigger_, and with it every interrupt, listens only
			// while a BattleTrigger waits. Interrupts added at other times stay stored until a
			// later wait.
			TutorialEventHandler.onTrigger += onTrigger_;
			trigger_ = trigger;
			triggerd_ = false;
		}
		private void removeTrigger_()
		{
			// Resetting both fields lets the next BattleTrigger start fresh.
			TutorialEventHandler.onTrigger -= onTrigger_;
			trigger_ = TutorialEventTrigger.None;
			triggerd_ = false;
		}
		private void onTrigger_(TutorialEventTrigger trigger)
		{
			// TriggerCommand
			if (trigger_ == trigger)
			{
				// Clearing trigger_ first means a repeat of the same event goes to the interrupt
				// branch instead of resuming the command a second time.
				trigger_ = TutorialEventTrigger.None;
                triggerd_ = true;
				ExecuteCommand();           // BattleTrigger自体が処理を止めてるので強制的に動かす
                executer.ExecuteCommand();  // 次のコマンドがあればそれが動く
                return;
            }
			else
			{ // Interrupt!!
				// Only the first matching interrupt is followed. triggerd_ is also set, so a
				// pending BattleTrigger passes phase 1 and unsubscribes if it runs again.
				foreach (var interrupt in interrupts_) {
					if (interrupt.trigger == trigger)
					{
						// 割り込みタグに飛ばす
						triggerd_ = true;
						executer.Goto(interrupt.label);
						break;
					}
				}
			}
		}

		// 割り込みコマンド
		public void cmdBattleAddInterrupt()
		{
			// args[1] is the trigger name and args[2] the label to jump to. An unknown trigger
			// name registers nothing.
			string[] args = ( string[] )this.args[ 0 ];

			TutorialEventTrigger trigger;
			try
			{
				trigger = (TutorialEventTrigger)Enum.Parse(typeof(TutorialEventTrigger), args[1]);
			}
			catch (Exception)
			{
				SysDebug.LogError("Unknown Enum '{0}'",args[1]);
				Done();
				return;
			}
			string labelName = args[2];

			interrupts_.Add(new InterruptInfo(){trigger = trigger, label = labelName});
			Done();
		}

        // 割り込み解除コマンド
		public void cmdBattleRemoveInterrupt()
		{
			// Drops every registered interrupt at once; no single entry can be removed.
			interrupts_.Clear();
			Done();
		}

		// バトルストップコマンド
        public void cmdBattlePause()
        {
            battleMaster_.Pause();
            Done();
        }

		// バトルストップ解除コマンド
		public void cmdBattleResume()
		{
			battleMaster_.Resume();
			Done();
		}

        // バトル終了
        public void cmdBattleExit()
        {
            switch (phase)
            {
            case 0:
                // Phase 0 starts a 0.2 second fade to black. The command finishes only on its next
                // run, which retires from the battle.
                WaitSequence(new SysSeqFadeBlack(0.2f));
                ++phase;
                break;

            case 1:
                battleMaster_.Retire();
                Done();
                break;
            }
        }

        // チュートリアル画面ボタン状態更新
        public void cmdBattleTutorialButton()
        {
            string[] args = (string[])this.args[0];

            TutorialSituation trigger;
            try
            {
                // args[1] names a TutorialSituation; a name that fails to parse is logged and the
                // button situation stays as it was.
                trigger = (TutorialSituation)Enum.Parse(typeof(TutorialSituation), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }

            TutorialButtonControl.SetSituation(trigger);
            Done();
        }

        // モンスターの行動停止
        public void cmdBattleAIMonsterActivityOff()
        {
            TutorialFlag.SetFlag(TutorialFlagType.AIMonsterActivityOff, true);
            Done();
        }

        // モンスターの行動開始
        public void cmdBattleAIMonsterActivityOn()
        {
            TutorialFlag.SetFlag(TutorialFlagType.AIMonsterActivityOff, false);
            Done();
        }

        // ダメージを受けない
        public void cmdBattleNoDamage()
        {
            // Sets both the hunter-side and the monster-side no-damage flags; cmdBattleNoDamageOff
            // clears the same pair.
            TutorialFlag.SetFlag(TutorialFlagType.NoDamage, true);
            TutorialFlag.SetFlag(TutorialFlagType.MonsterNoDamage, true);
            Done();
        }

        // ダメージを受けない設定を解除
        public void cmdBattleNoDamageOff()
        {
            TutorialFlag.SetFlag(TutorialFlagType.NoDamage, false);
            TutorialFlag.SetFlag(TutorialFlagType.MonsterNoDamage, false);
            Done();
        }

        // 死ななくする
        public void cmdBattleNoDead()
        {
            // No command here turns this flag off. It stays set until a top-level procedure's
            // OnDestroy clears every flag.
            TutorialFlag.SetFlag(TutorialFlagType.HunterNoDead, true);
            Done();
        }

        // ギアゲージ最大
        public void cmdBattleGearBurstMax()
        {
            foreach (var hunter in battleMaster_.HunterList)
            {
                var hunterStatus = hunter.Status;
                // Only statuses marked IsMyOwn are filled, with each of the four gear gauges set
                // to its own capacity.
                if (hunterStatus.IsMyOwn)
                {
                    hunterStatus.SetBurstGauge(GearType.Weapon, hunterStatus.GetBurstCapacity(GearType.Weapon));
                    hunterStatus.SetBurstGauge(GearType.Helmet, hunterStatus.GetBurstCapacity(GearType.Helmet));
                    hunterStatus.SetBurstGauge(GearType.Armor, hunterStatus.GetBurstCapacity(GearType.Armor));
                    hunterStatus.SetBurstGauge(GearType.Gauntlet, hunterStatus.GetBurstCapacity(GearType.Gauntlet));
                }
            }
            Done();
        }

        // UIに矢印表示
        public void cmdBattleArrowShow()
        {
            string[] args = (string[])this.args[0];

            // enum
            TutorialArrowTarget targetType;
            // The arrow, area and long-tap show and hide commands all follow this pattern: parse
            // args[1] as a target, and on an unknown name log the error and skip the UI call.
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }
            RpgUIManager.tutorialArrowCtrl.Show(targetType);
            Done();
        }

        // UIに矢印非表示
        public void cmdBattleArrowHide()
        {
            string[] args = (string[])this.args[0];

            // enum 
            TutorialArrowTarget targetType;
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }

            RpgUIManager.tutorialArrowCtrl.Hide(targetType);
            Done();
        }

        // UIの矢印消去
        public void cmdBattleArrowClear()
        {
            RpgUIManager.tutorialArrowCtrl.Clear();
            Done();
        }

        // UIに四角形表示
        public void cmdBattleAreaShow()
        {
            string[] args = (string[])this.args[0];

            // enum
            TutorialArrowTarget targetType;
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }
            RpgUIManager.tutorialArrowCtrl.ShowArea(targetType);
            Done();
        }

        // UIに四角形非表示
        public void cmdBattleAreaHide()
        {
            string[] args = (string[])this.args[0];

            // enum 
            TutorialArrowTarget targetType;
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }

            RpgUIManager.tutorialArrowCtrl.HideArea(targetType);
            Done();
        }

        // UIの四角形消去
        public void cmdBattleAreaClear()
        {
            RpgUIManager.tutorialArrowCtrl.ClearArea();
            Done();
        }

        // UIに長押し表示
        public void cmdBattleLongTapShow()
        {
            string[] args = (string[])this.args[0];

            // enum
            TutorialArrowTarget targetType;
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }
            RpgUIManager.tutorialArrowCtrl.ShowLongTap(targetType);

            Done();
        }

        // UIに長押し非表示
        public void cmdBattleLongTapHide()
        {
            string[] args = (string[])this.args[0];

            // enum 
            TutorialArrowTarget targetType;
            try
            {
                targetType = (TutorialArrowTarget)Enum.Parse(typeof(TutorialArrowTarget), args[1]);
            }
            catch (Exception)
            {
                SysDebug.LogError("Unknown Enum '{0}'", args[1]);
                Done();
                return;
            }

            RpgUIManager.tutorialArrowCtrl.HideLongTap(targetType);
            Done();
        }

        // UIの長押し消去
        public void cmdBattleLongTapClear()
        {
            RpgUIManager.tutorialArrowCtrl.ClearLongTap();
            Done();
        }

        // UIのチュートリアル要素表示を全消去
        public void cmdBattleButtonClearAll()
        {
            // Resets all four kinds of tutorial guidance at once: the button situation, the
            // arrows, the areas and the long-tap marks.
            TutorialButtonControl.SetSituation(TutorialSituation.None);
            RpgUIManager.tutorialArrowCtrl.Clear();
            RpgUIManager.tutorialArrowCtrl.ClearArea();
            RpgUIManager.tutorialArrowCtrl.ClearLongTap();
            Done();
        }

        // 終了ボタンを表示する
        public void cmdBattleShowRetire()
        {
            RpgUIManager.tutorialArrowCtrl.ShowRetire();
            Done();
        }

        // 無限カウンターオン
        public void cmdBattleInfinityCounterOn()
        {
            TutorialFlag.SetFlag(TutorialFlagType.InfinityCounter, true);
            Done();
        }
        // 無限カウンターオフ
        public void cmdBattleInfinityCounterOff()
        {
            TutorialFlag.SetFlag(TutorialFlagType.InfinityCounter, false);
            Done();
        }

        // スティックを離しても一定方向に動き続けるモード
        public void cmdBattleForceHoldingOn()
        {
            TutorialFlag.SetFlag(TutorialFlagType.ForceHolding, true);
            Done();
        }
        public void cmdBattleForceHoldingOff()
        {
            TutorialFlag.SetFlag(TutorialFlagType.ForceHolding, false);
            Done();
        }

        public void cmdBattleSuddenAttack()
        {
            TutorialFlag.SetFlag(TutorialFlagType.MonsterSuddenAttack, true);
            Done();
        }

        public void cmdBattleSuddenAttackOff()
        {
            TutorialFlag.SetFlag(TutorialFlagType.MonsterSuddenAttack, false);
            Done();
        }

        public void cmdBattleZeroStun()
        {
            //モンスターのスタン受けにおける計算結果が0になるようにする。
            battleMaster_.MonsterCommon.StunRate = 0;

            // The stage info's Stun value is zeroed along with the monsters' shared StunRate.
            RpgUIManager.stageInfo.Stun = 0;

            Done();
        }

        public void cmdBattleDeactivePoison()
        {
            foreach (var monster in battleMaster_.MonsterList)
            {
                // Poison is deactivated only on the monsters in the list at this moment.
                monster.Condition.Deactivate(Monster.ConditionFactor.Poison);
            }
            Done();
        }

        // 強攻を使用可能にする
        public void cmdBattleMaxCombo3On()
        {
            TutorialFlag.SetFlag(TutorialFlagType.MaxCombo3, true);
            Done();
        }
        // 強攻を使用可能にする設定をリセット
        public void cmdBattleMaxCombo3Off()
        {
            TutorialFlag.ResetFlag(TutorialFlagType.MaxCombo3);
            Done();
        }

        public void cmdCannonLimit()
        {
            string[] args = (string[])this.args[0];

            // "1" or "2" sets exactly one limit flag and clears the other; any other value, such
            // as "0", clears both.
            TutorialFlag.SetFlag(TutorialFlagType.CannonLimit1, args[1] == "1");
            TutorialFlag.SetFlag(TutorialFlagType.CannonLimit2, args[1] == "2");

            Done();
        }

        public void cmdBattleDisableCannon()
        {
            TutorialFlag.SetFlag(TutorialFlagType.DisableCannon, true);
            Done();
        }
        public void cmdBattleEnableCannon()
        {
            TutorialFlag.ResetFlag(TutorialFlagType.DisableCannon);
            Done();
        }

        // 大砲パーフェクト弾オン
        public void cmdBattleCannonPerfectOn()
        {
            TutorialFlag.SetFlag(TutorialFlagType.CannonPerfect, true);
            Done();
        }
        // 大砲パーフェクト弾オフ
        public void cmdBattleCannonPerfectOff()
        {
            TutorialFlag.ResetFlag(TutorialFlagType.CannonPerfect);
            Done();
        }

        public void cmdBattleCannonOnce()
        {
            // Like HunterNoDead, this flag has no Off command here and is cleared only by
            // TutorialFlag.ClearFlag.
            TutorialFlag.SetFlag(TutorialFlagType.CannonOnce, true);
            Done();
        }

        public void cmdBattleCheckWeaponGimmickLevel()
        {
            string[] args = (string[])this.args[0];
            string label = args[1];
            // int.Parse throws a FormatException when the third argument is not a whole number.
            int checkLevel = int.Parse( args[ 2 ] );

            Hunter hunter = battleMaster_.MyOwnHunter; // 現在動かしているハンター

            if (hunter != null)
            {
                // Jumps when the hunter's level is below checkLevel: level 1 against checkLevel 2
                // jumps, level 2 does not. With no current hunter the script simply continues.
                if (hunter.Status.WeaponGimmickLevel < checkLevel)
                {
                    executer.Goto(label);
                }
            }


            // Done runs after Goto as well, so this command finishes whether or not a jump was
            // made.
            Done();
        }

    }
}
