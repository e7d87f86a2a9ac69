/*
 * Implements the monster's common states as pairs of handlers, an Enter and a per-update method,
 * chosen through the state names passed to SetState. Each Enter sets Status.NowCapability, often
 * sets NowActionPolicy flags, and starts a motion. Many Enters return an Action that clears some
 * of those flags again when the state is left. Updates poll the view's animation or the monster's
 * conditions and move to "OnIdle", often via ResumeAction, which does nothing once the monster is
 * dead. ResetStatus is shared by most grounded states. Attack timing uses the hitCount and phase
 * fields from the base class, together with attackNo and isNotice here.
 */
using UnityEngine;
using System;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using DRAROTEC;
using Rpg.Battle;
using Simulation;


namespace Rpg.Battle.State
{
	/// <summary>
	/// モンスターの状態クラス。
	/// </summary>
	/// ステートマスターからシグナルコールされ、各シグナルに対応する動作を行う。
	public class MonsterState : MonsterStateBase
	{

		/// <summary>
		/// 攻撃番号
		/// </summary>
		private int attackNo;

		/// <summary>
		/// 攻撃連続判定のカウンタをクリアしません。
		/// </summary>
		private bool isNotice;

		/// <summary>
		/// The guild core I ds.
		/// </summary>
		private int[] guildCoreIDs = new int[] {
			1437350000,
			1437350100,
			1437350200,
			1437350300,
			1437350400,
			1437350500,
			1437350600
		};

		/// <summary>
		/// 初期待機のパッケージエンター
		/// </summary>
		///
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnIdleEnter( BattleMaster battleMaster, Monster monster )
		{
			// Idle entry doubles as the check for angry burst: a monster that is not already
			// Angry, with a gauge at or over angryGaugeMax, goes into burst instead of idling.
			var status = monster.Status;
			var rules = BattleRules.Instance;

			if ( monster.Condition.Check( Monster.ConditionFactor.Angry ) == false
			     && status.AngryRate >= rules.angryGaugeMax ) {
				monster.SetState( battleMaster, "OnAngryBurst" );
			} else {
				// 能力値。
				status.NowCapability = MonsterStatus.Capability.Attack
														| MonsterStatus.Capability.AttackInput;

				// An airborne monster keeps its current motion and status here. Only a grounded
				// one is reset and given the looping "idle".
				if ( status.IsGround == true ) {
					ResetStatus( monster );
					monster.ChangeMotion( battleMaster, "idle", null, 1.0f, WrapMode.Loop );
				}
			}

		}
		/// <summary>
		/// 初期待機を更新します。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnIdle( BattleMaster battleMaster, Monster monster )
		{
		}

		/// <summary>
		/// 攻撃のパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		/// <param name="actionParam">Action param.</param>
		public Action OnAttackEnter( BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam )
		{
			var status = monster.Status;
			var view = monster.View;

			// 能力値。
			status.NowCapability = MonsterStatus.Capability.Attack;

			/* 攻撃フラグをクリアさせます。 */
			isNotice = false;

			// The sequential motion must be set up before the timing below, which reads the same
			// action's motion lengths.
			InitSequentialMotion( battleMaster, monster, actionParam );


			/* ※攻撃系のアクションは、hit_infoの数に応じて
			   処理が回り攻撃のタイミングを決定している。
			   攻撃負け等を考慮して掴みの部位以外の攻撃モーション予約を
			   登録する　ここで。 */
			if ( actionParam.weakPoint == 0 && actionParam.hitInfos.Length > 0 ) {
				/* 最初の hit_info だけを参照する */
				var hitInfo = actionParam.GetHitInfo( 0 );

				var speed = actionParam.speed;

				// The predicted time to the first hit is the sum of "_a", "_b", "_b_lp" times
				// loopCount, and the part of "_c" up to hitInfo.frame at speed times timeScale.
				// For example, 0.5 + 0.4 + 0.3×2 + 0.2 gives 1.7.
				var time = view.CalcMotionTime( actionParam.name + "_a", speed )
                    + view.CalcMotionTime(actionParam.name + "_b", speed)
                    + view.CalcMotionTime(actionParam.name + "_b_lp", speed) * actionParam.loopCount
                    + view.CalcMotionTime(actionParam.name + "_c", speed * actionParam.timeScale, hitInfo.frame);

				// Only living hunters receive the early warning; this applies only to attacks
				// without a weakPoint that have hit infos.
				foreach ( var h in battleMaster.HunterList ) {
					if ( h.Status.IsAlive == false ) {
						continue;
					}
					h.SendMessage( "OnNoticeBeforeMonsterFirstAttack", new object[] {
                        time
                    } );
				}
			}


			// When the attack state ends, the monster's attack responses are cleared and each
			// living hunter is told the attack is over.
			return () => {

				monster.ClearAttackResponse();

				/* 攻撃終了通知を発行する。 */
				foreach ( var h in battleMaster.HunterList ) {

					if ( h.Status.IsAlive == false ) {
						continue;
					}

					h.SendMessage( "OnNoticeFinishMonsterAttack" );

				}
			};
		}

