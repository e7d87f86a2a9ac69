/*
 * Runs the gunslinger's cannon special attack as a timing minigame driven by the hunter state
 * machine. OnSequenceEnter resets the per-sequence fields, caps the shot count and starts the
 * aiming motion. OnSequence is then called each frame: while actionType is Idle, DoFire shrinks
 * the cursor rings and CheckNextAction grades the current shot; after a result arrives,
 * DidCallFire plays the shot and deals its hits. OnSequenceResult receives a graded shot, records
 * it and picks the follow-up motion, which moves the loop out of the aiming phase. AttackGrade on
 * the hunter status is the shared index of the current shot across all these methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Rpg.Battle.Effector;
using Simulation;

namespace Rpg.Battle.State
{
	public class GunslingerCannonMode : IGunslingerMode
	{
		GunslingerView gunslingerView;
		/// <summary>
		/// Number of shots in this sequence; once AttackGrade reaches it, DidCallFire reports the
		/// sequence finished.
		/// </summary>
		int spMaxAttackCount;
		/// <summary>
		/// Idle means the aiming phase, in which OnSequence runs DoFire; any other value is the
		/// shot motion chosen by OnSequenceResult.
		/// </summary>
		BiAttackData.ActionType actionType;
		/// <summary>
		/// Seconds since InitSequence. Nothing in this class resets it between shots, so every ring
		/// shrinks on the same clock.
		/// </summary>
		float passTime;
		/// <summary>
		/// Damage percentage from the last graded shot, applied in HitDamage; DidCallFire zeroes it
		/// before the next shot.
		/// </summary>
		int tmDamageRate;
		/// <summary>
		/// Set when the last allowed shot is graded; it switches DidCallFire to the frame-timed
		/// finishing path.
		/// </summary>
		bool isAtkFinish;
		/// <summary>
		/// Scripted results for an NPC, indexed by AttackGrade and compared in DoFire.
		/// </summary>
		int[] npcFixResults;
		/// <summary>
		/// Added to each ring's sightScale, widening the target ring that rate is measured against.
		/// </summary>
		float sightUp;
		/// <summary>
		/// Ensures the all-critical bonus is checked only once per sequence.
		/// </summary>
		bool allCriticalAffect;
		float timeScale = 1f;
		/// <summary>
		/// Highest grade for which the CannonTiming tutorial event has fired, so it fires at most
		/// once per shot.
		/// </summary>
		int prevGrade = -1;
		/// <summary>
		/// Grade of every shot so far, used for the all-critical bonus.
		/// </summary>
		List<GunslingerAttackState.Result> cannonResult = new List<GunslingerAttackState.Result>();

		/// <summary>
		/// Where the shrinking cursor sits relative to the target ring: outside (rate &gt; 1),
		/// inside (0 &lt; rate ≤ 1), or fully shrunk (rate ≤ 0).
		/// </summary>
		enum CheckTiming
		{
			FrameIn,
			FrameOut,
			TimeOver,
		}

		public GunslingerAttackState State { get; set; }
		public bool NpcWait { get; set; }

		/// <summary>
		/// Marks the shared state as cannon mode. Only the hunter's own client gets a
		/// GunslingerView here, adding one if it is missing.
		/// </summary>
		public GunslingerCannonMode( GunslingerAttackState state, Hunter hunter )
		{
			State = state;
			State.GunMode = GunslingerAttackState.Mode.Cannon;

			if( hunter.Status.IsMyOwn )
			{
                gunslingerView = hunter.View.gameObject.GetComponent<GunslingerView>();
                if (gunslingerView == null)
                {
                    gunslingerView = hunter.View.gameObject.AddComponent<GunslingerView>();
                }

                gunslingerView.Mode = GunslingerAttackState.Mode.Cannon;
            }
		}

		/// <summary>
		/// Returns OnSequenceEnterFinished as the callback that clears IsSpAttack and hides the
		/// target. If the first combo has no parameters, the hunter goes idle straight away.
		/// </summary>
		public Action OnSequenceEnter( BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex, bool isNpc, int[] atkResults )
		{
			// Counts this special attack for the current combo, but only when the combo index is
			// in range.
			if( hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount )
			{
				++hunter.Status.ComboSpAttackCount[hunter.Status._comboCount];
			}

			NpcWait = isNpc;
			npcFixResults = atkResults;
			CannonCustomData cannonData = HunterData.Instance.cannonData;
			var status = hunter.Status;

			var biAttack = status.BiAttackData;
			var firstComboData = biAttack.GetCombo( biAttackIndex );
			var biAttackParam = firstComboData != null ? status.BiAttackData.GetParam( firstComboData.actionType ) : null;
			if( biAttackParam == null )
			{
				hunter.SetState( battleMaster, "OnIdle" );
				return OnSequenceEnterFinished;
			}

            status.BiAttackIndex	= biAttackIndex;
            status.AttackGrade		= 0;

            prevGrade = -1;
            allCriticalAffect = false;
            cannonResult.Clear();

			// The option is chosen by FirstComboCount and supplies the special-attack damage, stun
			// and anger percentages read by HitDamage.
			var optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
			State.SpDamageRate = optionInfo.spDamageRate;
			State.SpStunRate = optionInfo.spStunRate;
			State.SpAngryRate = optionInfo.spAngryRate;

			// The shot count cannot exceed the number of timing entries, and it is 0 when there is
			// no cannon data.
			spMaxAttackCount = Mathf.Min(optionInfo.extraParam1,cannonData != null ? cannonData.CannonTimingInfoNum : 0);
            State.IsSpAttack = true;
            
            isAtkFinish = false;

            if (TutorialFlag.GetFlag(TutorialFlagType.CannonLimit1))
			{
				spMaxAttackCount = 1;
			}

			// Checked after CannonLimit1, so CannonLimit2 wins when both flags are set.
			if( TutorialFlag.GetFlag( TutorialFlagType.CannonLimit2 ) )
			{
				spMaxAttackCount = 2;
			}

			int almaChange = hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, 108, 176 );
			if( almaChange > 0 )
			{
				// Only assigned when the ability returns a positive value; for example, 5 gives a
				// sightUp of 0.5.
				sightUp = almaChange / 10.0f;
			}
			
			actionType = BiAttackData.ActionType.Idle;

			// The view is fetched again here instead of reusing the constructor's, so it may be
			// null and every use below checks for that.
			gunslingerView = hunter.View.GetComponent<GunslingerView>();
			if ( gunslingerView != null )
			{
				if( cannonData != null )
				{
					gunslingerView.InitScales(cannonData.cannonTimingList);
				}
				gunslingerView.ShowTarget();
			}

			InitSequence( hunter, cannonData != null ? cannonData.GetCannonTimingInfo( 0 ) : null );
			
			timeScale = 1f;

			// SpeedUp multiplies both the animation speed and the cursor's acceleration in DoFire.
			if ( biAttackParam.specialType == BiAttackData.SpecialType.SpeedUp )
			{
				timeScale *= optionInfo.optionParam;
			}
			
			hunter.ChangeMotion( battleMaster, biAttackParam.name, biAttackParam.speed * timeScale, WrapMode.ClampForever );

			return OnSequenceEnterFinished;
		}

		/// <summary>
		/// With no cannon data the hunter goes idle at once. Otherwise it aims until graded, then
		/// plays shots until DidCallFire returns true.
		/// </summary>
		public void OnSequence( BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex, bool isNpc, int[] atkResults )
		{
			CannonCustomData cannonData = HunterData.Instance.cannonData;

			if( cannonData != null )
			{
				if( actionType == BiAttackData.ActionType.Idle )
				{
					DoFire( battleMaster, hunter, cannonData );
					return;
				}

				if( !DidCallFire( battleMaster, hunter, cannonData, cannonData.GetCannonTimingInfo( hunter.Status.AttackGrade ) ) )
				{
					return;
				}
			}

			State.HitCount = 0;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		/// resValue is the grade the result belongs to; it overwrites AttackGrade before the timing
		/// entry is looked up.
		/// </summary>
		public void OnSequenceResult( BattleMaster battleMaster, Hunter hunter, int resCode, int resValue )
		{
			var status = hunter.Status;
			status.AttackGrade = resValue;

			CannonCustomData cannonData = HunterData.Instance.cannonData;
			var timingInfo = cannonData != null ? cannonData.GetCannonTimingInfo( status.AttackGrade ) : null;
			if( timingInfo == null )
			{
				return;
			}

			GunslingerAttackState.Result result = (GunslingerAttackState.Result)resCode;

			if( TutorialFlag.GetFlag( TutorialFlagType.CannonPerfect ) )
			{
				result = GunslingerAttackState.Result.Critical;
			}

			BiAttackData.ActionType resActionType = BiAttackData.ActionType.Idle;
			// Recorded before the tutorial-forced result is dispatched, so the forced grade is
			// what counts toward the all-critical bonus.
			cannonResult.Add(result);
			switch( result )
			{
			case GunslingerAttackState.Result.Miss:
				resActionType = DidAtkMiss( battleMaster, hunter, timingInfo );
				break;
			case GunslingerAttackState.Result.Success:
				resActionType = DidAtkSuccess( battleMaster, hunter, timingInfo );
				break;
			case GunslingerAttackState.Result.Critical:
				resActionType = DidAtkCritical( battleMaster, hunter, timingInfo );
				break;
			}

			State.HitCount = 0;

			// Setting actionType only when the motion exists means a missing motion leaves the
			// mode in the aiming phase.
			var animParam = status.BiAttackData.GetParam( resActionType );
			if( animParam != null )
			{
				actionType = resActionType;
				hunter.View.ChangeMotion( animParam.name, animParam.speed * timeScale, WrapMode.ClampForever );
			}
		}

		void OnSequenceEnterFinished()
		{
			State.IsSpAttack = false;
			if( gunslingerView != null )
			{
				gunslingerView.HideTarget();
				gunslingerView = null;
			}
		}

		/// <summary>
		/// The cursor covers a distance of work = t + 0.5·timeScale·t², which speeds up over time.
		/// For example, t = 1 and timeScale = 1 give 1.5; with cursorScale 3 and defaultScale 1.5,
		/// nowScale is 1.5 and rate is 1.0, which counts as FrameIn.
		/// </summary>
		void DoFire( BattleMaster battleMaster, Hunter hunter, CannonCustomData cannonData )
		{
			int cannonMax = cannonData.CannonTimingInfoNum;

			passTime += Time.deltaTime;

			for( int i = 0; i < cannonMax; ++i )
			{
				var timingInfo = cannonData.GetCannonTimingInfo( i );
				float work = 1f * passTime + 0.5f * timeScale * ( passTime * passTime );
				float defaultScale = timingInfo.sightScale + sightUp;
				
				if (gunslingerView != null)
				{
					gunslingerView.SetCriticalScale(defaultScale);
				}
				
				float nowScale = timingInfo.cursorScale - work;
				float rate = nowScale / defaultScale;
				bool isTransmission = false;

				// Every ring is drawn each frame, but only the ring of the current shot is graded.
				if( i == hunter.Status.AttackGrade )
				{
					bool isTimeOver = false;
					CheckTiming check = CheckTiming.TimeOver;
					if( rate > 1.0f )
					{
						check = CheckTiming.FrameOut;
					}
					else if( rate > 0.0f )
					{
						isTransmission = true;
						check = CheckTiming.FrameIn;
					}
					else
					{
						isTimeOver = true;
					}

					// An NPC does not press the button; its shot is forced at the first frame
					// where the computed grade matches the scripted one. If none matches, TimeOver
					// forces a Miss.
					if( NpcWait && check != CheckTiming.TimeOver )
					{
						GunslingerAttackState.Result fix = (GunslingerAttackState.Result)npcFixResults[hunter.Status.AttackGrade];
						GunslingerAttackState.Result getResult = GetResult4NPC( check, rate, timingInfo );
						if( fix == getResult )
						{
							isTimeOver = true;
						}
					}

					CheckNextAction( battleMaster, hunter, timingInfo, check, rate, isTimeOver );
				}

				if ( gunslingerView != null )
				{
					float newScale = Mathf.Max( 0.0f, nowScale );
					// Alpha rises as the ring shrinks: with nowScale 1.5 and cursorScale 3 it is
					// 0.5, and from 0 downward it is 1.
					float castAlpha = 1.0f - Mathf.Min( 1, (float)nowScale / timingInfo.cursorScale );
					// While the cursor is inside the target ring, the last three arguments drop to
					// 0.5.
					if (isTransmission)
					{
						gunslingerView.SetScaleAndAlpha(i, newScale, castAlpha, 1.0f, 0.5f, 0.5f);
					}
					else
					{
						gunslingerView.SetScaleAndAlpha(i, newScale, castAlpha, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when the last allowed shot has finished. Non-final shots deal one hit
		/// on the first call, then advance AttackGrade and go back to aiming.
		/// </summary>
		bool DidCallFire( BattleMaster battleMaster, Hunter hunter, CannonCustomData cannonData, CannonCustomData.CannonTimingInfo timingInfo )
		{
			bool result = false;
			var view = hunter.View;
			var status = hunter.Status;
			// Converts animation time to a frame number; for example, 0.5 s at 30 fps gives frame
			// 15.
			int frame = ( int )( view.CurrentState.time * view.CurrentState.clip.frameRate );
			var nowCombo = status.BiAttackData.GetCombo( status.BiAttackIndex );
			var nowParam = status.BiAttackData.GetParam( actionType );
            
            if( isAtkFinish )
			{
                if( !allCriticalAffect )
                {
                    bool isCritical = true;
                    // cannonResult always holds at least the final shot here, because isAtkFinish
                    // is only set while a result is being handled.
                    for (var j = 0; j < cannonResult.Count; j++)
                    {
                        if (cannonResult[j] != GunslingerAttackState.Result.Critical)
                        {
                            isCritical = false;
                        }
                    }

                    if (isCritical)
                    {
                        hunter.Ability.AffectAny(battleMaster, hunter, battleMaster.LeaderMonster, 203);
                    }

                    allCriticalAffect = true;
                }

                // Stays in the finishing motion while it is still animating, dealing each hit as
                // its frame is reached.
                if ( ProcessSequence( battleMaster, hunter, frame, nowCombo, nowParam, timingInfo ) )
				{
					return result;
				}
			}
			else
			{
				ProcessSequenceNoFrameChack( battleMaster, hunter, frame, nowCombo, nowParam, timingInfo );
			}

			if( gunslingerView != null )
			{
				gunslingerView.HideTarget( status.AttackGrade );
			}

			++hunter.Status.AttackGrade;
			if( status.AttackGrade >= spMaxAttackCount )
			{
				result = true;
			}
			else
			{
				actionType = BiAttackData.ActionType.Idle;
				tmDamageRate = 0;
			}

			return result;
		}

		BiAttackData.ActionType DidAtkMiss( BattleMaster battleMaster, Hunter hunter, CannonCustomData.CannonTimingInfo timingInfo )
		{
			hunter.Status.CannonBadNum += 1;
			tmDamageRate = timingInfo.badDamageRate;

			BiAttackData.ActionType result = BiAttackData.ActionType.Attack30;

			// A non-final shot uses the continuing motion; the last shot uses the finishing motion
			// and arms isAtkFinish.
			if( hunter.Status.AttackGrade + 1 < spMaxAttackCount )
			{
				result = BiAttackData.ActionType.Attack29;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 0);
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 3 );
			}
			else
			{
				isAtkFinish = true;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 2 );
			}

			if( gunslingerView != null )
			{
				gunslingerView.ShowMissEffect();
			}

			// Fires the tutorial failure event only when the first shot misses.
			if( hunter.Status.AttackGrade == 0 )
			{
				TutorialEventHandler.Trigger( TutorialEventTrigger.CannonFail );
			}

			return result;
		}

		BiAttackData.ActionType DidAtkSuccess( BattleMaster battleMaster, Hunter hunter, CannonCustomData.CannonTimingInfo timingInfo )
		{
			hunter.Status.CannonGoodNum += 1;
			tmDamageRate = timingInfo.goodDamageRate;

			BiAttackData.ActionType result = BiAttackData.ActionType.Attack08;

			if( hunter.Status.AttackGrade + 1 < spMaxAttackCount )
			{
				result = BiAttackData.ActionType.Attack07;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 3 );
			}
			else
			{
				isAtkFinish = true;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 2 );
			}

			if( gunslingerView != null )
			{
				gunslingerView.ShowSuccessEffect();
			}

			TutorialEventHandler.Trigger( TutorialEventTrigger.CannonAttack );

			return result;
		}

		BiAttackData.ActionType DidAtkCritical( BattleMaster battleMaster, Hunter hunter, CannonCustomData.CannonTimingInfo timingInfo )
		{
			hunter.Status.CannonPerfectNum += 1;
			tmDamageRate = timingInfo.perfectDamageRate;

			BiAttackData.ActionType result = BiAttackData.ActionType.Attack09;

			if( hunter.Status.AttackGrade + 1 < spMaxAttackCount )
			{
				result = BiAttackData.ActionType.Attack07;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 3 );
			}
			else
			{
				isAtkFinish = true;
				( ( CannonEffector )hunter.Effector ).EffSequence( battleMaster, hunter, 4 );
			}

			if( gunslingerView != null )
			{
				gunslingerView.ShowCriticalEffect();
			}

			TutorialEventHandler.Trigger( TutorialEventTrigger.CannonAttack );

			return result;
		}

		void InitSequence( Hunter hunter, CannonCustomData.CannonTimingInfo timingInfo )
		{
			State.HitCount = 0;
			passTime = 0.0f;
			tmDamageRate = 0;
			// Opens the inputs that CheckNextAction relies on, including sequence input.
			hunter.Status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.Defence | HunterStatus.Capability.DefenceInput | HunterStatus.Capability.SequenceInput;
		}

		/// <summary>
		/// Inside the ring, perfect and then good are rate thresholds, and good counts only below
		/// 1. Outside the ring, a good threshold above 1 allows an early Success unless bad is
		/// above 1. Anything else, including TimeOver, is a Miss.
		/// </summary>
		GunslingerAttackState.Result GetResult( CheckTiming timing, float rate, CannonCustomData.CannonTimingInfo timingInfo )
		{
			if( timing == CheckTiming.FrameIn )
			{
				if( rate <= timingInfo.perfect )
				{
					return GunslingerAttackState.Result.Critical;
				}
				else if( timingInfo.good < 1.0f && rate <= timingInfo.good )
				{
					return GunslingerAttackState.Result.Success;
				}
			}
			else if( timing == CheckTiming.FrameOut )
			{
				if( timingInfo.bad > 1.0f )
				{
					return GunslingerAttackState.Result.Miss;
				}
				else if( timingInfo.good > 1.0f )
				{
					return GunslingerAttackState.Result.Success;
				}
			}

			return GunslingerAttackState.Result.Miss;
		}
		
		/// <summary>
		/// Matches GetResult, except that an ungraded frame returns None instead of Miss and an
		/// early Success also requires rate &lt; 1.5. This lets DoFire wait for a frame that
		/// reproduces the scripted result.
		/// </summary>
		GunslingerAttackState.Result GetResult4NPC( CheckTiming timing, float rate, CannonCustomData.CannonTimingInfo timingInfo )
		{
			if( timing == CheckTiming.FrameIn )
			{
				if( rate <= timingInfo.perfect )
				{
					return GunslingerAttackState.Result.Critical;
				}
				else if( timingInfo.good < 1.0f && rate <= timingInfo.good )
				{
					return GunslingerAttackState.Result.Success;
				}
				
				return GunslingerAttackState.Result.None;
			}
			else if( timing == CheckTiming.FrameOut )
			{
				if( timingInfo.bad > 1.0f )
				{
					return GunslingerAttackState.Result.Miss;
				}
				else if( timingInfo.good > 1.0f && rate < 1.5f )
				{
					return GunslingerAttackState.Result.Success;
				}
				
				return GunslingerAttackState.Result.None;
			}
			
			return GunslingerAttackState.Result.Miss;
		}

		/// <summary>
		/// Runs every aiming frame. A result is committed only when forced (time over or NPC match)
		/// or when the player has triggered.
		/// </summary>
		void CheckNextAction( BattleMaster battleMaster, Hunter hunter, CannonCustomData.CannonTimingInfo timingInfo, CheckTiming timing, float rate, bool force = false )
		{
			var result = GetResult( timing, rate, timingInfo );
			
			if( result == GunslingerAttackState.Result.Critical && hunter.Status.AttackGrade > prevGrade )
			{
				prevGrade = hunter.Status.AttackGrade;
				TutorialEventHandler.Trigger( TutorialEventTrigger.CannonTiming );
			}

			// During this tutorial step input is ignored unless a single shot is allowed;
			// CannonOnce is cleared after that shot is committed.
			if( TutorialFlag.GetFlag( TutorialFlagType.DisableCannon ) && !TutorialFlag.GetFlag( TutorialFlagType.CannonOnce ) )
			{
				return;
			}

			var status = hunter.Status;
			if ( force || status.IsSpTrigger )
			{
				// Only the responsible side enqueues the result command, while the tutorial
				// bookkeeping runs on every side.
				if( status.IsResponsible )
				{
					var command = battleMaster.Enqueue<HunterCannonSequenceResult>();
					command.Id = hunter.Id;
					command.ResCode = (int)result;
					command.ResValue = status.AttackGrade;
				}

				TutorialEventHandler.Trigger(TutorialEventTrigger.CannonInput);

				if (TutorialFlag.GetFlag(TutorialFlagType.CannonOnce))
				{
					TutorialFlag.ResetFlag(TutorialFlagType.CannonOnce);
				}
			}
		}

		/// <summary>
		/// Applies at most one hit per call, and only once the animation reaches that hit's frame;
		/// a negative frame never fires. Returns false when data is missing, which lets DidCallFire
		/// finish.
		/// </summary>
		bool ProcessSequence( BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, CannonCustomData.CannonTimingInfo timingInfo )
		{
			if( nowCombo == null || nowParam == null )
			{
				return false;
			}

			var view = hunter.View;
			var hitInfo = nowParam.GetHitInfo( State.HitCount );
			if( hitInfo != null && hitInfo.frame >= 0 && frame >= hitInfo.frame )
			{
				HitDamage( battleMaster, hunter, frame, nowCombo, nowParam, timingInfo, hitInfo );
				++State.HitCount;

				if( hitInfo.rate != 0 )
				{
					( ( CannonEffector )hunter.Effector ).EffHitAttack( battleMaster, hunter, nowParam.actionType, true );
				}
			}

			return view.IsAnimating;
		}

		/// <summary>
		/// Applies the next hit immediately, with no frame check, for non-final shots.
		/// </summary>
		void ProcessSequenceNoFrameChack( BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, CannonCustomData.CannonTimingInfo timingInfo )
		{
			if( nowCombo == null || nowParam == null )
			{
				return;
			}

			var hitInfo = nowParam.GetHitInfo( State.HitCount );
			if( hitInfo != null )
			{
				HitDamage( battleMaster, hunter, frame, nowCombo, nowParam, timingInfo, hitInfo );
				++State.HitCount;

				if( hitInfo.rate != 0 )
				{
					( ( CannonEffector )hunter.Effector ).EffHitAttack( battleMaster, hunter, nowParam.actionType, true );
				}
			}
		}
		
		void HitDamage( BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, CannonCustomData.CannonTimingInfo timingInfo, BiAttackData.HitInfo hitInfo )
		{
			// Percentages chain with integer division. For example, combo 200 × tmDamageRate 150 /
			// 100 = 300, then × SpDamageRate 120 / 100 = 360. Anger is scaled only by SpAngryRate.
			int damageRate = nowCombo.damageRate * tmDamageRate / 100;
			int addStun = nowCombo.addStun * hunter.AddStunRate / 100;
			int addAngry = nowCombo.addAngry;
			int addGb = nowCombo.addGb * hunter.AddGbRate / 100;
			int addMb = nowCombo.addMb * hunter.AddMbRate / 100;
			
			damageRate = damageRate * State.SpDamageRate / 100;
			addStun = addStun * State.SpStunRate / 100;
			addAngry = addAngry * State.SpAngryRate / 100;

			BattleJudgment judgment = battleMaster.Judgment;
			// The timing entry's affectRate decides the roulette outcome, and its negation is
			// passed to the attack judgment.
			int roulettePlayResult = judgment.PlayRoulette();
			bool counter = judgment.DecideWithRoulette(roulettePlayResult, timingInfo.affectRate, 0);

			SimJsonGearBaseData gear = hunter.Status.Profile.GetGearBaseData(GearType.Weapon);
			int cannonCounterFire = GearAffectUtils.GetCannonCounterFire(gear);
			
			battleMaster.JudgeHunterAttack( hunter, hitInfo, ( long )timingInfo.damageCap, damageRate, addStun, addAngry, addGb, addMb, 0, 0, true, true, false, !counter, cannonCounterFire );
		}

		/// <summary>
		/// Clears the special-attack fields on the shared State so the next mode starts from zero.
		/// </summary>
		public void OnDismiss( BattleMaster battleMaster, Hunter hunter )
		{
			State.HitCount = 0;
			State.HeartNum = 0;
			State.SpStunRate = 0;
			State.SpAngryRate = 0;
			State.IsSpAttack = false;
		}
	}
}
