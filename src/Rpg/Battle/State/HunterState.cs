/*
 * Drives the states of one battle hunter. Each state has an Enter method that sets the hunter's
 * capability flags, starts a motion and sometimes spawns effects, and a tick method that decides
 * when to go back to "OnIdle". Some Enter methods return an Action that reverts what they set: the
 * NoCancelAction policy bit, a paused view, a petrify material or a state effect. Condition states
 * stay while hunter.Condition.Check holds for their factor, and reaction states leave once the
 * view stops animating. The phase, passTime and startPos fields are shared by every multi-step
 * state, so each Enter that uses them resets them first.
 */
using System;
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Effector;
using Random = UnityEngine.Random;

namespace Rpg.Battle.State
{
	public class HunterState
	{
		/// <summary>
		/// Step counter for the states with more than one motion (down, joy, captured damage,
		/// captured escape). Their Enter methods reset it to 0.
		/// </summary>
		int		phase	= 0;
		/// <summary>
		/// Seconds accumulated from Time.deltaTime by the timed states. OnMove also uses it as an
		/// effect interval timer.
		/// </summary>
		float	passTime= 0;
		/// <summary>
		/// Local position of the hunter when a capture sequence starts. It is the origin of the 0.2
		/// second slide back to zero.
		/// </summary>
		Vector3	startPos;

		/// <summary>
		/// Effect node bundled by the dark state effect's callback. DestroyStateEffect fades or
		/// purges it and then clears it.
		/// </summary>
		BattleEffectBaseNode	node	= null;
		
		public HunterState()
		{
		}

		public void OnIdleEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			// In this class, idle is the only state that grants Attack and Defence together with
			// their input bits. Every other Enter replaces NowCapability as a whole instead of
			// adding to it.
			status.NowCapability = HunterStatus.Capability.Attack | HunterStatus.Capability.AttackInput |
								   HunterStatus.Capability.Defence | HunterStatus.Capability.DefenceInput;
			hunter.ClearBiAttack();
			// Does a full reset, including local position, so a hunter left under a monster node
			// or offset by a capture goes back to its own slot.
			ResetView(hunter);
			hunter.ChangeMotionCrossFade(battleMaster, "idle", 1.0f, 0.15f, WrapMode.Loop);
			// The tutorial trigger fires only for the hunter whose status reports IsMyOwn.
			if ( hunter.Status.IsMyOwn )
				TutorialEventHandler.Trigger(TutorialEventTrigger.OnIdleEnter);
		}

		public void OnIdle(BattleMaster battleMaster, Hunter hunter)
		{
		}
		