		/// <summary>
		/// 攻撃を更新します。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		/// <param name="actionParam">Action param.</param>
		public void OnAttack( BattleMaster battleMaster, Monster monster, SimJsonMonsterActionParamData actionParam )
		{

			var view = monster.View;


			if ( view.CurrentState != null ) {
				// The current frame comes from the clip time and frame rate, truncated to an int,
				// and is compared with each hit info's frame.
				var frame = (int)( view.CurrentState.time * view.CurrentState.clip.frameRate );

				switch ( phase ) {
				case 4:
				case 5:
					// hitCount selects the next hit info. Once it is past the last one,
					// GetHitInfo's null result skips all hit handling.
					var atk = actionParam.GetHitInfo( hitCount );

					if ( atk != null ) {

						// フレーム数後ステートが遷移します。
						if ( isNotice == false && atk.rate > 0 ) {

							/* 遅延時間を求めます。 */
							float delayTime = (float)( atk.frame - frame ) / view.CurrentState.clip.frameRate / view.NowSpeed;

							// The delay turns remaining frames into seconds. A hit at frame 30,
							// now at frame 18, 30 fps and speed 1.0 gives 12 / 30 / 1.0 = 0.4
							// seconds.
							foreach ( var h in battleMaster.HunterList ) {

								if ( h.Status.IsAlive == false ) {
									continue;
								}

								h.SendMessage( "OnNoticeBeforeMonsterAttack", new object[] {
                                    delayTime
                                } );

							}

							// Set so the warning for this hit is sent once rather than on every
							// update before it lands. It is cleared again after the hit.
							isNotice = true;
						}

						// One roulette seed is drawn per hit and shared by all hunters. attackNo
						// and hitCount then advance, so each hit info is judged once.
						if ( atk != null && frame >= atk.frame ) {
							var seed = battleMaster.Judgment.PlayRouletteWithSeed();

							foreach ( var h in battleMaster.HunterList ) {

								if ( h.Status.IsAlive == false ) {
									continue;
								}

								battleMaster.JudgeMonsterAttack( monster, h, atk, seed, attackNo, false );

							}
							attackNo++;
							hitCount++;
							isNotice = false;

							// Applied once per hit, not once per hunter.
							battleMaster.JudgeMonsterAffect( monster, atk );

						}
					}
					break;
				}
			}

			// Runs on every update, whether or not a motion state exists.
			monster.CheckCondGuardAction( battleMaster, actionParam, true );


			/* モーションが終了するまで繰りかえす */
			if ( PlaySequentialMotion( battleMaster, monster, actionParam ) == false ) {

				/* 初期待機に遷移する。 */
				monster.SetState( battleMaster, "OnIdle" );
			}

		}

