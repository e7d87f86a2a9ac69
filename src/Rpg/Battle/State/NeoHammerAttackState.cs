// NEOハンマー攻撃ステートクラス
using System;
using System.Collections.Generic;
using System.Linq;
using Rpg.Battle.Data;
using Rpg.Battle.Effector;
using Rpg.Battle.Widget;
using UnityEngine;

namespace Rpg.Battle.State
{
	/// <summary>
	/// State for the hammer hunter that adds a power gauge and stock system to the base attack
	/// state. The constructor links gauge and stock events to an optional on-screen button. The
	/// power and charge-power attacks spend stock. The continuous attack chain (begin, loop, end
	/// motions) adds to the gauge on each hit through ProcessContinuous.
	/// </summary>
	public class NeoHammerAttackState : HunterAttackState
	{
		#region パワーゲージ固有
		/// <summary>
		/// Number of finished loop cycles of the continuous attack. It is reset in
		/// OnContinuousBeginEnter and incremented in OnContinuous, which forces the end motion once
		/// it reaches maxAttackCount. OnContinuousEndEnter reads it to choose the tutorial trigger.
		/// </summary>
		private int attackCount;
		/// <summary>
		/// Loop cycle limit for the continuous attack, read from the option's extraParam1 when the
		/// chain begins.
		/// </summary>
		private int maxAttackCount;
		/// <summary>
		/// Gauge amount added per continuous hit before ability boosts. It is 0 during the tutorial
		/// or when the weapon gimmick level is 0, so in those cases the chain adds nothing to the
		/// gauge.
		/// </summary>
		private int addParam;
		private int minParam;
		private int maxParam;
		/// <summary>
		/// Time.time recorded when holding starts.
		/// </summary>
		private float actionStartTime;
		/// <summary>
		/// Option value recorded alongside actionStartTime when holding starts.
		/// </summary>
		private float attackTime;
		/// <summary>
		/// Charge button UI. It is null unless the hunter is the local player with a weapon gimmick
		/// level above 0 and the prefab and component both resolved. Every use is null-checked, and
		/// the usability checks fall back to HammerParam when it is null.
		/// </summary>
		private PowerChargeButton Button { get; set; }
		#endregion

		#region パワーゲージ固有
		/// <summary>
		/// Same object as hunter.Status.HammerSpecialData, so OnHolding, which reads it through
		/// Status, sees the gauge and timers set here.
		/// </summary>
		private HunterStatus.HammerPowerGaugeParams HammerParam { get; set; }
		#endregion


		/// <summary>
		/// Motion speed multiplier for the continuous chain. It is reset to 1 at each chain start
		/// and is also used for the loop and end motions, so all three play at the same speed.
		/// </summary>
		private float timeScale = 1;
		
		public NeoHammerAttackState(Rpg.Battle.BattleMaster battleMaster, Hunter hunter)
		{
			// Master hammer tuning data; gauge max, stock max and cool time come from here.
			HammerCustomData.PowerAttackInfo hammerData = HunterData.Instance.hammerData.powerAtkInfo;

			// A fresh params object replaces the old one, so the gauge starts empty and the
			// listeners below are attached to a new object, not added to the previous object's
			// listeners.
			hunter.Status.HammerSpecialData = null;
			hunter.Status.HammerSpecialData = new HunterStatus.HammerPowerGaugeParams();
			HammerParam = hunter.Status.HammerSpecialData;

			HammerParam.GaugeMax = hammerData.gaugeMax;
			HammerParam.GaugeValue = 0;

			// ハンマー強化スキル
			int val_0 = hunter.Ability.Affect(battleMaster, hunter, null, 112, 139);
			// Stock capacity is the table value plus the ability result; for example, a table
			// value of 3 and an ability result of 1 give 4 stocks.
			HammerParam.StockMax = hammerData.stockMax + val_0;

			// StartCoolTime, called after each power attack, uses this value.
			HammerParam.CoolTime = hammerData.coolTime;

			// 武器ギミックLvがあり、ローカルプレイの場合のみボタンを生成
			if (hunter.Status.WeaponGimmickLevel > 0 && hunter.Status.IsMyOwn)
			{
				// Reached only for the local player with a weapon gimmick level above 0; other
				// hunters keep Button null.
				GameObject buttonPrefab = BattleResources.GetPrefab(BattleResources.UIModelPath("HammerSkillButton"));
				if (buttonPrefab != null)
				{
					GameObject obj = UnityEngine.Object.Instantiate(
						buttonPrefab
					) as GameObject;

					if (obj != null)
					{
						// Passing false keeps the prefab's local layout when it is parented under
						// the control button panel.
						obj.transform.SetParent(RpgUIManager.ctrlButton.transform, false);

						Button = obj.GetComponent<PowerChargeButton>();
						if (Button != null)
						{
							// Registration and initialisation with StockMax happen only when the
							// PowerChargeButton component was found.
							RpgUIManager.ctrlButton.AddButtons(new RpgIfButton[] { Button });
							Button.Init(HammerParam.StockMax);
							if (TutorialUtil.IsTutorial())
							{
								// The button is forced off during the tutorial, so CanUse decides
								// the power attacks there.
								Button.forceDisable = true;
							}
						}
					}
				}
			}
			
			#region パワーゲージ
			// Mirrors stock changes on the button: add adds one stock, otherwise one is consumed
			// along with the cool time and val. Without a button the stock exists only in
			// HammerParam.
			HammerParam.onStockChanged.AddListener((add, val) =>
			{
				if (Button != null)
				{
					if (add)
					{
						Button.AddStock();
					}
					else
					{
						Button.ConsumeStock(HammerParam.CoolTime,val);
					}
				}
			});
			
			// Forwards the gauge value to the button. When the reported value reaches 1.0 or more,
			// StockValue is incremented here, whether or not a button exists.
			HammerParam.onGaugeChanged.AddListener((val) =>
			{
				if (Button != null)
				{
					Button.ModifyGage(val);
				}

				if (val >= 1.0f)
				{
					// ストックチャージ
					HammerParam.StockValue++;
				}
			});
			
			#region 0 or MAX
			// 能力で乱数をいじると面倒な事になるので決定論的に判定する
			int magicNum = HammerParam.GaugeMax *
				hunter.Ability.Affect(battleMaster, hunter, null, 99,
					139, maxParam) / 100;
			// The starting gauge is GaugeMax times the ability percentage divided by 100, capped
			// at GaugeMax. For example, with GaugeMax 1000, a result of 50 gives 500 and 150 gives
			// 1500, which is capped to 1000. The multiplication happens before the integer
			// division.
			HammerParam.GaugeValue = Mathf.Min(HammerParam.GaugeMax, magicNum); 
			#endregion

			#endregion
		}
		