		public Action OnDamagedEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			// NoCancelAction is OR-ed in so other policy bits survive. The returned closure clears
			// only that bit again.
			status.NowActionPolicy |= HunterStatus.ActionPolicy.NoCancelAction;
			hunter.ChangeMotion( battleMaster, "damage", 1.0f, WrapMode.ClampForever );
			return ()=>
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.NoCancelAction;
			};
		}

		public void OnDamaged(BattleMaster battleMaster, Hunter hunter)
		{
			// Stays until the damage motion, played with ClampForever, stops animating, then falls
			// back to idle.
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public Action OnDownEnter(BattleMaster battleMaster, Hunter hunter)
		{
			// phase must be reset here because OnDown uses it to step from down_A to down_C.
			phase	= 0;
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.NoCancelAction;
			hunter.ChangeMotion( battleMaster, "down_A", 1.0f, WrapMode.ClampForever );
			hunter.Effector.EffDown( battleMaster, hunter );
			return ()=>
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.NoCancelAction;
			};
		}

		public void OnDown(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView	view	= hunter.View;
			// Trace: phase 0 waits for down_A to end, starts down_C and sets phase 1. Later ticks
			// wait for down_C to end, then leave for idle.
			switch ( phase )
			{
			case 0:
				if ( false == view.IsAnimating )
				{
					hunter.ChangeMotion( battleMaster, "down_C", 1.0f, WrapMode.ClampForever );
					phase	= 1;
				}
				return;

			default:
				if ( view.IsAnimating )
				{
					return;
				}
				break;
			}
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnResistEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			hunter.ChangeMotionCrossFade( battleMaster, "resist", 1.0f, 0.15f, WrapMode.Loop );
		}
		
		public void OnResist(BattleMaster battleMaster, Hunter hunter)
		{
			// Resist holds while the Quake condition is active. Its motion loops, so the condition
			// is the only way out; the slush, stun, flames, sick, sleep, charm and fever states
			// follow the same pattern with their own factors.
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Quake) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnSlushEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// Slush reuses the resist motion but, unlike resist, keeps the hunter targetable with
			// TargetArmor.
			hunter.ChangeMotionCrossFade( battleMaster, "resist", 1.0f, 0.15f, WrapMode.Loop );
		}
		
		public void OnSlush(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Slush) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public Action OnStunEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.NoCancelAction;
			// Stun adds NoCancelAction, and its closure removes that bit again.
			hunter.ChangeMotion( battleMaster, "stun", 1.0f, WrapMode.Loop );
			return ()=>
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.NoCancelAction;
			};
		}
		
		public void OnStun(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Stun) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnFlamesEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "burn", 1.0f, WrapMode.Loop );
		}
		
		public void OnFlames(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Flames) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnSickEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "freeze", 1.0f, WrapMode.Loop );
		}
		
		public void OnSick(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Sick) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnSleepEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "sleep", 1.0f, WrapMode.Loop );
		}
		
		public void OnSleep(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Sleep) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnHeatEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// Heat, cold, wind, light and slip play once with ClampForever and end on the
			// animation, not on a condition.
			hunter.ChangeMotion( battleMaster, "heat", 1.0f, WrapMode.ClampForever );
		}
		
		public void OnHeat(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnColdEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// Cold shares the freeze motion with the sick state, but plays it once instead of
			// looping.
			hunter.ChangeMotion( battleMaster, "freeze", 1.0f, WrapMode.ClampForever );
		}
		
		public void OnCold(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnWindEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "wind", 1.0f, WrapMode.ClampForever );
		}
		
		public void OnWind(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public void OnLightEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "stun", 1.0f, WrapMode.ClampForever );
		}
		
		public void OnLight(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}

		public Action OnCharmEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// Charm loops the stun motion and leaves when the Charm condition clears. Its closure
			// clears the NoCancelAction bit.
			hunter.ChangeMotion( battleMaster, "stun", 1.0f, WrapMode.Loop );
			return ()=>
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.NoCancelAction;
			};
		}
		
		public void OnCharm(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Charm) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnSlipEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "slip", 1.0f, WrapMode.ClampForever );
		}
		
		public void OnSlip(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnDeadEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.NonTarget;
			// Conditions are reset before the dead motion starts, and the hunter becomes
			// NonTarget.
			hunter.ResetCondition( true );
			hunter.ChangeMotionCrossFade( battleMaster, "dead", 1.0f, 0.3f, WrapMode.ClampForever );
			hunter.Effector.EffDead( battleMaster, hunter );
		}
		
		/// <summary>
		/// Has no tick logic, so nothing in this class leaves the dead state.
		/// </summary>
		public void OnDead(BattleMaster battleMaster, Hunter hunter)
		{
		}

		public void OnCapturedEnter(BattleMaster battleMaster, Hunter hunter, Monster monster, BattlerView.EffectNodeId nodeId)
		{
			HunterStatus status = hunter.Status;
			HunterView view = hunter.View;

			// 捕獲フラグを立てる
			status.NowCapability = HunterStatus.Capability.TargetNoDamage;
			status.IsCaptured = true;
			hunter.DeactiveRestrictCondition(battleMaster);
			// Shields, shadow and info are hidden while the hunter is held. The captured damage
			// and escape states show them again.
			hunter.ShowDamageShield( false );
			hunter.ShowConditionShield( false );
			view.ShowShadow( false );
			view.ShowInfo( false );

			Transform trans = hunter.View.CachedTrans;
			// The hunter is attached to the monster effect node selected by nodeId. That node's
			// scale is set to RecpScale first.
			Transform parentTrans = monster.View.GetEffectNode(nodeId);
			parentTrans.localScale = monster.View.RecpScale;
			// Setting Transform.parent keeps world scale by changing localScale. The local scale
			// is therefore saved and restored, so the hunter keeps its own scale under the new
			// parent.
			Vector3 sclTmp = trans.localScale;
			trans.parent = parentTrans;
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = sclTmp;

			hunter.ChangeMotion( battleMaster, "capture", 1.0f, WrapMode.Loop);
			hunter.Effector.EffCaptured( battleMaster, hunter );
		}
		
		/// <summary>
		/// No tick logic is needed because the hunter is parented to the monster node and follows
		/// it.
		/// </summary>
		public void OnCaptured(BattleMaster battleMaster, Hunter hunter, Monster monster, BattlerView.EffectNodeId nodeId)
		{
		}

		public void OnCapturedBounceEnter(BattleMaster battleMaster, Hunter hunter, Monster monster, BattlerView.EffectNodeId nodeId, float bounceTime)
		{
			HunterStatus status = hunter.Status;
			HunterView view = hunter.View;

			// 捕獲フラグを立てる
			status.NowCapability = HunterStatus.Capability.TargetNoDamage;
			status.IsCaptured = true;
			hunter.DeactiveRestrictCondition(battleMaster);
			
			// startPos and passTime are reset for the arc in OnCapturedBounce. Unlike
			// OnCapturedEnter, the hunter is not reparented here.
			startPos	= view.CachedTrans.localPosition;
			passTime	= 0;

			hunter.ShowDamageShield( false );
			hunter.ShowConditionShield( false );
			view.ShowShadow( false );
			view.ShowInfo( false );
			
			hunter.ChangeMotion( battleMaster, "capture", 1.0f, WrapMode.Loop);
		}
		
		public void OnCapturedBounce(BattleMaster battleMaster, Hunter hunter, Monster monster, BattlerView.EffectNodeId nodeId, float bounceTime)
		{
			Transform	parentTrans = hunter.View.ParentTrans;
			Transform	trans = hunter.View.CachedTrans;
			Transform	goalTrans = monster.View.GetEffectNode(nodeId);

			// ratio runs from 0 to 1 over bounceTime. With bounceTime 0 the division is not
			// finite, so the hunter goes straight to the end branch.
			passTime		+= Time.deltaTime;
			float ratio		= passTime / bounceTime;
			// In the first half, x and z move linearly from the hunter's parent toward the apex,
			// which sits at world height 1, while y follows sin(pi*ratio). At ratio 0.25, x and z
			// are halfway to the apex and y has covered about 0.71 of the rise. At 0.5 the hunter
			// reaches the apex.
			if ( ratio < 0.5f )
			{
				// 最初の半分
				Vector3 mid	= (goalTrans.position + parentTrans.position) * 0.5f;
				mid	= new Vector3(mid.x, 1, mid.z);
				trans.position = parentTrans.position +
					new Vector3((mid.x - parentTrans.position.x) * ratio * 2,
					            (mid.y - parentTrans.position.y) * Mathf.Sin(Mathf.PI*ratio),
					            (mid.z - parentTrans.position.z) * ratio * 2);
			}
			else if ( ratio < 1 )
			{
				// 後の半分
				Vector3 mid	= (goalTrans.position + parentTrans.position) * 0.5f;
				mid = new Vector3(mid.x, 1, mid.z);
				// The second half mirrors the first from the goal side by flipping ratio. At ratio
				// 0.75 the flipped value is 0.25, so x and z are halfway between the apex and the
				// goal node.
				ratio	= 1 - ratio;
				trans.position = goalTrans.position +
					new Vector3((mid.x - goalTrans.position.x) * ratio * 2,
					            (mid.y - goalTrans.position.y) * Mathf.Sin(Mathf.PI*ratio),
					            (mid.z - goalTrans.position.z) * ratio * 2);
			}
			else
			{
				// After the arc, the hunter is placed on the monster's EffectNode06 on every tick,
				// whatever nodeId was given.
				trans.position = monster.View.GetEffectNode(BattlerView.EffectNodeId.EffectNode06).position;
			}
		}

		public Action OnCapturedDamageEnter(BattleMaster battleMaster, Hunter hunter, Monster monster, int damageRate)
		{
			phase		= 0;
			passTime	= 0;

			hunter.Status.IsCaptured	= false;
			// With initPos false, the hunter goes back to its own parent but keeps its local
			// position, so startPos read next is where the slide back begins.
			ResetView( hunter, false );
			startPos	= hunter.View.CachedTrans.localPosition;

			return ()=>
			{
				// The closure puts the hunter at local zero and shows shields, info and shadow
				// again, the same end state that phase 0 reaches.
				hunter.View.CachedTrans.localPosition = Vector3.zero;
				hunter.ShowDamageShield( true );
				hunter.ShowConditionShield( true );
				hunter.View.ShowInfo( true );
				hunter.View.ShowShadow( true );
			};
		}

		public void OnCapturedDamage(BattleMaster battleMaster, Hunter hunter, Monster monster, int damageRate)
		{
			HunterView	view	= hunter.View;
			switch ( phase )
			{
			case 0:
				passTime	+= Time.deltaTime;
				// Phase 0 slides the hunter to local zero over 0.2 seconds. At passTime 0.1, ratio
				// is 0.5 and the hunter sits halfway between startPos and zero.
				float	ratio	= passTime / 0.2f;
				if ( ratio < 1 )
				{
					view.CachedTrans.localPosition = Vector3.Lerp(startPos, Vector3.zero, ratio);
				}
				else
				{
					view.CachedTrans.localPosition = Vector3.zero;
					hunter.ChangeMotion( battleMaster, "down_C", 1.0f, WrapMode.ClampForever );
					hunter.Effector.EffFlung( battleMaster, hunter );
					hunter.ShowDamageShield( true );
					hunter.ShowConditionShield( true );
					view.ShowInfo( true );
					view.ShowShadow( true );
					phase	= 1;

					// Damage is judged once, on the tick that ends the slide, after the down
					// motion, the flung effect and visibility are set.
					battleMaster.JudgeCaptureDamage( monster, hunter, damageRate );
				}
				return;

			case 1:
				if ( view.IsAnimating )
				{
					return;
				}
				break;
			}
			// Only a hunter that CheckAlive accepts goes back to idle. Otherwise this method
			// changes nothing further.
			if ( hunter.CheckAlive(battleMaster) )
				hunter.SetState( battleMaster, "OnIdle" );
		}

		public Action OnCapturedEscapeEnter(BattleMaster battleMaster, Hunter hunter)
		{
			phase		= 0;
			passTime	= 0;
			
			hunter.Status.IsCaptured	= false;
			ResetView( hunter, false );
			startPos	= hunter.View.CachedTrans.localPosition;
			
			// landing starts at Enter, so it plays during the slide, and phase 1 waits for
			// whatever remains of it.
			hunter.ChangeMotion( battleMaster, "landing", 1.0f, WrapMode.ClampForever);
			
			return ()=>
			{
				hunter.View.CachedTrans.localPosition = Vector3.zero;
				hunter.ShowDamageShield( true );
				hunter.ShowConditionShield( true );
				hunter.View.ShowInfo( true );
				hunter.View.ShowShadow( true );
			};
		}
		
		public void OnCapturedEscape(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView	view	= hunter.View;
			switch ( phase )
			{
			case 0:
				passTime	+= Time.deltaTime;
				// Uses the same 0.2 second slide as captured damage, but without the flung effect
				// or a damage judgement.
				float	ratio	= passTime / 0.2f;
				if ( ratio < 1 )
				{
					view.CachedTrans.localPosition = Vector3.Lerp(startPos, Vector3.zero, ratio);
				}
				else
				{
					view.CachedTrans.localPosition = Vector3.zero;
					hunter.ShowDamageShield( true );
					hunter.ShowConditionShield( true );
					view.ShowInfo( true );
					view.ShowShadow( true );
					phase	= 1;
				}
				return;
				
			case 1:
				if ( view.IsAnimating )
				{
					return;
				}
				break;
			}
			if ( hunter.CheckAlive(battleMaster) )
				hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnMoveEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			hunter.ChangeMotionCrossFade( battleMaster, "move", 1.0f, 0.15f, WrapMode.Loop );
			passTime = 0;
		}
		
		public void OnMove(BattleMaster battleMaster, Hunter hunter)
		{
			passTime += Time.deltaTime;
			// EffMove fires once passTime exceeds 0.3 seconds, and the timer restarts at zero,
			// dropping the surplus. At 0.016 seconds a frame it fires every 19th frame.
			if ( passTime > 0.3f )
			{
				hunter.Effector.EffMove( battleMaster, hunter );
				passTime = 0;
			}
		}
		
		public void OnJoyEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			hunter.ChangeMotion( battleMaster, "joy_A", 1.0f, WrapMode.ClampForever );
			phase	= 0;
		}
		
		public void OnJoy(BattleMaster battleMaster, Hunter hunter)
		{
			switch ( phase )
			{
			// joy_A plays once, then joy_B_lp loops. Phase 1 has no case, so OnJoy never leaves
			// the joy state.
			case 0:
				if ( false == hunter.View.IsAnimating )
				{
					hunter.ChangeMotion( battleMaster, "joy_B_lp", 1.0f, WrapMode.Loop );
					phase	= 1;
				}
				break;
			}
		}

		public Action OnFreezeEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// Freezing pauses the view's animation in place, and the returned closure resumes it.
			hunter.View.Pause();
			return ()=>
			{
				hunter.View.Resume();
			};
		}
		
		public void OnFreeze(BattleMaster battleMaster, Hunter hunter)
		{
		}

		public Action OnPetrifyEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			// The petrify material is applied and the view paused. The closure restores the
			// original material and resumes the view.
			hunter.View.SetPetrifyMaterial();
			hunter.View.Pause();
			return ()=>
			{
				hunter.View.SetOriginalMaterial();
				hunter.View.Resume();
			};
		}
		
		public void OnPetrify(BattleMaster battleMaster, Hunter hunter)
		{
		}

		public Action OnDarkEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.NoCancelAction;
			hunter.ChangeMotion( battleMaster, "stun", 1.0f, WrapMode.ClampForever );
			// The key includes the hunter id, so dark-state effects and delayed actions of hunters
			// with different ids don't share a key.
			string	cancelKey = string.Format("DarkState_{0}", hunter.Id);
			// CreateStateEffect does nothing for a null pack, leaving node null. The exit closure
			// still cancels by key.
			CreateStateEffect( battleMaster, hunter,
			                   HunterBaseData.Instance.GetEffectPack("STATE_DARK"),
							   cancelKey );
			return ()=>
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.NoCancelAction;
				DestroyStateEffect( battleMaster, cancelKey );
			};
		}
		
		public void OnDark(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.View.IsAnimating )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public void OnFeverEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetArmor;
			hunter.ChangeMotion( battleMaster, "heat", 1.0f, WrapMode.Loop );
		}
		
		public void OnFever(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Fever) )
				return;
			hunter.SetState( battleMaster, "OnIdle" );
		}
		
		public Action OnDeathEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			// The closure adds back only the two input bits, not Attack or Defence.
			hunter.ChangeMotionCrossFade( battleMaster, "idle", 1.0f, 0.15f, WrapMode.Loop );
			return ()=>
			{
				status.NowCapability |= HunterStatus.Capability.AttackInput;
				status.NowCapability |= HunterStatus.Capability.DefenceInput;
			};
		}
		
		public void OnDeath(BattleMaster battleMaster, Hunter hunter)
		{
			if ( hunter.Condition.Check(Hunter.ConditionFactor.Death) )
				return;
		}

		// ビューを本来の親と基本の姿勢に戻す
		private void ResetView(Hunter hunter, bool initPos = true)
		{
			HunterView	view = hunter.View;
			Transform	trans = view.CachedTrans;
			//位置更新
			if(trans.parent != view.ParentTrans)
			{
				// Logged only when the hunter is found under a different parent, which happens
				// after the capture reparenting.
				DRAROTEC.SysDebug.Log(string.Format("Hunter {0} State : {1} > {2} : IsCaptured = {3}", hunter.Id, hunter.PrevState, hunter.NowState, hunter.Status.IsCaptured));
				// Rotation and scale are reset only when the parent is restored: rotation to
				// identity and scale to the uniform hunterBaseScale.
				trans.parent = view.ParentTrans;
				trans.localRotation = Quaternion.identity;
				trans.localScale	= BattleRules.Instance.hunterBaseScale * Vector3.one;
			}
			if(initPos)
			{
				trans.localPosition = new Vector3(0, 0, 0);
			}
		}
		
		private void CreateStateEffect(BattleMaster battleMaster, Hunter hunter, EffectPack pack, string cancelKey)
		{
			if ( pack != null )
			{
				// node is assigned only when the callback runs with the created nodes.
				hunter.CreateEffectWithCancelKey( battleMaster, pack, cancelKey, (nodes)=>
				{
					node = nodes.Bundle();
				});
			}
		}

		private void DestroyStateEffect(BattleMaster battleMaster, string cancelKey)
		{
			if ( node != null )
			{
				// A BattleEffectNode fades out; any other node type is purged at once.
				if ( node is BattleEffectNode )
				{
					((BattleEffectNode)node).FadeOut();
				}
				else
				{
					node.Purge();
				}
				node = null;
			}
			// Cancelling by key runs even when node is null.
			battleMaster.Effector.CancelDelayAction(cancelKey);
		}
	}
}
