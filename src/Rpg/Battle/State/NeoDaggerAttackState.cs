/*
 * Drives the dagger's continuous attack as a chain of hunter states. OnContinuousBeginEnter reads
 * the combo's parameters and option info, and OnContinuousBegin lands the opening hit and switches
 * to OnContinuous. OnContinuous repeats the looping motion a set number of times and spreads a
 * computed number of hits evenly across the loops. OnContinuousEnd then lands the closing hit and
 * allows a cancel into the next action. Phase, counters, time scale and the attack key are
 * instance fields carried between these calls, so the states rely on being entered in this order.
 * JudgeAttack scales each hit and reports it through the battle extension.
 */
using System;
using UnityEngine;
using Rpg.Battle.Ability;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.State
{
	/// <summary>
	/// 新ダガーの扱うアタック状態クラス（ステートパターン/ステート）
	/// </summary>
	public class NeoDaggerAttackState : HunterAttackState
	{
		/// <summary>
		/// Tracks whether the single hit of the opening or closing motion has fired; both the begin
		/// and end enter methods reset it to 0.
		/// </summary>
		private int		phase;
		/// <summary>
		/// Hits to spread over the loop phase, computed at begin enter and kept at zero or above.
		/// </summary>
		private int		maxAttackCount;
		private int		attackCount;
		/// <summary>
		/// Loops of the _B_lp motion finished so far, compared with maxLoopCount, which comes from
		/// the option's extraParam2.
		/// </summary>
		private int		loopCount;
		private int		maxLoopCount;

		/// <summary>
		/// Key returned by each JudgeDaggerAttack call and passed into the next one, then handed to
		/// ForceJudgeDaggerAttack when the end state is left.
		/// </summary>
		private string	atkKey;

		/// <summary>
		/// Applied only to the _B_lp loop motion speed; the _A and _C motions use nowParam.speed
		/// alone.
		/// </summary>
		private float		timeScale	= 1.0f;

		public NeoDaggerAttackState( BattleMaster battleMaster, Hunter hunter )
		{
			// Hooks OnInitBattle to the hunter's battle start so the special-attack flag is
			// cleared.
			hunter.onInitBattle += OnInitBattle;
		}

		#region プロパティ
		/// <summary>
		/// Special multipliers in percent, copied from option info at begin enter and read by
		/// JudgeAttack; the fields are inherited from HunterAttackState.
		/// </summary>
		public int SpDamageRate { get { return this.spDamageRate; } }
		public int SpStunRate { get { return this.spStunRate; } }
		public int SpAngryRate { get { return this.spAngryRate; } }
		#endregion

		//===============================================================================//
		// 継続攻撃：始動	
		//===============================================================================//
		public void OnContinuousBeginEnter( BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex )
		{
			HunterView		view		= hunter.View;
			HunterStatus	status		= hunter.Status;

			status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;

			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo		= status.BiAttackData.GetCombo( biAttackIndex );
			BiAttackData.ParamInfo	nowParam		= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;
			
			if( nowParam == null ) {
				// 対象がなくなったらアイドルに遷移
				hunter.SetState( battleMaster, "OnIdle" );
				return;
			}

			this.hitCount			= 0;
			this.phase				= 0;
			
			// 開始時点で攻撃情報を保存。
			status.BiAttackIndex	= biAttackIndex;

			// Button 2 marks the special attack, which makes JudgeAttack apply the sp rates and is
			// passed on to the effects.
			this.isSpAttack			= ( nowParam.buttonNo == 2 );

			this.timeScale			= 1.0f;
			
			BiAttackData.OptionInfo optionInfo = status.BiAttackData.GetOption( status.FirstComboCount );

			// AttackCountUp gets extraParam1 as its base, and a result of 0 falls back to
			// extraParam1. For example, base 4 with the three amounts +1, 0 and -6 gives -1, which
			// the clamp below turns into 0.
			this.maxAttackCount		= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, AbilityActTiming.Attack, AbilityAction.AttackCountUp, optionInfo.extraParam1 );
			if( maxAttackCount == 0 ) {
				this.maxAttackCount = optionInfo.extraParam1;
			}
			this.maxAttackCount		+= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, AbilityActTiming.Attack, AbilityAction.AttackCountUpAAmount );
			this.maxAttackCount		+= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, AbilityActTiming.Attack, AbilityAction.AttackCountUpAmount );
			this.maxAttackCount		+= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, AbilityActTiming.Attack, AbilityAction.AttackCountUpAReinument );

			// 最大回数はゼロ以下にならないように
			this.maxAttackCount		= Mathf.Max( 0, maxAttackCount );

			this.maxLoopCount		= optionInfo.extraParam2;

			// 倍率等を保存
			this.spDamageRate		= optionInfo.spDamageRate;
			this.spStunRate			= optionInfo.spStunRate;
			this.spAngryRate		= optionInfo.spAngryRate;

			// 再生速度を設定
			if( nowParam.specialType == BiAttackData.SpecialType.SpeedUp ) {
				// Because timeScale was just reset to 1, it equals optionParam for SpeedUp attacks
				// and stays 1 otherwise.
				timeScale *= optionInfo.optionParam;
			}

			hunter.ChangeMotion( battleMaster, nowParam.name + "_A", nowParam.speed, WrapMode.ClampForever );

			// The update methods read CurrentState's time and clip, so the chain stops here when
			// no state was created.
			if( view.CurrentState == null ) {
				hunter.SetState( battleMaster, "OnIdle" );
				return;
			}

			// 演出始動(ここは表示なので、サーバー側を考慮しした記載に修正)
			hunter.Effector.EffBeginAttack( battleMaster, hunter, nowParam.actionType, this.isSpAttack );
		}
		
		//===============================================================================//
		// 継続攻撃：始動更新
		//===============================================================================//
		public void OnContinuousBegin( BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex )
		{
			HunterView			view		= hunter.View;
			HunterStatus			status		= hunter.Status;
			
			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo	= status.BiAttackData.GetCombo( biAttackIndex );
			BiAttackData.ParamInfo	nowParam	= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;

			// Current frame, truncated: 0.25 s at 30 fps gives frame 7.
			int					checkFrame	= (int)( view.CurrentState.time * view.CurrentState.clip.frameRate );
			BiAttackData.HitInfo	hitInfo;

			// 終了演出フレームが来た時点で、攻撃判定
			switch( this.phase ) {
			case 0:
				hitInfo = nowParam.GetHitInfo( 0 );
				if( hitInfo != null && checkFrame >= hitInfo.frame ) {
					// A negative hit frame passes the check at once, so the phase advances without
					// a hit.
					if( hitInfo.frame >= 0 ) {
						JudgeAttack( battleMaster, hunter, nowCombo, nowParam, hitInfo );
						hitCount += 1;
					}
					++this.phase;
				}
				break;
			}

			// 終了確認
			if( view.IsAnimating ) {
				return;
			}

			// Switching by name leads into OnContinuousEnter; biAttackIndex is not passed on,
			// which is why begin enter stored it in status.BiAttackIndex.
			hunter.SetState( battleMaster, "OnContinuous" );
		}

		//===============================================================================//
		// 継続攻撃
		//===============================================================================//
		public void OnContinuousEnter( BattleMaster battleMaster, Hunter hunter )
		{
			HunterView		view		= hunter.View;
			HunterStatus	status		= hunter.Status;

			// Both counters restart each time the loop phase is entered.
			this.attackCount	= 0;
			this.loopCount		= 0;
			
			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo	= status.BiAttackData.GetCombo( status.BiAttackIndex );
			BiAttackData.ParamInfo	nowParam	= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;
			
			if( nowParam == null ) {
				// 対象がなくなったらアイドルに遷移
				hunter.SetState( battleMaster, "OnIdle" );
				return;
			}

			hunter.ChangeMotion( battleMaster, nowParam.name + "_B_lp", nowParam.speed * timeScale, WrapMode.ClampForever );

			if( view.CurrentState == null ) {
				hunter.SetState( battleMaster, "OnIdle" );
				return;
			}
	
			// Counts the current combo step; skipped when _comboCount lies outside the array.
			if( hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount ) {
				hunter.Status.ComboSpAttackCount[ hunter.Status._comboCount ]++;
			}
			// 演出始動
			((Rpg.Battle.Effector.DaggerEffector)hunter.Effector).EffBeginContinuous( battleMaster, hunter );
		}
		
		//===============================================================================//
		// 継続攻撃：更新
		//===============================================================================//
		public void OnContinuous( BattleMaster battleMaster, Hunter hunter )
		{
			HunterView			view		= hunter.View;
			HunterStatus			status		= hunter.Status;
			
			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo	= status.BiAttackData.GetCombo( status.BiAttackIndex );
			BiAttackData.ParamInfo	nowParam	= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;
			// Hit index 1 is the repeated hit of the loop motion; index 0 belongs to the opening
			// and 2 to the closing motion.
			BiAttackData.HitInfo	hitInfo		= nowParam.GetHitInfo( 1 );

			if( hitInfo != null && attackCount < maxAttackCount ) {
				float		oneLoopTime	= view.CurrentState.clip.length;
				float		offsetTime	= hitInfo.frame / view.CurrentState.clip.frameRate;
				float		nowLoopTime	= view.CurrentState.time + oneLoopTime * loopCount;
				// Hits are spaced evenly over all loops and shifted by the hit frame. With a 1.0 s
				// clip, 2 loops, 4 hits and frame 6 at 30 fps, the spacing is 0.5 s and the offset
				// 0.2 s, so hits fall due at 0.2, 0.7, 1.2 and 1.7 s of total loop time. The
				// attackCount check above keeps maxAttackCount from being zero here.
				float		nowAttackTime	= ( oneLoopTime * maxLoopCount / maxAttackCount ) * attackCount + offsetTime;
				// ループ位置から確認して判定するように変更
				if( nowLoopTime >= nowAttackTime ) {
					// At most one hit lands per call, so hits that are late are caught up over
					// later calls or in the flush below.
					JudgeAttack( battleMaster, hunter, nowCombo, nowParam, hitInfo );
					attackCount	+= 1;
					hitCount	+= 1;
				}
			}

			// 終了確認
			if( view.IsAnimating ) {
				return;
			}
			// Reached each time one loop's clamped motion has ended.
			++loopCount;
			
			// 指定回数繰り返したら終了演出へ
			if( loopCount < maxLoopCount ) {
				// Restarting the motion sets CurrentState.time back near zero, so loopCount
				// supplies the elapsed loops in the timing above.
				hunter.ChangeMotion( battleMaster, nowParam.name + "_B_lp", nowParam.speed * timeScale, WrapMode.ClampForever );
				if( view.CurrentState != null ) {
					// 演出始動
					((Rpg.Battle.Effector.DaggerEffector)hunter.Effector).EffBeginContinuous( battleMaster, hunter );
					return;
				}
			}
			if( hitInfo != null ) {
				// Hits not yet landed, because they were due too late or the loop motion could not
				// restart, land now, so with a hit info the total reaches maxAttackCount.
				while( attackCount < maxAttackCount ) {
					JudgeAttack( battleMaster, hunter, nowCombo, nowParam, hitInfo );
					attackCount	+= 1;
					hitCount	+= 1;
				}
			}

			hunter.SetState( battleMaster, "OnContinuousEnd" );
		}

		//===============================================================================//
		// 継続攻撃：終了始動
		//===============================================================================//
		public System.Action OnContinuousEndEnter( BattleMaster battleMaster, Hunter hunter )
		{
			HunterView		view		= hunter.View;
			HunterStatus	status		= hunter.Status;
			
			// 最後に強制判定
			System.Action	onLeave = () => {
				if( atkKey != null ) {
					battleMaster.Extend.ForceJudgeDaggerAttack( hunter, ref atkKey );
				}

				// モーション終了時に発動している継続中のドライブ系能力をキャンセルする
				HunterInvokeRuneDrive.ForceAffect( battleMaster, hunter );

				// Combo data is cleared only when _comboCount is 0; OnContinuousEnd raises it
				// before issuing a follow-up attack.
				if( status._comboCount == 0 ) {
					hunter.ClearBiAttack();
				}
			};

			// Resets the single closing hit checked in OnContinuousEnd.
			this.phase = 0;
			
			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo	= status.BiAttackData.GetCombo( status.BiAttackIndex );
			BiAttackData.ParamInfo	nowParam	= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;
			
			if( nowParam == null ) {
				// 対象がなくなったらアイドルに遷移
				hunter.SetState( battleMaster, "OnIdle" );
				return onLeave;
			}

			hunter.ChangeMotion( battleMaster, nowParam.name + "_C", nowParam.speed, WrapMode.ClampForever );

			if( view.CurrentState == null ) {
				hunter.SetState( battleMaster, "OnIdle" );
				return onLeave;
			}
	
			
			// 演出始動(ここは表示なので、サーバー側を考慮しした記載に修正)
			hunter.Effector.EffEndAttack( battleMaster, hunter, nowParam.actionType, nowParam.buttonNo == 2 );

			return onLeave;
		}

		//===============================================================================//
		// 継続攻撃：終了
		//===============================================================================//
		public void OnContinuousEnd( BattleMaster battleMaster, Hunter hunter )
		{
			HunterView			view			= hunter.View;
			HunterStatus			status		= hunter.Status;
			
			// 当たり情報を取得
			BiAttackData.ComboInfo	nowCombo	= status.BiAttackData.GetCombo( status.BiAttackIndex );
			BiAttackData.ParamInfo	nowParam	= ( nowCombo != null ) ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;

			int					checkFrame	= (int)( view.CurrentState.time * view.CurrentState.clip.frameRate );
			BiAttackData.HitInfo	hitInfo;

			// 終了演出フレームが来た時点で、攻撃判定
			switch( this.phase ) {
			case 0:
				// Index 2 is the closing hit of the _C motion.
				hitInfo = nowParam.GetHitInfo( 2 );
				if( hitInfo != null && checkFrame >= hitInfo.frame ) {
					if( hitInfo.frame >= 0 ) {
						JudgeAttack( battleMaster, hunter, nowCombo, nowParam, hitInfo );
						hitCount += 1;
					}
					++this.phase;
				}
				break;
			}


			// 指定フレームでキャンセルできるようにする
			if( checkFrame >= nowParam.cancelFrame ) {
				// From cancelFrame on, defence is allowed and a queued gear burst or attack is
				// issued at once; a queued attack also moves the combo to its next step.
				status.NowCapability |= HunterStatus.Capability.Defence;
				if( hunter.NextAction == Hunter.Action.GearBurst ) {
					status.NowCapability	= HunterStatus.Capability.Attack;
					hunter.IssueAction( battleMaster, false );
				}else if( hunter.NextAction == Hunter.Action.Attack ) {
					status._comboCount++;
					status.NowCapability	= HunterStatus.Capability.Attack;
					hunter.IssueAction( battleMaster, false );
				}
			}

			// 終了確認
			if( view.IsAnimating ) {
				return;
			}

			hunter.SetState( battleMaster, "OnIdle" );
		}

		/// <summary>
		//===============================================================================//
		// 継続攻撃：初期化
		//===============================================================================//
		/// </summary>
		private void OnInitBattle( BattleMaster battleMaster, Hunter hunter )
		{
			// Cleared at battle start and set again for each attack at begin enter.
			this.isSpAttack = false;
		}

		/// <summary>
		//===============================================================================//
		// 攻撃判定
		//===============================================================================//
		/// </summary>
		private void JudgeAttack( BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, BiAttackData.HitInfo hitInfo, bool force = false )
		{
			int					tDamage		= nowCombo.damageRate;
			// Rates are integer percentages with truncation: addStun 30 at AddStunRate 150 gives
			// 45, and addGb 5 at rate 110 gives 5.
			int					tStun		= nowCombo.addStun * hunter.AddStunRate / 100;
			int					tAngry		= nowCombo.addAngry;
			int					tAddGb		= nowCombo.addGb * hunter.AddGbRate / 100;
			int					tAddMb		= nowCombo.addMb * hunter.AddMbRate / 100;
			
			if( this.isSpAttack ) {
				tDamage			= tDamage * spDamageRate / 100;
				tStun			= tStun * spStunRate / 100;
				tAngry			= tAngry * spAngryRate / 100;
			}


			// Whether a heart drops depends on the running hitCount, which covers the opening,
			// loop and closing hits.
			bool				dropHeart	= Rpg.Battle.Data.HunterData.Instance.daggerData.IsDropHeart( this.hitCount );

			// 攻撃情報を送信
			atkKey		= battleMaster.Extend.JudgeDaggerAttack( this.atkKey, hunter, hitInfo, nowCombo, tDamage, tStun, tAngry, tAddGb, tAddMb, 0, 0, dropHeart, this.isSpAttack );

			// Hits with rate 0 are still reported but show no hit effect.
			if( hitInfo.rate != 0 ) {
				// 演出始動
				hunter.Effector.EffHitAttack( battleMaster, hunter, nowParam.actionType, this.isSpAttack );
			}
		}
	}
}