		/// <summary>
		/// 通常攻撃に入った時の処理
		/// </summary>
		/// <param name="battleMaster"> バトルマスター </param>
		/// <param name="hunter"> ハンター </param>
		/// <returns></returns>
		public override Action OnAttackEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			// Normal attack entry. It resolves the combo and its parameters from the index and
			// drops to idle with no exit action when either is missing.
			HunterStatus status = hunter.Status;

			var combo = status.BiAttackData.GetCombo( biAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			if( param == null ) { hunter.SetState( battleMaster, "OnIdle" ); return null; }
			
			// param can only be non-null when combo was found, so combo.DamageCap is reached only
			// with a valid combo. The base entry returns the exit action that is passed back.
			Action nextAction = OnCommonAttackEnter( battleMaster, hunter, combo, combo.DamageCap);
			
			status.BiAttackIndex = biAttackIndex;

			return nextAction;
		}
		/// <summary>
		/// パワーゲージ攻撃
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		/// <returns></returns>
		public Action OnPowerAttackEnter(BattleMaster battleMaster, Hunter hunter)
		{
			// With a button, its CanUse decides. Without one, at least one stock and a finished
			// cool time are required. If neither holds, the hunter goes idle and null is returned.
			bool isEnable = Button == null ? HammerParam.StockValue > 0 && HammerParam.IsCoolTimeFinished : Button.CanUse;
			if (!isEnable)
			{
				hunter.SetState(battleMaster, "OnIdle");
				return null;
			}
			
			HunterStatus status = hunter.Status;

			// カスタムデータ取得
			HammerCustomData.PowerAttackInfo powerInfo = HunterData.Instance.hammerData.powerAtkInfo;
			
			var nowCombo = powerInfo.comboInfo;
			Monster monster = battleMaster.LeaderMonster;
			// The damage cap of the power combo is raised by the ability result through
			// Judgment.AddDamageCap before the base entry uses it.
			long baseDamageCap = battleMaster.Judgment.AddDamageCap( nowCombo.DamageCap, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 127 ) );
			Action nextAction = OnCommonAttackEnter( battleMaster, hunter, nowCombo, baseDamageCap );
			
			// 「最大か0」を変更
			HammerParam.GaugeValue = (HammerParam.GaugeValue == HammerParam.GaugeMax) ? 0 : HammerParam.GaugeValue;
			
			// ストック減少
			HammerParam.StockValue--;
			// The cool time starts after the stock is spent, so the next usability check waits on
			// it.
			HammerParam.StartCoolTime();
			
			// Armor is granted for the attack's duration, and running can no longer cancel it.
			status.NowCapability |= HunterStatus.Capability.TargetArmor;
			status.NowActionPolicy &= ~HunterStatus.ActionPolicy.RunCancelable;
			
