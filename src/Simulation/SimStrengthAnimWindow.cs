/*
 * Plays the result screen of an equipment strengthening. It runs a composition animation, then
 * fills the experience gauge step by step from the gear's starting values up to the strengthened
 * values, and finally waits for the OK button. cmdInput is a per-frame state machine driven by
 * phase. Its stages are 10–17 for the composition animations, 20–22 for the gauge fill and
 * level-ups, 30 for waiting on input, and 100–101 for a pending request. originGearData_ is the
 * working copy that the gauge advances until it reaches powerUpGearData_. The button handlers only
 * set skipFlg_, isAnimSkip_ or inputResult_, and the state machine reads them on its next frame.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimStrengthAnimWindow : SimWindowBase
	{
		/// <summary>
		/// Values that ExpUpdate returns as an int, which phase 20 compares against to choose its
		/// next step.
		/// </summary>
		enum ExpResult
		{
			Update			= 110,
			LevelUp			= 120,
			End				= 150,
		}

		/// <summary>
		/// ExpUpdate divides one level's experience span by this, so the gauge fills one level in
		/// about 14 frames.
		/// </summary>
		const int 	LEVEL_UP_FRAME			= 14;

		private SimStrengthAnimView			view_;
		private SimWindowInputResult		inputResult_;
		private SysCommandRequest			cmdRequest_;
		/// <summary>
		/// Set when the strengthening was a great success. It selects a different success sound and
		/// multiplies the shown gain by 1.5.
		/// </summary>
		private bool						isGreate_;
		/// <summary>
		/// When true, stage 12 moves on to the limit-over animation (13, 14, 16) rather than going
		/// straight to stage 15.
		/// </summary>
		private bool						isLimit_;
		/// <summary>
		/// Selects monster-core experience (a fixed 250000 per level) instead of the gear
		/// level-experience table, in ExpSetup and ExpUpdate.
		/// </summary>
		private bool						moncore_;

		private float						animStartFrame_;
		private float						levelUpFrame_;

		/// <summary>
		/// Starts as the pre-strengthening gear and is advanced in place by ExpUpdate. Stage 22
		/// replaces it with powerUpGearData_.
		/// </summary>
		private SimJsonGearData				originGearData_;
		private SimJsonGearData				powerUpGearData_;
		/// <summary>
		/// Snapshot of the starting level's stats, used as the "before" side when stage 22 redraws
		/// the final comparison.
		/// </summary>
		private SimJsonGearData				initGearData_;
		/// <summary>
		/// Skips the rest of the whole sequence: the animations jump to stage 17 and the gauge
		/// jumps to stage 22.
		/// </summary>
		private bool						skipFlg_		= false;
		/// <summary>
		/// Skips only the animation currently playing. The animation stages clear it once they have
		/// acted on it.
		/// </summary>
		private bool						isAnimSkip_;
		private int							seId_;
		private bool						isEnd_;

		public SimStrengthAnimWindow( SimJsonGearData powerUpGearData, bool isGreate, bool isLimit, bool moncore )
		{
			powerUpGearData_		= powerUpGearData;
			isGreate_				= isGreate;
			isLimit_				= isLimit;
			moncore_				= moncore;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("equip_strengs_result");

			view_ = new SimStrengthAnimView(isGreate_, isLimit_);

			// Cleared here so that the first cmdInput runs the animation. Stage 22 sets it, so a
			// later cmdInput goes straight to waiting for input.
			isEnd_ = false;
			originGearData_ = SimParamManager.strengthParameter.strengthGear;
			// Rebuilds stats for the starting level plus orbs, then copies the core and limit
			// fields that CreateGearData does not derive from id and level.
			initGearData_ = SimGearLevelUtil.CreateGearData(originGearData_.id, originGearData_.level);
			initGearData_ = SimGearLevelUtil.OrbPlusGear(initGearData_, originGearData_);
			initGearData_.moncoreExp = originGearData_.moncoreExp;
			initGearData_.moncoreLevel = originGearData_.moncoreLevel;
			initGearData_.exceedLimit = originGearData_.exceedLimit;

			return view_;
		}

		public override void cmdCreate()
		{
			switch( phase ){
			case 0:
				++phase;
				break;
			case 1:
				// Phase 1 waits for the view to finish building before phase 2 fills it with gear
				// data and the initial gauge.
				WaitCommand( view_, view_.cmdCreate );
				++phase;
				break;
			case 2:
				view_.Setup( originGearData_, SimParamManager.jsonPlayerData.hunter.weapon.id, SimParamManager.jsonPlayerData.hunter.gender );
				ExpSetup();
				
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch( phase ){
			case 0:
				phase		= 0;
				inputResult_= null;
				cmdRequest_	= null;
				skipFlg_ = false;
				isAnimSkip_		= false;

				// The sequence already finished on an earlier pass, so only the callbacks and
				// button acceptance are restored before waiting at phase 30.
				if ( isEnd_ )
				{
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase = 30;
					break;
				}

				//アニメーション開始タイマーを初期化
				animStartFrame_ = view_.baseAnimStartFrame;

				// Button presses stay unaccepted for the whole animation; only phases 30 and 22
				// re-enable them.
				WaitCommand( SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide );
				addCallback_();

                //時間のかかる処理は同じフレーム内にまとめておきたい
                view_.compositionAdd.gameObject.SetActive(true);
				view_.compositionAdd.addAnimation.Play();
				seId_ = SysAudioPlayer.PlaySE("se_synthesis_effect01");

				SimUIManager.EndAcceptButtonPress();

				phase = 10;

				break;

			// Counts down the view's start delay in seconds by subtracting deltaTime each frame.
			// Once it reaches zero, the base animation starts.
			case 10:
				phase = 10;

				if ( isAnimSkip_ )
				{
					// goto case runs stage 12's body in this same frame, so a skip does not cost
					// an extra frame.
					goto case 12;
				}

				//タイマーをデクリメント
				if( 0 < animStartFrame_ ){
					animStartFrame_ -= Time.deltaTime;
					
					break;
				}

				view_.compositionBase.baseAnimation.Play();

                ++phase;

                break;

			case 11:

				phase = 11;

				if ( isAnimSkip_ )
				{
					goto case 12;
				}

				if ( view_.compositionBase.baseAnimation.isPlaying )
				{
                    break;
				}

                ++phase;

                break;

			// Ends the base animation by moving its clip to its own length, then shows the success
			// effect.
			case 12:
				phase = 12;

				string	clipName = "composition_base_success";
                
                view_.compositionAdd.gameObject.SetActive(false);
				view_.compositionBase.baseAnimation[clipName].time = view_.compositionBase.baseAnimation[clipName].length;

				isAnimSkip_ = false;
				view_.skipButton.isEnable = true;
                view_.skipButton.gameObject.SetActive(true);

                view_.compositionSuccess.gameObject.SetActive(true);
				view_.compositionSuccess.successAnimation.Play();

				if ( skipFlg_ )
				{
					goto case 17;
				}

                if ( isGreate_ )
                {
					seId_ = SysAudioPlayer.PlaySE ( "se_synthesis_success02" );
                }
                else
                {
					seId_ = SysAudioPlayer.PlaySE ( "se_synthesis_success01" );
                }

			    // The limit-over path goes through 13 and 14. Otherwise phase becomes 15, which
			    // waits on the success animation alone.
			    if ( isLimit_ )
			    {
				    ++phase;
			    }
			    else
			    {
				    phase += 3;
			    }

                break;

			case 13:
				phase = 13;

				if ( skipFlg_ )
				{
					goto case 17;
				}

				if ( isAnimSkip_ )
				{
					goto case 14;
				}

				if ( view_.compositionSuccess.successAnimation.isPlaying )
				{
					break;
				}

                ++phase;

                break; 
				
			case 14:
				phase = 14;

				view_.compositionSuccess.gameObject.SetActive(false);
				view_.compositionLimit.gameObject.SetActive( true );
				view_.compositionLimit.successAnimation.Play();

				SysAudioPlayer.StopSEId(seId_);
				seId_ = SysAudioPlayer.PlaySE ( "se_gear_limitover" );

				isAnimSkip_ = false;

				// Goes to 16, which waits on the limit animation; stage 15 is reached only on the
				// non-limit path.
				phase += 2;

                break;   

			case 15:
				if ( isAnimSkip_ )
				{
					goto case 17;
				}

				if ( view_.compositionSuccess.successAnimation.isPlaying )
				{
					break;
				}

				phase = 17;

				break;
				
			case 16:
				phase = 16;

				if ( isAnimSkip_ )
				{
					goto case 17;
				}

				if ( view_.compositionLimit.successAnimation.GetComponent<Animation>().isPlaying)
				{
					break;
				}

                phase = 17;

                break;

			// Switches from the composition effects to the result panel and starts the gauge
			// sound. An earlier full skip jumps past the gauge fill to 22.
			case 17:
				phase = 17;

				view_.compositionAdd.gameObject.SetActive(false);
				view_.compositionSuccess.gameObject.SetActive(false);
				if ( view_.compositionLimit != null )
				{
					view_.compositionLimit.gameObject.SetActive(false);
				}

				// The view may hold either the gear panel or the monster-core panel, so each one
				// is checked for null.
				if ( view_.equipGearStrength != null )
				{
					view_.equipGearStrength.gameObject.SetActive( true );
				}
				if ( view_.equipMoncoreStrength != null )
				{
					view_.equipMoncoreStrength.gameObject.SetActive( true );		
				}
				view_.equipGearExpGauge.gameObject.SetActive( true );
				
				view_.compositionResult.gameObject.SetActive( true );
				view_.compositionBase.gameObject.SetActive( false );

				view_.compositionBg.SetActive( false );

				view_.compositionResult.okButton.gameObject.SetActive( false );
				view_.compositionResult.skipButton.gameObject.SetActive( true );

				SysAudioPlayer.StopSEId(seId_);
				seId_ = SysAudioPlayer.PlaySE("se_gage_up01");

				if ( skipFlg_ )
				{
					goto case 22;
				}
				phase = 20;

				break;

			// Runs once per frame. Each ExpUpdate call adds one step of experience, and the return
			// value decides the next step.
			case 20:
				phase = 20;

				int		ret = ExpUpdate();

				if ( skipFlg_ )
				{
					goto case 22;
				}
				// If the gear level has reached the cap for the strengthened gear's limit, the
				// fill stops at the final values.
				if ( originGearData_.level >= SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData( powerUpGearData_ ), powerUpGearData_.exceedLimit) )
				{
					goto case 22;
				}

				if ( ret == (int)ExpResult.Update )
				{
					ExpSetup();
				}
				else if ( ret == (int)ExpResult.LevelUp )
				{
					SysAudioPlayer.StopSEId(seId_);
					seId_ = SysAudioPlayer.PlaySE ( "se_gear_levelup" );

					phase = 21;
					// Stores ninety times the current frame's deltaTime, which stage 21 reduces
					// while the level-up animation plays.
					levelUpFrame_ = 90.0f * Time.deltaTime;
					view_.compositionResult.levelUpObject.SetActive( true );
					view_.compositionResult.levelUpAnim.Play();
					// Jumps into stage 21 in the same frame so the level-up animation is already
					// being watched.
					goto case 21;
				}
				else if ( ret == (int)ExpResult.End )
				{
					// The fill reached the target experience, so stage 22 runs on the next frame
					// after this final gauge redraw.
					phase = 22;
					ExpSetup();
				}

                break;

			// Waits for the level-up animation. Afterwards it returns to the fill at 20, or ends
			// at 22 if the new level is the cap.
			case 21:
				phase = 21;

				if ( skipFlg_ )
				{
					goto case 22;
				}

				if ( view_.compositionResult.levelUpAnim.isPlaying )
				{
					levelUpFrame_ -= Time.deltaTime;

					break;
				}

				view_.compositionResult.levelUpObject.SetActive( false );

				phase = 20;

				ExpSetup();

				if ( originGearData_.level >= SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData( originGearData_ ), originGearData_.exceedLimit) )
				{
					phase = 22;
				}
				else
				{
                    seId_ = SysAudioPlayer.PlaySE("se_gage_up01");
				}

                break;

			// Final state: originGearData_ becomes the strengthened data, so ExpSetup and the
			// panels show the real result whether the fill finished or was skipped.
			case 22:
				phase = 22;

				SysAudioPlayer.StopSEId(seId_);

                view_.compositionResult.levelUpObject.SetActive( false );
                view_.compositionResult.okButton.gameObject.SetActive( true );
                view_.compositionResult.skipButton.gameObject.SetActive( false );

				// Shows the menu title again, which stage 0 hid while the animation played.
				WaitCommand( SimUIManager.menuTitle, new System.Action( SimUIManager.menuTitle.cmdShow ), menuTitle, false, true );

				originGearData_ = powerUpGearData_;

				ExpSetup();
				if ( view_.equipGearStrength != null )
				{
					view_.equipGearStrength.ReSetup( initGearData_ );
					view_.equipGearStrength.SetupStrength( originGearData_, false, powerUpGearData_.exceedLimit, initGearData_.level );
					view_.equipGearStrength.ReIconSetup( originGearData_ );
				}
				else
				if ( view_.equipMoncoreStrength != null )
				{
					view_.equipMoncoreStrength.EndMoncoreLevelUp( originGearData_, initGearData_ );
					view_.equipMoncoreStrength.SetupStrength( originGearData_, false, powerUpGearData_.exceedLimit, initGearData_.level );
					view_.equipMoncoreStrength.ReIconSetup( originGearData_ );
				}

				view_.skipButton.gameObject.SetActive( false );
				SimUIManager.BeginAcceptButtonPress();

				// isEnd_ lets a later re-entry of cmdInput skip straight to waiting.
				isEnd_ = true;
				phase = 30;
				break;

			// Waits for either a pending request (go to 100) or an input result, taken from
			// OkButtonOnClick or from SimUIManager.inputResult.
			case 30:
				if ( cmdRequest_ != null )
				{
					goto case 100;
				}

				if ( inputResult_ == null )
				{
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null )
					{
						break;
					}
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 100:
				phase = 100;

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				++phase;
				break;

			// Stays in this phase until the request's result is a SimWindowInputResult.
			case 101:
				inputResult_	= cmdRequest_.result as SimWindowInputResult;
				if ( inputResult_ != null )
				{
					Done( inputResult_ );
				}
				break;
			}
		}

		/// <summary>
		/// Sets the ticker text and then runs the base show command with the same change-type
		/// argument.
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(
				TickerDef.EQUIP_STRENGTH_RESULT
			);
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		/// <summary>
		/// Must stay in step with removeCallback_. Stage 0 adds the handlers on every entry, and
		/// phases 30 and 100 remove them before leaving.
		/// </summary>
		private void addCallback_()
		{
			view_.skipButton.onPressOn					+= SkipAnimOnPress;

            view_.compositionResult.skipButton.onClick  += SkipExpAnim;
			view_.compositionResult.okButton.onClick	+= OkButtonOnClick;

            view_.compositionBase.skipEvent.onPress     += OnPressSkipEvent;
		}
		private void removeCallback_()
		{
			view_.skipButton.onPressOn					-= SkipAnimOnPress;

            view_.compositionResult.skipButton.onClick  -= SkipExpAnim;
			view_.compositionResult.okButton.onClick	-= OkButtonOnClick;

            view_.compositionBase.skipEvent.onPress     -= OnPressSkipEvent;
		}

		/// <summary>
		/// Redraws the gauge from originGearData_. For gear with level thresholds of 1000
		/// (previous) and 1600 (current) and exp 1300, the slider is 300/600 = 0.5 and the label
		/// shows 300 to the next level. For a core with moncoreExp 260000, the slider is
		/// 10000/250000 = 0.04 and the label shows 240000.
		/// </summary>
		private void ExpSetup()
		{
			if ( !moncore_ )
			{
				int	nextLevelMaxExp	= SimGearLevelUtil.getLimitLevelExp(originGearData_.level, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity) - originGearData_.exp;
				float	maxExpGauge		= SimGearLevelUtil.getLimitLevelExp(originGearData_.level, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity) - SimGearLevelUtil.getLimitLevelExp(originGearData_.level - 1, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity);
				float	nowExpGauge		= originGearData_.exp - SimGearLevelUtil.getLimitLevelExp(originGearData_.level - 1, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity);

				view_.equipGearExpGauge.expSlider.value	= nowExpGauge / maxExpGauge;

				int	getExp = SimParamManager.strengthParameter.getExp;
				if ( isGreate_ )
				{
					// The shown gain is scaled and truncated: 100 becomes 150, and 101 becomes
					// 151.
					getExp = (int)( (float)getExp * 1.5f);
				}

				view_.equipGearExpGauge.expNextLevelSlider.value = 0.0f;
				view_.equipGearExpGauge.getExpLabel.text		= "+" + getExp;
				view_.equipGearExpGauge.nextLevelExpLabel.text	= nextLevelMaxExp.ToString();

				// At the level cap, or once exp is past the current threshold, the label shows "-"
				// instead of a number.
				if ( originGearData_.level >= SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData( originGearData_ ), originGearData_.exceedLimit) || nextLevelMaxExp < 0 )
				{
					view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
				}
			}
			else
			{
				int	nextLevelMaxExp = 250000 - Mathf.FloorToInt(originGearData_.moncoreExp % 250000f);
				float	maxExpGauge		= 250000f;
				float	nowExpGauge		= originGearData_.moncoreExp % 250000f;

				view_.equipGearExpGauge.expSlider.value	= nowExpGauge / maxExpGauge;

				int	getExp = SimParamManager.strengthParameter.getExp;

				view_.equipGearExpGauge.expNextLevelSlider.value = 0.0f;
				view_.equipGearExpGauge.getExpLabel.text		= "+" +getExp;
				view_.equipGearExpGauge.nextLevelExpLabel.text	= nextLevelMaxExp.ToString();

				if ( SimGearLevelUtil.getLimitMoncoreLevelMax( originGearData_ ) <= originGearData_.moncoreLevel )
				{
					view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
				}
			}
		}

		/// <summary>
		/// Advances originGearData_ by one frame's step. For a level span of 700, the step is
		/// 700/14 = 50. For a span under 28, integer division gives 0 or 1, and the step is raised
		/// to 1. For cores the step is 250000/14 = 17857.
		/// </summary>
		private int ExpUpdate()
		{
			if ( !moncore_ )
			{
				int	maxExpGauge			= SimGearLevelUtil.getLimitLevelExp(originGearData_.level, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity) - SimGearLevelUtil.getLimitLevelExp(originGearData_.level - 1, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity);
				int	oneFrameGetExp		= maxExpGauge / LEVEL_UP_FRAME;
				if ( oneFrameGetExp <= 1 )
				{
					oneFrameGetExp = 1;
				}

				originGearData_.exp += oneFrameGetExp;

				// The target check comes before the level-up check, so reaching the target on the
				// same step as a threshold returns End without levelling up.
				if ( originGearData_.exp >= powerUpGearData_.exp  )
				{
					return (int)ExpResult.End;
				}
				else if( originGearData_.exp >= SimGearLevelUtil.getLimitLevelExp(originGearData_.level, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity) )
				{
					// Clamps exp to the threshold before raising the level, so the next span
					// starts exactly at its lower bound.
					originGearData_.exp = SimGearLevelUtil.getLimitLevelExp(originGearData_.level, SimBaseDataUtil.GetBaseData( originGearData_ ).rarity);
					++originGearData_.level;

					OriginGearUpdate();

					// Builds the before/after pair for the comparison panel: the current level,
					// and the next level plus orbs, both with the strengthened gear's limit.
					SimJsonGearData	beforeGearData	= originGearData_;
					beforeGearData.exceedLimit	= powerUpGearData_.exceedLimit;
					SimJsonGearData	afterGearData	= SimGearLevelUtil.CreateGearData( originGearData_.id, originGearData_.level+1 );
					afterGearData					= SimGearLevelUtil.OrbPlusGear( afterGearData, originGearData_ );
					afterGearData.exceedLimit		= powerUpGearData_.exceedLimit;

					if ( view_.equipGearStrength != null )
					{
						view_.equipGearStrength.ReSetup( beforeGearData );
						view_.equipGearStrength.SetupStrength( afterGearData, true, powerUpGearData_.exceedLimit, initGearData_.level );
					}
					else if ( view_.equipMoncoreStrength != null )
					{
						view_.equipMoncoreStrength.ReSetup( beforeGearData );
						view_.equipMoncoreStrength.SetupStrength( afterGearData, true, powerUpGearData_.exceedLimit, initGearData_.level );
					}
					// Shows a full gauge and "0" to the next level while the level-up animation
					// plays. Stage 21 redraws the gauge afterwards.
					view_.equipGearExpGauge.expSlider.value = 1.0f;
					view_.equipGearExpGauge.nextLevelExpLabel.text = "0";
					return (int)ExpResult.LevelUp;
				}
			}
			else
			{
				int	maxExpGauge			= 250000;
				int	oneFrameGetExp		= maxExpGauge / LEVEL_UP_FRAME;
				if ( oneFrameGetExp <= 1 )
				{
					oneFrameGetExp = 1;
				}
				originGearData_.moncoreExp += oneFrameGetExp;

				if ( originGearData_.moncoreExp >= powerUpGearData_.moncoreExp  )
				{
					return (int)ExpResult.End;
				}
				else if( originGearData_.moncoreExp >= originGearData_.moncoreLevel * 250000 )
				{
					originGearData_.exp = originGearData_.moncoreLevel * 250000;
					++originGearData_.moncoreLevel;

					OriginGearUpdate();

					SimJsonGearData	beforeGearData	= originGearData_;
					beforeGearData.exceedLimit	= powerUpGearData_.exceedLimit;
					SimJsonGearData	afterGearData	= SimGearLevelUtil.CreateGearData( originGearData_.id, originGearData_.level+1 );
					afterGearData					= SimGearLevelUtil.OrbPlusGear( afterGearData, originGearData_ );
					afterGearData.exceedLimit		= powerUpGearData_.exceedLimit;

					if ( view_.equipMoncoreStrength != null )
					{
						view_.equipMoncoreStrength.ReSetup( beforeGearData );
						view_.equipMoncoreStrength.SetupStrength( afterGearData, true, powerUpGearData_.exceedLimit, initGearData_.level );
						view_.equipMoncoreStrength.SetupMoncore( beforeGearData );
					}
					view_.equipGearExpGauge.expSlider.value = 1.0f;
					view_.equipGearExpGauge.nextLevelExpLabel.text = "0";
					return (int)ExpResult.LevelUp;

				}
			}
			return (int)ExpResult.Update;
		}

		/// <summary>
		/// The result is read by phase 30 of cmdInput on the next frame. The handler itself does
		/// not close the window.
		/// </summary>
		private void OkButtonOnClick(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Back;;
		}

		private void SkipExpAnim( int buttonNo )
		{
			skipFlg_ = true;
		}

		/// <summary>
		/// The skip button skips both the current animation and the whole remaining sequence, and
		/// it disables itself and the tap area so this happens only once.
		/// </summary>
		private void SkipAnimOnPress( int buttonNo )
		{
			skipFlg_		= true;
			isAnimSkip_		= true;
			view_.skipButton.isEnable = false;
			view_.skipButton.gameObject.SetActive(false);

			view_.compositionBase.skipEvent.enabled	= false;
		}

        /// <summary>
        /// A tap on the animation area skips only the animation playing. It acts on press, not on
        /// release.
        /// </summary>
        public void OnPressSkipEvent(GameObject go, bool isPress)
        {
			if( isPress == false ){ return; }
			isAnimSkip_		= true;
			view_.compositionBase.skipEvent.enabled	= false;
        }

		/// <summary>
		/// Recomputes the stats for the new level plus orbs and copies them onto the working data.
		/// Experience and level fields are left as they are.
		/// </summary>
		private void OriginGearUpdate()
		{
			SimJsonGearData afterGearData		= SimGearLevelUtil.CreateGearData( originGearData_.id, originGearData_.level );
			afterGearData						= SimGearLevelUtil.OrbPlusGear( afterGearData, originGearData_ );
			
			originGearData_.power				= afterGearData.power;
			originGearData_.critical			= afterGearData.critical;
			originGearData_.hp					= afterGearData.hp;
			originGearData_.fire				= afterGearData.fire;
			originGearData_.water				= afterGearData.water;
			originGearData_.wood				= afterGearData.wood;
			originGearData_.light				= afterGearData.light;
			originGearData_.dark				= afterGearData.dark;
		}
	}
}