		/// <summary>
		/// 死ぬのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnDeadEnter( BattleMaster battleMaster, Monster monster )
		{
			var e = monster.Effector;
			var status = monster.Status;

			// The ID is read up front so the death motion can be chosen below.
			var monsterID = status.Profile.monsterData.monsterId;

			/* 能力値。 */
			status.NowCapability = MonsterStatus.Capability.NonTarget;

			monster.ResetCondition();

			ResetStatus( monster );

			var motionName = "dead";

			// Monster IDs in guildCoreIDs use "dead2", and every other monster uses "dead".
			if ( guildCoreIDs.Exists( a => a == monsterID ) ) {
				motionName = "dead2";
			}

			// ClampForever holds the final frame, and the OnDead update never leaves the state.
			monster.ChangeMotionCrossFade( battleMaster, motionName, null, 1.0f, 0.3f, WrapMode.ClampForever );
			e.EffDead( battleMaster, monster );

		}

		/// <summary>
		/// 死ぬを更新します。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnDead( BattleMaster battleMaster, Monster monster )
		{

		}

		/// <summary>
		/// 怒るのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnAngryEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;

			status.NowCapability = MonsterStatus.Capability.Attack
														| MonsterStatus.Capability.TargetArmor;

			monster.ChangeMotionCrossFade( battleMaster, "angry", null, 1.0f, 0.3f, WrapMode.ClampForever );
			monster.Effector.EffAngry( battleMaster, monster );
		}

		/// <summary>
		/// 怒るを更新します。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="monster">Monster.</param>
		public void OnAngry( BattleMaster battleMaster, Monster monster )
		{
			// Waits for the "angry" motion to finish before returning to idle.
			if ( monster.View.IsAnimating ) {
				return;
			}

			monster.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// 怒りバーストのパッケージエンター。
		/// </summary>
		///
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		///
		public void OnAngryBurstEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;

			/* 能力値。 */
			status.NowCapability = MonsterStatus.Capability.Attack
														| MonsterStatus.Capability.TargetArmor;

			// A grounded monster is reset and plays "angry". An airborne one keeps its status and
			// plays "angry_under".
			if ( status.IsGround == true ) {
				ResetStatus( monster );
				monster.ChangeMotionCrossFade( battleMaster, "angry", null, 1.0f, 0.3f, WrapMode.ClampForever );
			} else {

				monster.ChangeMotionCrossFade( battleMaster, "angry_under", null, 1.0f, 0.3f, WrapMode.ClampForever );

			}

			monster.Effector.EffAngry( battleMaster, monster );
		}

		/// <summary>
		/// 怒りバーストを更新します。
		/// </summary>
		///
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		///
		public void OnAngryBurst( BattleMaster battleMaster, Monster monster )
		{
			if ( monster.View.IsAnimating ) {
				return;
			}

			var status = monster.Status;

			/* 前提：ビュー再生を行わない。ホストで判定を行なっている。 */
			if ( status.IsResponsible == true ) {

				var rules = BattleRules.Instance;
				// The command is queued only where IsResponsible is true, and its duration is
				// reduced by a passive-adjusted tolerance. For example, a defaultAngryTime of 30
				// and tolerance 20 give 30 × 80 × 0.01 = 24, while a tolerance of 100 gives 0.
				var cmd = battleMaster.Enqueue<MonsterAngryBurst>();

				int tolerance = monster.PassiveAbility.Affect( battleMaster, null, monster, 44, monster.AngryTolerance );
				cmd.AngryTime = rules.defaultAngryTime * ( 100 - tolerance ) * 0.01f;

			}

			// Grounded monsters go back to the looping idle motion; the state itself is not
			// changed here.
			if ( status.IsGround == true ) {
				monster.ChangeMotion( battleMaster, "idle", null, 1.0f, WrapMode.Loop );
			}

		}

		/// <summary>
		/// ダメージを受けたのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnDamagedEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;

			// 能力値。
			status.NowCapability = MonsterStatus.Capability.None;

			// NoCancelAction is set for the duration of the damage motion, and the exit action
			// removes only that flag.
			status.NowActionPolicy |= MonsterStatus.ActionPolicy.NoCancelAction;

			ResetStatus( monster );
			monster.ChangeMotion( battleMaster, "damage", null, 1.0f, WrapMode.ClampForever );