			(hunter.Effector as HammerEffector).EffPowerAttack(battleMaster, hunter);
			
			// Counts power attacks started; the charge variant counts separately in
			// ChargePowerAttackNum.
			status.PowerAttackNum++;

			// Passive-break abilities are checked on every power attack entry, against the leader
			// monster.
			CheckPassiveBreake(battleMaster, hunter, battleMaster.LeaderMonster);
			
			// 最後にデフォルトブレイク状態に戻す
			return () => 
			{
				// The exit action removes the armor first, then runs the base exit action.
				status.NowCapability &= ~HunterStatus.Capability.TargetArmor;

				nextAction();
			};
		}
		
		/// <summary>
		///  ハンマー攻撃
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		public void OnPowerAttack(BattleMaster battleMaster, Hunter hunter)
		{
			// Marks the hit as special so the base OnCommonAttack treats it that way. It uses the
			// same combo data as OnPowerAttackEnter.
			isSpAttack = true;
			
			// カスタムデータ取得
			HammerCustomData.PowerAttackInfo powerInfo = HunterData.Instance.hammerData.powerAtkInfo;

			BiAttackData.ComboInfo nowCombo = powerInfo.comboInfo;
			OnCommonAttack(battleMaster, hunter, nowCombo, false);
		}

		/// <summary>
		/// ホールディング開始
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		/// <returns></returns>
		public Action OnHoldingEnter(BattleMaster battleMaster, Hunter hunter, int stockValue)
		{
			// Hold processing runs only for the hunter marked responsible; others get no indicator
			// and no exit action.
			if (!hunter.Status.IsResponsible) {
				return null;
			}
			
			HunterStatus status = hunter.Status;

			// Capability is replaced, not combined, so only attack input is accepted while
			// holding.
			status.NowCapability = HunterStatus.Capability.AttackInput;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.HoldAction;
			status.AttackGrade = 0;//必殺チャージの同時解放だけど、押し継続で必ず初段確定だと思うのでとりあえず0

			actionStartTime = Time.time;

			// The option is looked up by the first combo count; its optionParam becomes
			// attackTime.
			var option = status.BiAttackData.GetOption( status.FirstComboCount );
			attackTime = option.optionParam;
			
			var powerInfo = HunterData.Instance.hammerData.chargePowerAtkInfo;
			// ストックが2以上の場合
			if (stockValue > 1 && Button != null)
			{
				HammerParam.IndicatorTime = powerInfo.indicatorTime;
				Button.ChangeIndicator(true, powerInfo.indicatorTime);
				
				// Starts the timer that OnHolding polls through IsIndicatorTimeFinished.
				HammerParam.StartIndicatorTime();

				return () =>
				{
					Button.ChangeIndicator(false, powerInfo.indicatorTime);
				};
			}

			return null;
		}

		/// <summary>
		/// ホールディング中の処理
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		public void OnHolding(BattleMaster battleMaster, Hunter hunter, int stockValue)
		{
			if (!hunter.Status.IsResponsible) {
				return;
			}
			
			HunterStatus status = hunter.Status;
			BattleRules battleRule = BattleRules.Instance;

			var Gauge = status.HammerSpecialData;
			
			// ストックが2以上で、指定時間が過ぎた場合は強化必殺行動がおき
			if (stockValue > 1 && Gauge.IsIndicatorTimeFinished)
			{
				hunter.SetReleaseHoldChargePowerAttackAction(stockValue);
				hunter.IssueAction(battleMaster, true);
				return;
			}
			
			var Context = BattleContext.Instance;
			// Auto play counts only when auto is both enabled and switched on.
			bool isAuto = Context.IsEnableAuto && Context.IsAutoMode;
			// ストックがある場合
			// 自身で操作している場合
			// シングル
			if (stockValue > 0 && status.IsMyOwn && !hunter.Status.IsOpPress && !isAuto && !Input.GetMouseButton(0))
			{
				hunter.SetReleaseHoldPowerAttackAction();
				hunter.IssueAction(battleMaster, true);
			}
		}
		
		/// <summary>
		/// ハインパワーゲージ攻撃
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		/// <returns></returns>
		public Action OnChargePowerAttackEnter(BattleMaster battleMaster, Hunter hunter, int stockValue)
		{
			// Same usability rule as OnPowerAttackEnter, but the stock count comes from the
			// caller's stockValue.
			bool isEnable = Button == null ? stockValue > 0 && HammerParam.IsCoolTimeFinished : Button.CanUse;
			if (!isEnable)
			{
				hunter.SetState(battleMaster, "OnIdle");
				return null;
			}
			
			HunterStatus status = hunter.Status;
			
			// カスタムデータ取得
			HammerCustomData.ChargePowerAttackInfo chargeInfo = HunterData.Instance.hammerData.chargePowerAtkInfo;
			var nowCombo = chargeInfo.comboInfo;
			
			HammerCustomData.PowerAttackInfo powerInfo = HunterData.Instance.hammerData.powerAtkInfo;
			Monster monster = battleMaster.LeaderMonster;
			// 必殺ダメージupのダメージ計算用
			long baseDamageCap = battleMaster.Judgment.AddDamageCap( powerInfo.comboInfo.DamageCap, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 127 ) );
			Action nextAction = OnCommonAttackEnter( battleMaster, hunter, nowCombo, baseDamageCap );
			
