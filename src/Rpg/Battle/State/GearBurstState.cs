/*
 * Runs a hunter through three burst sequences: a failed burst, a combined burst and a solo burst.
 * Each "Enter" method resets the shared fields, starts a motion and returns an exit delegate. The
 * matching per-frame method then moves the phase field forward as motions and cut-ins finish, and
 * finally switches the hunter to "OnIdle". The combined sequence works with other hunters through
 * the shared combine info for the gear type: entering registers the hunter as a joiner, the
 * invoker waits out the chant time and then closes membership. The received messages
 * OnInvokeCombineGearBurst and OnAbortCombineGearBurst set combineState, which the per-frame
 * method polls.
 */
using System;
using UnityEngine;

using Rpg.Battle;
using Rpg.Battle.Command;
using Rpg.Battle.Data;

namespace Rpg.Battle.State {
	public class GearBurstState {
		/// <summary>
		/// 合体禁聖の活性状態
		/// </summary>
		public enum CombineState : int {
			None = 0,
			Prepare = 1,
			Invoked = 2,
			Joined = 3
		}
		/// <summary>
		/// Step index of whichever sequence is running: the combined sequence uses 0, 1, 2, 4, 5
		/// and then the default branch, the solo one uses 0 to 2 and then the default branch.
		/// </summary>
		private int phase = 0;
		/// <summary>
		/// Damage multiplier passed to EntryGearBurstTask: 1 for solo, 2 on entering a combined
		/// burst, replaced by the invoke message for the invoker.
		/// </summary>
		private int multiple;
		/// <summary>
		/// One bit per hunter id, e.g. hunter id 3 gives 1u &lt;&lt; 3 = 8, so ids 0 to 31 map to
		/// distinct bits.
		/// </summary>
		private uint joinerMask = 0;
		/// <summary>
		/// Seconds of chant left, counted down by Time.deltaTime in phase 2 of the combined
		/// sequence.
		/// </summary>
		private float remainChantTime;
		private CombineState combineState;

		#region ミスったー
		/// <summary>
		/// Clears the hunter's capabilities and empties the gauge at once, then plays the miss
		/// motion; the returned exit delegate does nothing.
		/// </summary>
		public Action OnMissGearBurstEnter(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterStatus status = hunter.Status as HunterStatus;
			status.NowCapability = HunterStatus.Capability.None;
			status.SetBurstGauge(gearType, 0);
			hunter.ChangeMotion(battleMaster, "gearburst_miss", 1.0f, WrapMode.ClampForever);
			return delegate() {
			};
		}
		/// <summary>
		/// Polled every frame until the view reports no animation, then hands the hunter back to
		/// idle.
		/// </summary>
		public void OnMissGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterView view = hunter.View as HunterView;
			if (!view.IsAnimating) {
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
			}
		}
		#endregion
		#region 合体禁聖
		/// <summary>
		/// Unlike the solo burst, the gauge is not emptied here; only the invoker empties it, in
		/// phase 1.
		/// </summary>
		public Action OnCombineGearBurstEnter(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterStatus status = hunter.Status as HunterStatus;
			HunterView view = hunter.View as HunterView;
			status.NowCapability = HunterStatus.Capability.TargetNoDamage;
			
			phase = 0;
			multiple = 2;
			joinerMask = 1u << hunter.Id;
			remainChantTime = BattleRules.Instance.chantTimeForCombineGearBurst;
			combineState = CombineState.Prepare;

			hunter.ChangeMotion(battleMaster, "gearburst_01_A", 1.0f, WrapMode.ClampForever);
			if (view[gearType] != null) {
				view[gearType].ShowName(false);
				view[gearType].StartCutin(true);
			}
			EntryCombineGearBurst(battleMaster, hunter, gearType);

			return delegate() {
				status.NowActionPolicy = status.NowActionPolicy & ~HunterStatus.ActionPolicy.CombineGearBurstReady;
				BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
				if (combineInfo.invokerId == hunter.Id) {
					// ジョインに中断命令を送信
					foreach (int id in combineInfo.joinerIdList) {
						Hunter joiner = battleMaster.GetBattler(id) as Hunter;
						if (joiner != null) {
							joiner.SendMessage("OnAbortCombineGearBurst", new object[]{ battleMaster, joiner, gearType, hunter.Id});
						}
					}
					// Clearing comes after the loop because each receiver's abort check compares
					// against the invokerId stored in this info.
					combineInfo.Clear();
				}
				if (view[gearType] != null) {
					view[gearType].CombineTerm = 0.0f;
					if (view[gearType].IsCutin) {
						view[gearType].StartCutin(false);
					}
				}
			};
		}
		public void OnCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterStatus status = hunter.Status as HunterStatus;
			HunterView view = hunter.View as HunterView;

