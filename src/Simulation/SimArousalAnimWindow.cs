/*
 * Plays the gear arousal result sequence once the player confirms an arousal. cmdCreate builds the
 * view and fills it with the gear and the hunter's weapon and gender. cmdInput is a phase state
 * machine: it plays the material animation, the base animation and the arousal success animation
 * in turn, then shows the slot or ability result panel and waits for an input result. The skip
 * button and the base skip event set flags that the animation phases check to jump ahead through
 * the L0 and L2 labels. Callbacks are added when input starts and removed before Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimArousalAnimWindow : SimWindowBase
	{
		private SimArousalAnimView view_;
		private SimWindowInputResult inputResult_;

		SysCommandRequest cmdRequest_;

		private SimJsonGearData originGearData_;

		/// <summary>
		/// Skips only the current material or base animation; it is cleared once phase 12 has used
		/// it.
		/// </summary>
		private bool skipFlg_;
		/// <summary>
		/// Set only by the skip button and never cleared here, so it also cuts the arousal success
		/// animation short.
		/// </summary>
		private bool isAllSkip_;
		private int seId_;
		/// <summary>
		/// True once the result panel is shown, so a later input pass waits for the player instead
		/// of replaying the animations.
		/// </summary>
		private bool isEnd_;

		private const int EXP_UPDATE      = 110;
		private const int EXP_LEVEL_UP    = 120;

		public SimArousalAnimWindow(SimJsonGearData originGearData)
		{
			originGearData_ = originGearData;  
		}

		/// <summary>
		/// 初期化イベント
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("equip_arousal_result");
			isEnd_ = false;
				 
			view_ = new SimArousalAnimView(originGearData_);
			return view_;
		}


		/// <summary>
		/// 初期描画生成
		/// </summary>
		public override void cmdCreate()
		{
			// Creation takes three passes: phase 0 only advances, phase 1 waits for the view's
			// cmdCreate, and phase 2 fills the built view.
			switch(phase)
			{
			case 0:
				++phase;
				break;

			case 1:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;

			case 2:
				view_.Setup(originGearData_,
				            SimParamManager.jsonPlayerData.hunter.weapon.id,
				            SimParamManager.jsonPlayerData.hunter.gender);

				Done();
				break;
			}
		}

		/// <summary>
		/// 初期入力
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				skipFlg_ = false;

                // If the window is entered again after the sequence has finished, callbacks are
                // registered again and control goes straight to waiting in phase 20.
                if ( isEnd_ )
                {
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase = 20;
                }
                else
                {
    				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdHide);

    				addCallback_();
    				// Normal button input stays closed while the animations play; only the skip
    				// callbacks added above can react.
    				SimUIManager.EndAcceptButtonPress();

    				view_.compositionAdd.gameObject.SetActive(true);
    				view_.compositionAdd.addAnimation.Play();
    				seId_ = SysAudioPlayer.PlaySE("se_synthesis_effect01");
    				phase = 10;
                }
				break;

			case 10: // 素材選択演出
				phase = 10;

				if(skipFlg_)
				{
					goto L0;
				}

				// Returns while the clip is still playing, so the next call checks this phase
				// again.
				if(view_.compositionAdd.addAnimation.isPlaying)
				{
					return;
				}

				view_.compositionBase.baseAnimation.Play();
				phase ++;
				break;

			case 11: // 進化演出
				phase = 11;

				if(skipFlg_)
				{
					goto L0;
				}

				if(view_.compositionBase.baseAnimation.isPlaying)
				{
					return;
				}
				phase ++;
				break;

			case 12: // 進化演出強制終来？
			L0:
				phase = 12;
				string animeName = "composition_base_success";
				view_.compositionAdd.gameObject.SetActive(false);
				// Setting the clip time to its length puts the base success animation on its last
				// frame, so a skipped sequence ends in the same pose as a full one.
				view_.compositionBase.baseAnimation[animeName].time = view_.compositionBase.baseAnimation[animeName].length;
				skipFlg_ = false;

				view_.compositionArousal.gameObject.SetActive(true);
				view_.compositionArousal.successAnimation.Play();
				seId_ = SysAudioPlayer.PlaySE("se_gear_awakening");

				// A skip-button press goes straight to the result panel, but the base skip event
				// still lets the success animation play out.
				if(isAllSkip_)
				{
					goto L2;
				}
				phase ++;
				break;

			case 13: // 進化演出
				phase = 13;

				if(isAllSkip_)
				{
					goto L2;
				}

				if(view_.compositionArousal.successAnimation.isPlaying)
				{
					return;
				}
				phase ++;
				break;

			// LV表示演出
			case 14: // LV表示演出強制終来？
				// 進化演出後
			L2:
				view_.compositionAdd.gameObject.SetActive(false);
				view_.compositionArousal.gameObject.SetActive(false);
				view_.compositionBg.SetActive(false);
				view_.compositionBase.gameObject.SetActive(false);

				// A viewType of 1 shows the slot panel; any other value shows the ability panel.
				if(view_.viewType == 1 )
				{
					view_.arousalSlot.gameObject.SetActive(true);
				}
				else
				{
					view_.arousalAbility.gameObject.SetActive(true);
				}

				view_.skipButton.gameObject.SetActive(false);
				// seId_ holds the awakening sound started in phase 12, which is stopped before the
				// level-up sound plays.
				SysAudioPlayer.StopSEId(seId_);
				SysAudioPlayer.PlaySE("se_gear_levelup");


				WaitCommand(SimUIManager.menuTitle, SimUIManager.menuTitle.cmdShow, menuTitle, false, true);
				SimUIManager.BeginAcceptButtonPress();
				phase = 20;
				isEnd_ = true;
				break;

			case 20:
				if(cmdRequest_ != null)
				{
					goto case 100;
				}

				// inputResult_ is set either by OkButtonOnClick or by the UI manager; until one
				// exists the method returns and polls again.
				if(inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null)
					{
						return;
					}
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// A Back result becomes Bookmark when no further awake stage exists. For example,
				// awake.Length 3 and awakeCount 2 give 3 >= 3, which matches the rule
				// OkButtonOnClick applies.
				if (inputResult_.changeType == SimWindowChangeType.Back &&
				    originGearData_.awakeCount + 1 >= SimBaseDataUtil.GetBaseData(originGearData_).awake.Length)
				{
					inputResult_.changeType = SimWindowChangeType.Bookmark;
				}

				Done(inputResult_);
				break;

			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				++phase;
				break;	

			case 101:
				// When the cast fails, inputResult_ is null and the window does not finish on this
				// pass.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				break;
			}
		}

		/// <summary>
		/// 表示開始イベント
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10041);
			SelfCommand(base.cmdShow, args[0]);

			Done();
		}


		/// <summary>
		/// Must stay paired with removeCallback_, because phase 0 can run again after Done and
		/// would otherwise add the handlers twice.
		/// </summary>
		private void addCallback_()
		{
			view_.skipButton.onPressOn += SkipAnimOnPress;
			view_.arousalAbility.okButton.onClick += OkButtonOnClick;
			view_.arousalSlot.okButton.onClick += OkButtonOnClick;
			view_.compositionBase.skipEvent.onPress += OnPressSkipEvent;

		}
		
		private void removeCallback_()
		{
			view_.skipButton.onPressOn -= SkipAnimOnPress;
			view_.arousalAbility.okButton.onClick -= OkButtonOnClick;
			view_.arousalSlot.okButton.onClick -= OkButtonOnClick;
			view_.compositionBase.skipEvent.onPress -= OnPressSkipEvent;
		}

		/// <summary>
		/// Both result panels share this handler. It uses the same last-stage test as phase 20 to
		/// choose Bookmark or Back.
		/// </summary>
		private void OkButtonOnClick(int buttonNo)
		{
			if (originGearData_.awakeCount + 1 >= SimBaseDataUtil.GetBaseData(originGearData_).awake.Length)
			{
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Bookmark,
				};
			}
			else
			{
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Back,
				};
			}
		}


		/// <summary>
		/// スキップボタンでのpress時のコールバック
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void SkipAnimOnPress (int buttonNo)
		{
			// Ends the whole sequence: both flags are set and the button is hidden and disabled so
			// it cannot fire again.
			isAllSkip_ = true;
			skipFlg_ = true;
			view_.skipButton.isEnable = false;
			view_.skipButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Only a press, not a release, counts. The event is then disabled, so the skip takes
		/// effect once.
		/// </summary>
		public void OnPressSkipEvent(GameObject go, bool isPress)
		{
			if(isPress)
			{
				skipFlg_ = true;
				view_.compositionBase.skipEvent.enabled = false;
			}
		}
	}
}