			// 「最大か0」を変更
			HammerParam.GaugeValue = (HammerParam.GaugeValue == HammerParam.GaugeMax) ? 0 : HammerParam.GaugeValue;
			
			// ストック減少
			HammerParam.StockValue = HammerParam.StockValue - stockValue < 0 ? 0 : HammerParam.StockValue - stockValue;
			HammerParam.StartCoolTime();
			
			status.NowCapability |= HunterStatus.Capability.TargetArmor;
			status.NowActionPolicy &= ~HunterStatus.ActionPolicy.RunCancelable;
			
			(hunter.Effector as HammerEffector).EffCharegePowerAttack(battleMaster, hunter);
			
			// Counts charge attack starts; HammerChargePowerCount below counts its hits.
			status.ChargePowerAttackNum++;

			CheckPassiveBreake(battleMaster, hunter, battleMaster.LeaderMonster);
			
			// 最後にデフォルトブレイク状態に戻す
			return () => 
			{
				status.NowCapability &= ~HunterStatus.Capability.TargetArmor;

				nextAction();
			};
		}
		
		/// <summary>
		///  ハインパワーゲージアタック中の処理を行う
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="hunter"></param>
		/// <param name="stockValue"></param>
		public void OnChargePowerAttack(BattleMaster battleMaster, Hunter hunter, int stockValue)
		{
			// Per-frame update for the charge attack; each hit whose frame has been reached is
			// judged once, then the cancel window and motion end are checked.
			isSpAttack = true;
			
			// カスタムデータ取得
			HammerCustomData.ChargePowerAttackInfo powerInfo = HunterData.Instance.hammerData.chargePowerAtkInfo;
			
			var nowCombo = powerInfo.comboInfo;
			HunterStatus status = hunter.Status;
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam( nowCombo.actionType ) : null;
			if( nowParam != null ) 
			{
				HunterView hunterView = hunter.View;
				if( hunterView.CurrentState != null ) 
				{
					// 経過フレーム数を取得(正確には経過時間 * フレームレート = 経過フレーム数)
					int frame = (int)(hunterView.CurrentState.time * hunterView.CurrentState.clip.frameRate );
					// hitCount indexes the hit table. A hit fires once the motion frame reaches
					// its frame, and hitCount then advances so later frames look at the next hit.
					var nowHit = nowParam.GetHitInfo( hitCount );
					if( nowHit != null && frame >= nowHit.frame ) 
					{
						BattleRules battleRule = BattleRules.Instance;
						
						double expValue;
						// Stun, gear burst and monster burst are scaled by the hunter's percentage
						// rates. For example, addStun 50 with AddStunRate 120 gives 60.
						int damageVal = nowCombo.damageRate,
							stunVal = nowCombo.addStun * hunter.AddStunRate / 100,
							angryVal = nowCombo.addAngry,
							gearBurstVal = nowCombo.addGb * hunter.AddGbRate / 100,
							monsterBurstVal = nowCombo.addMb * hunter.AddMbRate / 100,
							counterVal = 1;
						
						// The special rates are applied unconditionally here, using whatever
						// values spDamageRate, spStunRate and spAngryRate currently hold.
						damageVal = damageVal * spDamageRate / 100;
						stunVal = stunVal * spStunRate / 100;
						angryVal = angryVal * spAngryRate / 100;
						// The multiplier grows as stock to the power exp up to expLimitStockNum,
						// then by 1 per extra stock. For example, with a limit of 3 and exp 2,
						// stock 2 gives 4 and stock 5 gives 9+5-3=11.
						expValue = stockValue > powerInfo.expLimitStockNum ? Math.Pow(powerInfo.expLimitStockNum, powerInfo.exp) + stockValue - powerInfo.expLimitStockNum: 
							Math.Pow(stockValue, powerInfo.exp);
						
						// baseDamageCap here is the inherited field, and expValue is passed as the
						// final float argument.
						battleMaster.JudgeHunterAttack(hunter, nowCombo, nowHit, counterVal, baseDamageCap, damageVal, stunVal, angryVal, gearBurstVal, monsterBurstVal, 0, heartNum, true, isSpAttack, false, false, 0, (float) expValue);
						
						// 補正用加算
						hitCount++;

						if (nowParam.IsLastHit(hitCount)) 
						{
							// 最終ヒットSE/VOICE再生
							hunter.Effector.EffLastAttack( battleMaster, hunter, nowParam.actionType, isSpAttack );
						}
						
						// hitStatus.Flag がある場合は再生する(連続ヒットのSE対策)
						if (nowHit.rate != 0) 
						{
							//ヒットSE/Effect再生
							hunter.Effector.EffHitAttack( battleMaster, hunter, nowParam.actionType, isSpAttack );
						}
						
						// 必殺技の発動回数
						hunter.Status.HammerChargePowerCount++;
					}
					
					// The cancel window opens at cancelFrame when it is positive. Otherwise it
					// opens at the last hit frame while a hit entry remains, or immediately (frame
					// 0) once no hit entry is left.
					if ( frame >= ( nowParam.cancelFrame > 0 ? nowParam.cancelFrame : nowHit != null ? nowParam.LastHitFrame : 0) ) 
					{
						// Defence is added in the window. A queued gear burst always interrupts,
						// while queued attack-type actions interrupt only when the hunter is not
						// in Fear.
						status.NowCapability |= HunterStatus.Capability.Defence;
						if ( hunter.NextAction == Hunter.Action.GearBurst )
						{
							// Capability is reset to Attack alone before the follow-up is issued.
							status.NowCapability = HunterStatus.Capability.Attack;
							hunter.IssueAction( battleMaster, false );
						}
						else if ( hunter.NextAction == Hunter.Action.Attack || 
								  hunter.NextAction == Hunter.Action.Counter || 
						          hunter.NextAction == Hunter.Action.Holding ||
						          hunter.NextAction == Hunter.Action.Continuous || 
								  hunter.NextAction == Hunter.Action.Sequence
						) 
						{
							if (! hunter.Condition.Check(Hunter.ConditionFactor.Fear) ) 
							{
								status.NowCapability = HunterStatus.Capability.Attack;
								hunter.IssueAction( battleMaster, false );
							}
						}
					}

					// Invincibility is removed once the frame passes specialParam.
					if ( nowParam.specialType == BiAttackData.SpecialType.Invincible && frame >= nowParam.specialParam ) {
						status.NowCapability &= ~HunterStatus.Capability.TargetNoDamage;
					}

					// The state stays while the motion plays. Falling through, including when the
					// params or animation state are missing, resets the combo counters and goes
					// idle.
					if (hunterView.IsAnimating) {
						return;	// 攻撃初段モーション継続中
					}
				}
			}

			// モーション終了
			status._comboCount = 0;
			status.FirstComboCount = 0;
			hunter.SetState(battleMaster, "OnIdle");
		}
		
		/// <summary>
		/// First stage of the continuous attack. It sets the inputs, counters, special rates and
		/// gauge gain, then plays the "_A" motion.
		/// </summary>
		public void OnContinuousBeginEnter(Rpg.Battle.BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			HunterView hunterView = hunter.View;
			HunterStatus status = hunter.Status;

			status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput | HunterStatus.Capability.ContinuousInput;

			var combo = status.BiAttackData.GetCombo( biAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			if( param == null ) { hunter.SetState( battleMaster, "OnIdle" ); return; }

			// Per-combo special attack counts are kept only for combo positions within the array.
			if (hunter.Status._comboCount < hunter.Status.ComboSpAttackCount.Length)
			{
				hunter.Status.ComboSpAttackCount[hunter.Status._comboCount]++;
			}
			
			status.BiAttackIndex = biAttackIndex;

			// Button number 2 marks the chain as special, which makes ProcessContinuous apply the
			// sp rates.
			isSpAttack = param.buttonNo == 2;
			// Starting at 0 with limitCount 1 in OnContinuousBegin lets only hit index 0 fire
			// during the begin motion.
			hitCount = 0;

			timeScale = 1;
			attackCount = 0;
			var optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
			maxAttackCount = optionInfo.extraParam1;
			spDamageRate = optionInfo.spDamageRate;
			spStunRate = optionInfo.spStunRate;
			spAngryRate = optionInfo.spAngryRate;
			addParam = TutorialUtil.IsTutorial() ? 0 : status.WeaponGimmickLevel > 0 ? optionInfo.extraParam2 : 0;

			if ( param.specialType == BiAttackData.SpecialType.SpeedUp )
			{
				// For example, an optionParam of 1.5 plays all three chain motions at 1.5 times
				// param.speed.
				timeScale *= optionInfo.optionParam;
			}

			// ClampForever holds the last frame, so the end of the motion is detected through
			// IsAnimating, not through looping.
			hunter.ChangeMotion(battleMaster, param.name+"_A", param.speed * timeScale, WrapMode.ClampForever );

			// If the motion could not start, the chain is abandoned and the hunter goes idle.
			if (hunterView.CurrentState == null) { hunter.SetState( battleMaster, "OnIdle" ); return; }
			hunter.Effector.EffBeginAttack(battleMaster, hunter, param.actionType, isSpAttack );
		}

		/// <summary>
		/// Runs the begin motion. When it finishes, it either reissues the continuous action if one
		/// is queued or moves to the loop state.
		/// </summary>
		public void OnContinuousBegin(Rpg.Battle.BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			HunterView hunterView = hunter.View;
			int frame = (int)(hunterView.CurrentState.time * hunterView.CurrentState.clip.frameRate );	// 経過フレーム数を取得(正確には経過時間 * フレームレート = 経過フレーム数)
			HunterStatus status = hunter.Status;

			var combo = status.BiAttackData.GetCombo( biAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			// ProcessContinuous returns IsAnimating, so false means the begin motion has ended.
			if( ! ProcessContinuous( battleMaster, hunter, frame, combo, param, 1 ) ) {
				if( hunter.NextAction == Hunter.Action.Continuous ) {	// 連打継続
					hunter.IssueAction( battleMaster, true );
				}
				else {	// 連打終了
					hunter.SetState( battleMaster, "OnContinuous" );
				}
			}
		}

		/// <summary>
		/// Enters one loop cycle. Setting hitCount to 1 with limitCount 2 lets exactly one hit
		/// (index 1) fire per cycle, and each re-entry through SetState resets it.
		/// </summary>
		public void OnContinuousEnter(Rpg.Battle.BattleMaster battleMaster, Hunter hunter)
		{
			HunterView hunterView = hunter.View;
			HunterStatus status = hunter.Status;

			hitCount = 1;
			var combo = status.BiAttackData.GetCombo( status.BiAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			if( param == null ) { hunter.SetState( battleMaster, "OnIdle" ); return; }

			hunter.ChangeMotion(battleMaster, param.name+"_B_lp", param.speed * timeScale, WrapMode.ClampForever );

			if (hunterView.CurrentState == null) { hunter.SetState( battleMaster, "OnIdle" ); return; }
			(hunter.Effector as HammerEffector).EffBeginContinuous(battleMaster, hunter );
		}

		public void OnContinuous(Rpg.Battle.BattleMaster battleMaster, Hunter hunter)
		{
			HunterView hunterView = hunter.View;
			int frame = (int)(hunterView.CurrentState.time * hunterView.CurrentState.clip.frameRate );	// 経過フレーム数を取得(正確には経過時間 * フレームレート = 経過フレーム数)
			HunterStatus status = hunter.Status;

			var combo = status.BiAttackData.GetCombo( status.BiAttackIndex );
			var biparam = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			// Each finished cycle increments attackCount. A queued continuous action reissues;
			// otherwise the loop repeats until maxAttackCount. For example, with 3 and no further
			// input, the third finished cycle issues the end action.
			if( ! ProcessContinuous( battleMaster, hunter, frame, combo, biparam, 2 ) ) {
				attackCount++;
				
				if( hunter.NextAction == Hunter.Action.Continuous ) {	// 連打継続
					hunter.IssueAction( battleMaster, true );
				}
				else if( attackCount < maxAttackCount ) {	// 継続
					hunter.SetState( battleMaster, "OnContinuous" );
				}
				else {	// 強制連打終了
					hunter.SetContinuousEndAction();
					hunter.IssueAction( battleMaster, true );
				}
			}
		}

		/// <summary>
		/// The "_C" finishing motion. The returned action clears the attack data on exit only if
		/// _comboCount is still 0 then, so a follow-up attack counted in OnContinuousEnd keeps it.
		/// </summary>
		public Action OnContinuousEndEnter(Rpg.Battle.BattleMaster battleMaster, Hunter hunter)
		{
			HunterView hunterView = hunter.View;
			HunterStatus status = hunter.Status;

			Action nullComboAction = () =>
			{
				if(status._comboCount == 0) {
					hunter.ClearBiAttack();
				}
			};

			var combo = status.BiAttackData.GetCombo( status.BiAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			if( param == null ) { hunter.SetState( battleMaster, "OnIdle" ); return nullComboAction; }

			hunter.ChangeMotion(battleMaster, param.name+"_C", param.speed * timeScale, WrapMode.ClampForever );

			if (hunterView.CurrentState == null) { hunter.SetState( battleMaster, "OnIdle" ); return nullComboAction; }

			// Defence input is closed for the finishing motion.
			status.NowCapability &= ~HunterStatus.Capability.DefenceInput;
			// With limitCount 3 in OnContinuousEnd, only hit index 2 fires during the finish.
			hitCount = 2;

			hunter.Effector.EffEndAttack(battleMaster, hunter, param.actionType, param.buttonNo == 2 );

			// At least one completed loop cycle fires the tutorial's max-holding event; otherwise
			// the less-holding event fires.
			if (attackCount >= 1)
			{
				TutorialEventHandler.Trigger(TutorialEventTrigger.MaxHoldingAttack);
			}
			else
			{
				TutorialEventHandler.Trigger(TutorialEventTrigger.LessHoldingAttack);
			}
			
			return nullComboAction;
		}

		public void OnContinuousEnd(Rpg.Battle.BattleMaster battleMaster, Hunter hunter)
		{
			HunterView hunterView = hunter.View;
			HunterStatus status = hunter.Status;
			int frame = (int)(hunterView.CurrentState.time * hunterView.CurrentState.clip.frameRate );	// 経過フレーム数を取得(正確には経過時間 * フレームレート = 経過フレーム数)
			var combo = status.BiAttackData.GetCombo( status.BiAttackIndex );
			var param = combo != null ? status.BiAttackData.GetParam( combo.actionType ) : null;

			// While the finish plays, reaching cancelFrame opens defence and allows a gear burst
			// or a further attack. The attack path advances _comboCount.
			if( ProcessContinuous( battleMaster, hunter, frame, combo, param, 3 ) ) {
				if ( frame >= param.cancelFrame ) {
					status.NowCapability |= HunterStatus.Capability.Defence;
					if ( hunter.NextAction == Hunter.Action.GearBurst ) {
						status.NowCapability = HunterStatus.Capability.Attack;
						hunter.IssueAction( battleMaster, false );
					}
					else if ( hunter.NextAction == Hunter.Action.Attack ) {
						status._comboCount++;
						status.NowCapability = HunterStatus.Capability.Attack;
						hunter.IssueAction( battleMaster, false );
					}
				}
			}
			else {
				// When the finishing motion has ended, the hunter returns to idle.
				hunter.SetState( battleMaster, "OnIdle" );
			}
		}



		#region  パッシブ破壊関係
		
		// 破壊条件に対するスキルのID
		private readonly SortedDictionary<int, Monster.ConditionFactor> monsterPassiveDict = new SortedDictionary<int, Monster.ConditionFactor>
		{
			{115, Monster.ConditionFactor.BreakPassiveHunterPowerDown},
			{116, Monster.ConditionFactor.BreakPassiveHunterElementDown},
			{117, Monster.ConditionFactor.BreakPassiveHunterSwordDamageDown},
			{109, Monster.ConditionFactor.BreakPassiveHunterLanceDamageDown},
			{121, Monster.ConditionFactor.BreakPassiveHunterHammerDamageDown},
			{122, Monster.ConditionFactor.BreakPassiveHunterDaggerDamageDown},
			{118, Monster.ConditionFactor.BreakPassiveHunterBowDamageDown},
			{119, Monster.ConditionFactor.BreakPassiveHunterCannonDamageDown},
			{110, Monster.ConditionFactor.BreakPassiveGearBurstDamageDown},
			{123, Monster.ConditionFactor.BreakPassiveHunterRodDamageDown},
			{120, Monster.ConditionFactor.BreakPassiveCriticalDown},
			{113, Monster.ConditionFactor.BreakPassiveGearBirdBeastDamageDown},
			{124, Monster.ConditionFactor.BreakPassiveGearInsectDamageDown},
			{125, Monster.ConditionFactor.BreakPassiveGearAquaticDamageDown},
			{111, Monster.ConditionFactor.BreakPassiveGearDivineBeastDamageDown},
			{114, Monster.ConditionFactor.BreakPassiveGearDragonDamageDown},
			{126, Monster.ConditionFactor.BreakPassiveGearFireDamageDown},
			{127, Monster.ConditionFactor.BreakPassiveGearWaterDamageDown},
			{128, Monster.ConditionFactor.BreakPassiveGearWoodDamageDown},
			{129, Monster.ConditionFactor.BreakPassiveGearLightDamageDown},
			{130, Monster.ConditionFactor.BreakPassiveGearDarkDamageDown},
			{131, Monster.ConditionFactor.BreakPassivePoisonToleranceUp},
			{132, Monster.ConditionFactor.BreakPassiveBlindToleranceUp},
			{133, Monster.ConditionFactor.BreakPassiveWeakToleranceUp},
			{134, Monster.ConditionFactor.BreakPassiveStunToleranceUp},
			{135, Monster.ConditionFactor.BreakPassiveSleepToleranceUp},
			{136, Monster.ConditionFactor.BreakPassiveFlamesToleranceUp},
			{137, Monster.ConditionFactor.BreakPassiveFreezeToleranceUp},
			{138, Monster.ConditionFactor.BreakPassiveBindToleranceUp},
			{139, Monster.ConditionFactor.BreakPassiveShockToleranceUp},
			{140, Monster.ConditionFactor.BreakPassivePowerUp},
			{141, Monster.ConditionFactor.BreakPassivePowerUpRate},
			{142, Monster.ConditionFactor.BreakPassiveFlames},
			{143, Monster.ConditionFactor.BreakPassiveFreeze},
			{144, Monster.ConditionFactor.BreakPassiveBind},
			{145, Monster.ConditionFactor.BreakPassivePetrify},
			{146, Monster.ConditionFactor.BreakPassiveBerserk},
			{147, Monster.ConditionFactor.BreakPassiveZombie},
			{148, Monster.ConditionFactor.BreakPassiveSuppression},
			{149, Monster.ConditionFactor.BreakPassiveGearGenesisDamageDown},
			{150, Monster.ConditionFactor.BreakPassiveSpellDamageDown},
			{151, Monster.ConditionFactor.BreakPassiveAllDamage}
		};

		/// <summary>
		/// Walks the dictionary keys in ascending order, since it is a SortedDictionary. For each
		/// key the hunter has the matching ability for, it applies that break. Both power attack
		/// entries call this.
		/// </summary>
		private void CheckPassiveBreake(BattleMaster battleMaster, Hunter hunter, Monster monster)
		{
			IEnumerable<int> keys = monsterPassiveDict.Select(a => a.Key);

			foreach (int passive in keys) {
				if (HasBreakAbility(battleMaster, hunter, monster, passive)) {
					AddBreakPassive(battleMaster, hunter, monster, passive);
				}
			}
		}

		private bool HasBreakAbility(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId)
		{
			// The key is checked together with the fixed ability id 177.
			return hunter.Ability.HasAbility(battleMaster, hunter, monster, affectId, 177);
		}

		private void AddBreakPassive(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId)
		{
			// The lookup cannot miss here, because this is only called with keys taken from the
			// dictionary.
			Monster.ConditionFactor conditionFactor = monsterPassiveDict[affectId];
			int abilityId = 177;
			hunter.Ability.AffectAny(battleMaster, hunter, monster, abilityId);
		}

		#endregion
		
		/// <summary>
		/// Judges at most one hit per call. The hit fires when an entry exists at hitCount,
		/// hitCount is below limitCount, and the hit frame is non-negative and reached. The return
		/// value is IsAnimating, so callers treat false as motion end whether or not a hit fired.
		/// </summary>
		private bool ProcessContinuous(Rpg.Battle.BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, int limitCount)
		{
			HunterView hunterView = hunter.View;
			Monster monster = battleMaster.LeaderMonster;

			var nowHit = nowParam.GetHitInfo( hitCount );

			if( nowHit != null && hitCount < limitCount &&
				nowHit.frame >= 0 && frame >= nowHit.frame
			) 
			{
				int damageVal = nowCombo.damageRate,
					stunVal = nowCombo.addStun * hunter.AddStunRate / 100,
					angryVal = nowCombo.addAngry,
					gearBurstVal = nowCombo.addGb * hunter.AddGbRate / 100,
					monsterBurstVal = nowCombo.addMb * hunter.AddMbRate / 100;

				// Special rates apply only when the chain began from button 2.
				if( isSpAttack ) 
				{
					damageVal = damageVal * spDamageRate / 100;
					stunVal = stunVal * spStunRate / 100;
					angryVal = angryVal * spAngryRate / 100;
				}

				battleMaster.JudgeHunterAttack(hunter, nowHit, nowCombo.DamageCap, damageVal, stunVal, angryVal, gearBurstVal, monsterBurstVal, 0, 0, true, isSpAttack, false, false, 0);
				
				// 磨くほど強くなるのはハンマーだけ
				int hanceRate = 100 + hunter.Ability.Affect( battleMaster, hunter, monster, 94, 141, addParam ); 
				int hancedAddParam = addParam * hanceRate / 100 + hunter.Ability.Affect( battleMaster, hunter, monster, 93, 141, addParam ); 
				// With addParam 0 (tutorial or no gimmick level), only the flat ability term can
				// add to the gauge.
				HammerParam.GaugeValue += hancedAddParam;
				
				// Advancing after the hit keeps the same entry from firing again on later frames.
				hitCount++;
				
				if(hunter.Status.IsMyOwn)
				{
					// The spin count is recorded only for the local player's own hunter.
					BattleContext.Instance.HammerSpinNum++;
				}
				
				// hitStatus.Flag がある場合は再生する(連続ヒットのSE対策)
				if (nowHit.rate != 0) 
				{
					//ヒットSE/Effect再生
					hunter.Effector.EffHitAttack( battleMaster, hunter, nowParam.actionType, isSpAttack );
				}
			}

			return hunterView.IsAnimating;
		}
	}
}