			// None means an abort was received, so the hunter leaves at once without finishing the
			// phases.
			if (combineState == CombineState.None) {
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			
			switch (phase) {
			case 0:
				if (!view.IsAnimating) {
					// Looped hold motion, so phase 1 waits on the cut-in rather than the motion.
					hunter.ChangeMotion(battleMaster, "gearburst_01_B_lp", 1.0f, WrapMode.Loop);
					phase = 1;
				}
				break;
			case 1:
				if (view[gearType] == null || !view[gearType].IsPlaying) {
					status.NowActionPolicy = status.NowActionPolicy | HunterStatus.ActionPolicy.CombineGearBurstReady;
					if (combineInfo.invokerId != hunter.Id) {
						// invoker以外はジョインする
						// ※invokerかジョインしか合体ゲージのコンテキストは生成されないのでnullチェックはしない
						phase = 4;
						goto case 4;
					}

					if (view[gearType] != null) {
						view[gearType].CombineTerm = 1.0f;
					}
					// Only the invoker pays the gauge cost; joiners reach case 4 before this line.
					status.SetBurstGauge(gearType, 0);
					phase = 2;
				}
				break;
			case 2:
				if (remainChantTime > 0.0f) {
					remainChantTime -= Time.deltaTime;
					if (view[gearType] != null) {
						BattleRules battleRules = BattleRules.Instance;
						// Drives the chant bar, e.g. a 3 s chant with 1.5 s left gives 0.5.
						view[gearType].CombineTerm = remainChantTime / battleRules.chantTimeForCombineGearBurst;
					}
					// ジョインのレディ完了を待つ
					if (battleMaster.Negotiator.IsHostPlayer) {
						foreach (Hunter joiner in battleMaster.HunterList) {
							if (joiner.Status.IsAlive) { // OnMatch前はnullがあるので死亡チェックをかける
								if (!combineInfo.joinerIdList.Contains(joiner.Id) || (joiner.Status.NowActionPolicy & HunterStatus.ActionPolicy.CombineGearBurstReady) == 0) {
									return;
								}
							}
						}
					} else {
						// Non-hosts wait until the invoke or abort message moves combineState out
						// of Prepare, or until the time runs out.
						if (combineState == CombineState.Prepare) {
							return;
						}
					}
				}
				
				// Only the host's invoker actually sends the close; other hunters just move on to
				// wait in phase 4.
				CloseCombineGearBurst(battleMaster, hunter, gearType);
				if (view[gearType] != null) {
					view[gearType].CombineTerm = 0.0f;
				}
				phase = 4;
				break;
			case 4:
				// 合体完了後、禁聖メッセージが来てないと極めて稀に矛盾が起こるようだ。
				if (combineState == CombineState.Prepare) {
					return;
				}
				if (view[gearType] != null) {
					view[gearType].StartCutin(false);
				}
				hunter.ChangeMotionCrossFade(battleMaster, "gearburst_01_C", 1.0f, 0.3f, WrapMode.ClampForever);

				// Only the invoker starts the burst task and its effect, using the multiple and
				// mask received in the invoke message; joiners only play the motion.
				if (combineState == CombineState.Invoked) {
					if (view[gearType] != null) {
						battleMaster.Effector.CutinCombineGearBurst(view[gearType].Name);
					}
					
					GearBurstUtils.EntryGearBurstTask(battleMaster, hunter, gearType, multiple, joinerMask);
					hunter.Effector.EffInvokeCombineGearBurst(battleMaster, hunter, gearType);
				}
				phase = 5;
				break;
			case 5:
				// Defence is given back once the gear's effect stops playing.
				if (view[gearType] == null || !view[gearType].IsPlaying) {
					status.NowCapability = HunterStatus.Capability.Defence;
					phase = 6;
				}
				break;
			default:
				if (!view.IsAnimating) {
					hunter.SetState(battleMaster, "OnIdle", new object[0]);
				}
				break;
			}
		}
		/// <summary>
		/// Ignores an abort whose sender is not the current invoker for this gear type; setting
		/// None makes the next frame go idle.
		/// </summary>
		public void OnAbortCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType, int invokerId) {
			BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			if (combineInfo.invokerId != invokerId) {
				return;
			}
			combineState = CombineState.None;	
		}
		public void OnInvokeCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType, int invokerId, int multiple, uint joinerMask) {
			if (invokerId == hunter.Id) {
				// invokerのステートは本来データ受取後にここには来ない
				combineState = CombineState.Invoked;
				this.multiple = multiple;
				this.joinerMask = joinerMask;
			} else {
				// joinerのステークは本来キャストスタート後にここには来ない
				combineState = CombineState.Joined;
			}
			// 合体禁聖に参加した数を保持（ジョインもインボーカも）
			HunterStatus hunterStatus = hunter.Status as HunterStatus;
			hunterStatus.JoinedCombineGearBurstNum++;
		}
		/// <summary>
		/// 合体禁聖に参加登録
		/// </summary>
		private void EntryCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			if (battleMaster.Negotiator.IsHostPlayer && combineInfo.invokerId < 0) {
				HunterCombineGearBurstEntry entry = battleMaster.Enqueue<HunterCombineGearBurstEntry>();
				entry.GearType = gearType;
				entry.InvokerId = hunter.Id;
				entry.Execute(battleMaster);
			}
			if (!combineInfo.joinerIdList.Contains(hunter.Id)) {
				combineInfo.joinerIdList.Add(hunter.Id);
			}
		}
		/// <summary>
		/// 合体禁聖の参加者確定
		/// </summary>
		private void CloseCombineGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			if (battleMaster.Negotiator.IsHostPlayer && hunter.Id == combineInfo.invokerId) {
				HunterCombineGearBurstClose entry = battleMaster.Enqueue<HunterCombineGearBurstClose>();
				entry.SetNowJoinList(gearType);
				entry.Execute(battleMaster);
			}
		}
		#endregion
		#region 通常禁聖
		/// <summary>
		/// Empties the gauge at entry and fires with multiple 1 and a mask holding only this
		/// hunter; the invoke counter only counts the player's own hunter.
		/// </summary>
		public Action OnGearBurstEnter(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterStatus status = hunter.Status as HunterStatus;
			HunterView view = hunter.View as HunterView;
			status.NowCapability = HunterStatus.Capability.TargetNoDamage;
			status.SetBurstGauge(gearType, 0);
			
			if (hunter.Status.IsMyOwn) {
				// ゲージマックスフラグログ
				BattleContext.Instance.InvokeGearBurstNum[(int)gearType]++;
			}
			phase = 0;
			multiple = 1;
			joinerMask = 1u << hunter.Id;
			hunter.ChangeMotion(battleMaster, "gearburst_01_A", 1.0f, WrapMode.ClampForever);
			if (view[gearType] != null) {
				view[gearType].ShowName(true);
				view[gearType].StartCutin(true);
			}
			TutorialEventHandler.Trigger(TutorialEventTrigger.GearBurst);


			// Stops the cut-in only if it is still showing when the state is left.
			return delegate() {
				if (view[gearType] != null && view[gearType].IsCutin) {
					view[gearType].StartCutin(false);
				}
			};
		}
		public void OnGearBurst(BattleMaster battleMaster, Hunter hunter, GearType gearType) {
			HunterStatus status = hunter.Status as HunterStatus;
			HunterView view = hunter.View as HunterView;
			
			switch (phase) {
			case 0:
				if (!view.IsAnimating) {
					// ClampForever here, unlike the looped hold in the combined burst, so phase 1
					// can wait for this motion to end before firing.
					hunter.ChangeMotion(battleMaster, "gearburst_01_B_lp", 1.0f, WrapMode.ClampForever);
					phase = 1;
				}
				break;
			case 1:
				if (!view.IsAnimating) {
					if (view[gearType] != null) {
						view[gearType].StartCutin(false);
					}

					GearBurstUtils.EntryGearBurstTask(battleMaster, hunter, gearType, multiple, joinerMask);
					hunter.ChangeMotion(battleMaster, "gearburst_01_C", 1.0f, WrapMode.ClampForever);
					hunter.Effector.EffInvokeGearBurst(battleMaster, hunter, gearType);
					phase = 2;
				}
				break;
			case 2:
				if (view[gearType] == null || !view[gearType].IsPlaying) {
					status.NowCapability = HunterStatus.Capability.Defence;
					phase = 3;
				}
				break;
			default:
				if (!view.IsAnimating) {
					hunter.SetState(battleMaster, "OnIdle", new object[0]);
				}
				break;
			}
		}
		#endregion
	}
}
