/*
 * Handles the lance counter. OnCounterEnter opens a counter window whose length, cancel point and
 * just-counter window come from the first combo's option data. OnCounter ticks that window: it
 * grades the counter as just while passTime is inside the accept time, allows Defence after
 * cancelTime and issues the bi-attack once attackTime is reached. OnCounterAttackEnter then sets
 * up the hit, picking a damage cap, starting the common attack, scaling the special rates by the
 * rule's counter percentages and working out the hearts restored. OnCounterAttack forwards each
 * tick to OnCommonAttack.
 */
using System;
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Effector;
using static Rpg.Battle.HunterEquipment;
using Random = UnityEngine.Random;

namespace Rpg.Battle.State
{
	public class LanceAttackState : HunterAttackState
	{
		float			passTime;
		float			attackTime;
		/// <summary>
		/// Seconds into the counter after which the Defence capability is added.
		/// </summary>
		float			cancelTime;
		/// <summary>
		/// Seconds from the start during which the counter grades as just. It is 0 when just
		/// counters are unavailable.
		/// </summary>
		float			justCounterAcceptTime;

		public LanceAttackState()
		{
		}

		public Action OnCounterAttackEnter(BattleMaster battleMaster, Hunter hunter, Monster monster, Tuple<int,int> biAttackIndex, long counterDamage)
		{
			BattleRules		rule	= BattleRules.Instance;
			BattleContext	ctx		= BattleContext.Instance;

			HunterStatus	status	= hunter.Status;
			// コンボ情報
			BiAttackData.ComboInfo	comboInfo	= status.BiAttackData.GetCombo(biAttackIndex);

			// ジャスト成功？
			bool	bJustCounter	= 1 < biAttackIndex.Value1;

			// ダメージ上限算出
			long	damageCap		= ( comboInfo != null ) ? comboInfo.DamageCap : 0L;
			// The base cap is the combo's DamageCap, or 0 without combo info. The boost comes from
			// Just_Counter abilities on a just counter and from Hit abilities otherwise.
			if ( bJustCounter )
			{
				// ジャストカウンター時のみ有効のダメージ上限補正
				damageCap = battleMaster.Judgment.AddDamageCap( damageCap, hunter.Ability.Affect(battleMaster, hunter, monster, HunterEquipment.Buff.Type.BoostHit, HunterEquipment.Buff.Category.Just_Counter) );
			}
			else
			{
				damageCap = battleMaster.Judgment.AddDamageCap( damageCap, hunter.Ability.Affect(battleMaster, hunter, monster, HunterEquipment.Buff.Type.BoostHit, HunterEquipment.Buff.Category.Hit) );
			}

			// 攻撃状態へ移行
			Action	afterAction = OnCommonAttackEnter( battleMaster, hunter, comboInfo, damageCap );

			status.BiAttackIndex	= biAttackIndex;

			// Each rule rate acts as a percentage. For example, spDamageRate 200 with
			// counterDamageRate 150 becomes 200*150/100 = 300.
			spDamageRate	= spDamageRate * rule.counterDamageRate / 100;
			spStunRate		= spStunRate   * rule.counterStunRate   / 100;
			spAngryRate		= spAngryRate  * rule.counterAngryRate  / 100;
				
			// 回復量
			BiAttackData.OptionInfo	optionInfo	= status.BiAttackData.GetOption( status.FirstComboCount );
			// The alive count is clamped to 1..table length and used as a 1-based index. With a
			// 4-entry table, 0 or 1 alive picks entry 0 and 6 alive picks entry 3. The tutorial
			// always uses 100.
			int	counterHeartRate	= TutorialUtil.IsTutorial() ?
				100 : rule.counterHeartRateByAlives[Mathf.Clamp(battleMaster.AliveHunterNum, 1, rule.counterHeartRateByAlives.Length)-1];
			// Example: counterDamage 1000, gamma 0.1, extraParam1 0 and 20 life per heart give
			// 100/20 + 0.5 = 5.5, truncated to 5. Times a rate of 80, divided by 100, that is 4.
			// Max keeps at least 1 heart.
			heartNum			= Mathf.Max( 1, (int)((counterDamage * rule.heartParamGamma+ optionInfo.extraParam1) / ctx.RecoverLifePerHeart + 0.5f ) * counterHeartRate / 100 );

			if ( monster != null )
			{
				// それ以外の効果
				hunter.Ability.AffectAny( battleMaster, hunter, monster, HunterEquipment.Buff.Category.Hit );

				if ( bJustCounter )
				{
					hunter.Ability.AffectAny( battleMaster, hunter, monster, HunterEquipment.Buff.Category.Just_Counter );
				
					// カウンター無敵補正
					float	invincible = hunter.Ability.Affect( battleMaster, hunter, monster, HunterEquipment.Buff.Type.Shield, HunterEquipment.Buff.Shield.Invincible );
					// Extra invincibility needs a just counter, a positive Invincible shield
					// ability and a combo whose param special type is Invincible.
					if ( 0 < invincible )
					{
						BiAttackData.ParamInfo	paramInfo = 
							comboInfo != null ? status.BiAttackData.GetParam(comboInfo.actionType) : null;
						if ( paramInfo != null && paramInfo.specialType == BiAttackData.SpecialType.Invincible )
						{
							// specialParam is converted from frames to seconds using the target
							// frame rate and the current animation speed. At 30 fps and speed 1, a
							// value of 30 adds 1 second.
							invincible	+= paramInfo.specialParam / (Application.targetFrameRate * hunter.View.CurrentState.speed);
							hunter.Condition.Activate( Hunter.ConditionFactor.InvincibleCoexist, 0, 0, invincible );
						}
					}
				}

				// Heal_Flat can only raise the count. Each weak, poison, blind or angry condition
				// on the monster then adds its own bonus, and every call receives the running
				// count.
				heartNum	= Mathf.Max( hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Heart, Buff.Heart.Heal_Flat, heartNum ),
				                         heartNum );
				if ( monster.Condition.Check(Monster.ConditionFactor.Weak) )
				{
					heartNum	+= hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Heart, Buff.Heart.Heal_Weaken, heartNum );
				}
				if ( monster.Condition.Check(Monster.ConditionFactor.Poison) )
				{
					heartNum	+= hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Heart, Buff.Heart.Heal_Venoms, heartNum );
				}
				if ( monster.Condition.Check(Monster.ConditionFactor.Blind) )
				{
					heartNum	+= hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Heart, Buff.Heart.Heal_Blindness, heartNum );
				}
				if ( monster.Condition.Check(Monster.ConditionFactor.Angry) )
				{
					heartNum	+= hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Heart, Buff.Heart.Heal_Enchanting, heartNum );
				}
			}

			((LanceEffector)hunter.Effector).EffSuccessCounter( battleMaster, hunter, bJustCounter );
			
			// 連続記録
			status.CounterSuccessNum++;
			if ( bJustCounter )
			{
				status.JustCounterSuccessNum++;
			}
			return afterAction;
		}

		public void OnCounterAttack(BattleMaster battleMaster, Hunter hunter, Monster monster, Tuple<int,int> biAttackIndex, long counterDamage)
		{
			// コンボ情報
			BiAttackData.ComboInfo	comboInfo	= hunter.Status.BiAttackData.GetCombo(biAttackIndex);

			OnCommonAttack( battleMaster, hunter, comboInfo, true );
		}

		public void OnCounterEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			// The per-combo special attack counter is incremented only when _comboCount is a valid
			// index into the array.
			if ( hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount )
				++hunter.Status.ComboSpAttackCount[hunter.Status._comboCount];
			HunterStatus	status	= hunter.Status;
			status.NowCapability	= HunterStatus.Capability.Attack | HunterStatus.Capability.TargetNoDamage;
			// A just counter needs a positive WeaponGimmickLevel outside the tutorial. Otherwise
			// justCounterAcceptTime is 0 and AttackGrade never reaches 1.
			bool	bJustCounter	= !TutorialUtil.IsTutorial() && status.WeaponGimmickLevel > 0;
			status.BiAttackIndex	= biAttackIndex;

			status.AttackGrade		= bJustCounter ? 1 : 0;
			passTime				= 0;
			BiAttackData.OptionInfo	optionInfo	= status.BiAttackData.GetOption( status.FirstComboCount );
			attackTime				= optionInfo.optionParam;
			cancelTime				= optionInfo.optionParam2;
			justCounterAcceptTime	= bJustCounter ? BattleRules.Instance.justCounterAcceptTime : 0;

			// アニメーション設定
			hunter.ChangeMotionCrossFade( battleMaster, "attack_08", 0.15f, 0.3f, WrapMode.ClampForever );
			
			// 猶予時間補正
			Monster	monster = battleMaster.LeaderMonster;
			// Perfect_Time acts as a percentage bonus on the accept time, capped at attackTime.
			// For example, 0.2 seconds with a bonus of 50 gives 0.3, which is cut to 0.25 if
			// attackTime is 0.25.
			int	ratio = 100+hunter.Ability.Affect( battleMaster, hunter, monster, Buff.Type.Judge, Buff.Judge.Perfect_Time );
			justCounterAcceptTime	= Mathf.Min( justCounterAcceptTime * ratio * 0.01f, attackTime );

			hunter.Effector.EffPrepareCounter( battleMaster, hunter );
		}

		public void OnCounter(BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			HunterStatus	status	= hunter.Status;
			// While either infinite-counter flag is set, the timer never advances, so the attack
			// is never issued and AttackGrade stays 0.
			if ( RpgDebugFlag.GetFlag(RpgDebugFlagType.InfinityCounter) || TutorialFlag.GetFlag(TutorialFlagType.InfinityCounter) )
			{
				status.AttackGrade	= 0;
				return;
			}
		
			passTime			+= Time.deltaTime;
			
			// AttackGrade is recomputed every tick, so it drops back to 0 once passTime passes the
			// accept time.
			status.AttackGrade	= passTime < justCounterAcceptTime ? 1 : 0;
			if ( cancelTime <= passTime )
			{
				// キャンセル可能
				status.NowCapability |= HunterStatus.Capability.Defence;
			}
			// This check runs on every tick once passTime has reached attackTime.
			if ( attackTime <= passTime )
			{
				hunter.SetAttackAction( biAttackIndex );
				hunter.IssueAction( battleMaster, true );
			}
		}
	}
}