			return () => {
				status.NowActionPolicy &= ~( MonsterStatus.ActionPolicy.NoCancelAction );
			};
		}

		/// <summary>
		/// ダメージを受けたを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnDamaged( BattleMaster battleMaster, Monster monster )
		{
			if ( monster.View.IsAnimating ) {
				return;
			}

			monster.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// ダウンのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnDownEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			// The exit action clears only NoCancelAction; OrderRestart stays set after the down
			// ends.
			status.NowActionPolicy |= MonsterStatus.ActionPolicy.NoCancelAction
								| MonsterStatus.ActionPolicy.OrderRestart;

			ResetStatus( monster );
			InitTinyMotion( battleMaster, monster, "down" );

			return () => {
				status.NowActionPolicy &= ~( MonsterStatus.ActionPolicy.NoCancelAction );
			};
		}

		/// <summary>
		/// ダウンを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnDown( BattleMaster battleMaster, Monster monster )
		{
			// Resumes once the "down" tiny motion reports finished, passing no looping.
			if ( PlayTinyMotion( battleMaster, monster, "down", false ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// もがきのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnStruggleEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

			ResetStatus( monster );
			InitTinyMotion( battleMaster, monster, "struggle" );

			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.KeepStayTime
	            );
			};
		}

		/// <summary>
		/// もがきを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnStruggle( BattleMaster battleMaster, Monster monster )
		{
			// The motion keeps looping while the Struggle condition is active and is allowed to
			// finish once it clears, which then resumes the action.
			bool isLooping = monster.Condition.Check( Monster.ConditionFactor.Struggle );

			if ( PlayTinyMotion( battleMaster, monster, "struggle", isLooping ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// もがき抜けのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnStruggleOutEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

			ResetStatus( monster );

			InitTinyMotion( battleMaster, monster, "attack_sp_13" );

			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.KeepStayTime
	            );
			};
		}

		/// <summary>
		/// もがき抜けを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnStruggleOut( BattleMaster battleMaster, Monster monster )
		{
			// Update drives PlayTinyMotion with the "struggle" name, looping while StruggleOut
			// holds, although Enter started "attack_sp_13".
			bool isLooping = monster.Condition.Check( Monster.ConditionFactor.StruggleOut );

			if ( PlayTinyMotion( battleMaster, monster, "struggle", isLooping ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// スタンのパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnStunEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.NoCancelAction
								| MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

			ResetStatus( monster );
			InitTinyMotion( battleMaster, monster, "stun" );

			// The exit action removes NoCancelAction and KeepStayTime but leaves OrderRestart set.
			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.NoCancelAction
	                | MonsterStatus.ActionPolicy.KeepStayTime
	            );
			};
		}

		/// <summary>
		/// スタンを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnStun( BattleMaster battleMaster, Monster monster )
		{
			bool isLooping = monster.Condition.Check( Monster.ConditionFactor.Stun );

			if ( PlayTinyMotion( battleMaster, monster, "stun", isLooping ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// 炎のパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnFlamesEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

			ResetStatus( monster );
			monster.ChangeMotionCrossFade( battleMaster, "burn", null, 1.0f, 0.3f, WrapMode.Loop );

			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.KeepStayTime
	            );
			};
		}

		/// <summary>
		/// 炎を更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnFlames( BattleMaster battleMaster, Monster monster )
		{
			// Burning has no end motion: the state lasts exactly as long as the Flames condition.
			if ( monster.Condition.Check( Monster.ConditionFactor.Flames ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// 睡眠のパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnSleepEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

			ResetStatus( monster );
			InitTinyMotion( battleMaster, monster, "sleep" );

			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.KeepStayTime
	            );
			};
		}

		/// <summary>
		/// 睡眠を更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnSleep( BattleMaster battleMaster, Monster monster )
		{
			bool isLooping = monster.Condition.Check( Monster.ConditionFactor.Sleep );

			if ( PlayTinyMotion( battleMaster, monster, "sleep", isLooping ) == false ) {
				ResumeAction( battleMaster, monster );
			}
		}

		/// <summary>
		/// 氷結のパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnFreezeEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			status.NowCapability = MonsterStatus.Capability.TargetArmor;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderRestart
								| MonsterStatus.ActionPolicy.KeepStayTime;

            // Only an airborne monster is reset to the grounded idle pose before the freeze, so it
            // does not stay paused in mid-air.
            if ( status.IsGround == false )
            {
                ResetStatus( monster );
                monster.ChangeMotion( battleMaster, "idle", null, 1.0f, WrapMode.Loop );
            }

			/* モーションを止める。 */
			monster.View.Pause();

			// The exit action must resume the view; otherwise the monster would stay paused after
			// the freeze ends.
			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.KeepStayTime
	            );

				/* モーションを動かす。 */
				monster.View.Resume();
			};
		}

		/// <summary>
		/// 氷結を更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnFreeze( BattleMaster battleMaster, Monster monster )
		{
		}

		/// <summary>
		/// 逃亡のパッケージエンター。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public Action OnEscapeEnter( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;
			// While escaping, the monster is set to TargetNoDamage and the escape phase is marked
			// Escaping.
			status.NowCapability = MonsterStatus.Capability.TargetNoDamage;

			status.NowActionPolicy |= MonsterStatus.ActionPolicy.NoCancelAction;

			status.CommonStatus.NowEscapePhase = MonsterCommonStatus.EscapePhase.Escaping;
			monster.ChangeMotion( battleMaster, "runaway", null, 1.0f, WrapMode.ClampForever );

			return () => {
				status.NowActionPolicy &= ~(
	                MonsterStatus.ActionPolicy.NoCancelAction
	            );
			};
		}

		/// <summary>
		/// 逃亡を更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnEscape( BattleMaster battleMaster, Monster monster )
		{
			var status = monster.Status;

			// Once "runaway" stops animating, the phase becomes Escaped. Later updates see Escaped
			// and do nothing.
			if ( status.CommonStatus.NowEscapePhase != MonsterCommonStatus.EscapePhase.Escaped ) {

				if ( monster.View.IsAnimating == true ) {
					return;
				}

				status.CommonStatus.NowEscapePhase = MonsterCommonStatus.EscapePhase.Escaped;
			}

		}

		/// <summary>
		/// 病気を更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnSick( BattleMaster battleMaster, Monster monster )
		{
			// The monster stays in the sick state while the Sick condition holds and goes idle
			// once it clears. OnFever works the same way with Fever.
			if ( monster.Condition.Check( Monster.ConditionFactor.Sick ) == true ) {
				return;
			}

			monster.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// ごきげんタイムを更新します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		public void OnFever( BattleMaster battleMaster, Monster monster )
		{
			if ( monster.Condition.Check( Monster.ConditionFactor.Fever ) == true ) {
				return;
			}

			monster.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// ステータスを初期化します。
		/// </summary>
		/// <param name="monster">モンスター。</param>
		private void ResetStatus( Monster monster )
		{
			// Puts SubAction, IsGround and IsHitAttack back to their grounded defaults and hides
			// the break parts.
			var status = monster.Status;

			status.SubAction = 0;
			status.IsGround = true;
			status.IsHitAttack = true;

			/* ブレイク部位非表示 */
			monster.View.HideWeakPoint();
		}

		/// <summary>
		/// アクションを再開します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		/// <param name="monster">モンスター。</param>
		private void ResumeAction( BattleMaster battleMaster, Monster monster )
		{
			// A dead monster is left in its current state rather than being pulled into idle.
			if ( monster.Status.IsAlive == false ) {
				return;
			}

			/* 初期待機に遷移する。 */
			monster.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// 捕まっているハンターを逃します。
		/// </summary>
		/// <param name="battleMaster">バトルマスター。</param>
		private void EscapeHunters( BattleMaster battleMaster )
		{
			// Releases every living hunter whose IsCaptured flag is still set.
			foreach ( Hunter h in battleMaster.HunterList ) {
				if ( h.Status.IsAlive == true && h.Status.IsCaptured == true ) {
					h.SetState( battleMaster, "OnCapturedEscape" );
				}
			}
		}
	}
}
