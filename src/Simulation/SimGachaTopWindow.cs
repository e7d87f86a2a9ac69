/*
 * Drives the gacha top screen as phase-driven commands. Each cmd method switches on phase, starts
 * a request or sequence, advances phase and returns, and a later call resumes at the new case.
 * cmdCreate and cmdShow fetch the lineup into SimParamManager and build the view. cmdInput
 * attaches button handlers that only record a ButtonPress and an id, then turns that press into a
 * sub-command or a window change. cmdGachaDraw checks stock, confirms, purchases, plays the draw
 * and refreshes the lineup. Handlers set currentGacha_, currentGachaLinuup_, buttonPress_ and
 * isFree_ and the commands read them, so the handlers are detached before a dispatched command
 * runs.
 */
using System;
using System.Linq;
using UnityEngine;
using DRAROTEC;
using NoahUnity;

namespace Simulation
{
public class SimGachaTopWindow : SimWindowBase
{
	/// <summary>
	/// Starting value for releaseMissionNo_; the constructor replaces it when a menu limit entry
	/// seals the exchange.
	/// </summary>
	const int
		RELEASE_MISSION_MEDALEXCHANGE_DEFAULT = 3;

	/// <summary>
	/// Records which control was pressed since addCallback_ last ran. The press handlers only set
	/// it, and cmdInput phase 200 turns it into a command or a window change. None means no press
	/// yet, which keeps phase 101 polling.
	/// </summary>
	enum ButtonPress
	{
		None,
		Tab,
		Single,
		Multi,
		Lineup,
		MedalExchange,
		NormalGacha,
		RecStart,
		RecStop,
		itemAlchemy,
		Free,
		Web,
		Multi2,
		BoxGachaLineup,
		BoxGachaReset,
	}

	private int counter_;
	private bool skip_;
	/// <summary>
	/// True when the home data's menu limits contain menuId 3; cmdShow and Update then grey out the
	/// medal exchange and show releaseMissionNo_.
	/// </summary>
	private bool medalExchangeSealed_;
	private int releaseMissionNo_ = RELEASE_MISSION_MEDALEXCHANGE_DEFAULT;
	/// <summary>
	/// Yes/No dialog request for a box reset. The BoxGachaReset press sets it, cmdInput phases 400
	/// to 501 await it, and phase 0 clears it.
	/// </summary>
	private SysCommandRequest cmdDialogResetBox_;
	/// <summary>
	/// Handle of the reset HTTP request made by ResetBox and polled by cmdInput phase 502.
	/// </summary>
	private SysCommandRequest cmdResetBoxRequest_;
	
	private SimGachaTopView						view_;
	private SimSeqHttpRequestGachaLineup		gachaLineup_;
	private SimWindowInputResult				inputResult_;
	/// <summary>
	/// Gacha that the last press handler resolved by id through updateCurrentGacha_. cmdGachaDraw
	/// and the lineup, box and web branches read it, and it is null if the pressed id is not in the
	/// stored lineup.
	/// </summary>
	private SimJsonGachaData					currentGacha_;
	/// <summary>
	/// Lineup that holds the current gacha or that updateCurrentLineup_ chose. Its isOpen flag
	/// decides which premium button events addCallback_ and removeCallback_ touch.
	/// </summary>
	private SimJsonGachaLineupData				currentGachaLinuup_;
	private int									prevGachaId_;
	private bool								prevIsMulti_;
	/// <summary>
	/// Purchase response from the last draw; cmdInput phase 0 shows its rewards one dialog per pass
	/// and then clears it.
	/// </summary>
	private SimJsonGachaPurchase				purchase_;
	/// <summary>
	/// Set only on the single-capsule draw path; while it is true, cmdInput phase 0 keeps showing
	/// purchase_ rewards.
	/// </summary>
	private bool								showRewardDialog_;
	
	private ButtonPress							buttonPress_;
	/// <summary>
	/// Id carried by the pressed button: a lineup id for tabs and a gacha id for draw and lineup
	/// buttons.
	/// </summary>
	private int									buttonNo_;
	private int									lineupId_;
	private SimSeqGachaDraw						gachaDraw_;
	private SimSeqGachaDraw2					gachaDraw2_;
	private SimSeqGachaDraw2Set					gachaDraw2Set_;
	/// <summary>
	/// When true the draw costs nothing: cmdGachaDraw computes num as 0 and shows the free dialog.
	/// </summary>
	private bool 								isFree_;
	/// <summary>
	/// Tab the medal exchange window opens on, chosen from the banner jump code in
	/// onPressNextScene.
	/// </summary>
	private	int 								defaultTab_;
	/// <summary>
	/// Owned stack of the item the draw costs. cmdGachaDraw phase 2 looks it up and uses it for the
	/// shortage check and for the owned count in the dialog.
	/// </summary>
	private SimJsonItemData                     drawByItem_;

	/// <summary>
	/// lineupId picks the lineup tab shown first, and it is forced to 100 while nextTutorialId is
	/// 11. Each menuLimit entry with menuId 3 seals the medal exchange; when several match, the
	/// last one's releaseMissionNo wins.
	/// </summary>
	public SimGachaTopWindow(int lineupId = 1)
	{
		lineupId_ = lineupId;
		if(SimParamManager.jsonLoginData.nextTutorialId == 11)	lineupId_ = 100;	//#DARK-1034

		// param shop車の判定#DARK-1842
		medalExchangeSealed_ = false;
		foreach(var item in SimParamManager.jsonHome.menuLimit)
		{
			if(item.menuId == 3)
			{
				medalExchangeSealed_ = true;
				releaseMissionNo_ = item.releaseMissionNo;
			}
		}
	}

	public override SimViewBase OnInitialize()
	{
		SetBGM("bgm_sim_common");
		menuTitle = SysTextData.GetText("title_gacha_top");
		bgType = SimBGType.BgGachaTop;

		view_ = new SimGachaTopView();

		return view_;
	}

	/// <summary>
	/// Destroys any draw sequence still alive, for example when the window closes mid-animation,
	/// before the base teardown runs.
	/// </summary>
	protected override void OnDestroy()
	{
		if(gachaDraw_ != null)
		{
			gachaDraw_.Destroy();
			gachaDraw_ = null;
		}
		if(gachaDraw2_ != null)
		{
			gachaDraw2_.Destroy();
			gachaDraw2_ = null;
		}
		if(gachaDraw2Set_ != null)
		{
			gachaDraw2Set_.Destroy();
			gachaDraw2Set_ = null;
		}

		base.OnDestroy();
	}

	/// <summary>
	/// Removes the tutorial arrow if one exists and stops capturing before finishing.
	/// </summary>
	public override void cmdRelease()
	{
		if(SimUIManager.tutorialArrow != null)	WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);

		WaitSequence(new SimSeqLobiStopCapturing());
		Done(null);
	}

	public override void cmdCreate()
	{
		// Phase 0 starts the lineup fetch and phase 1 polls it, replacing a failed request with a
		// new one, so it retries without limit. On success the lineup and its item list go into
		// SimParamManager, which lets cmdShow skip its own fetch, and the view is built for
		// lineupId_.
		switch(phase)
		{
		case 0:
			SimUIManager.compositionType = SimWindowCompositionType.FadeBG;

			gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			++phase;
			break;
		case 1:
			if(!gachaLineup_.request.isDone)	break;

			if(gachaLineup_.isFail)
			{
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			}
			else
			{
				SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
				SimParamManager.jsonItemGet = new SimJsonItemGet{items = gachaLineup_.jsonResult.items};
				UpdateBadgeData(gachaLineup_.jsonResult);//ガチャバッジ

				WaitSequence(new SimSeqUpdateBadgeData());//右上で回数制更新

				WaitCommand(view_, view_.cmdCreate, lineupId_);
				++phase;
			}
			break;
		case 2:
			goMenuTitle = view_.lobiRecButton.gameObject;

			//回数制かどうか
			showBothTitle = true;
			// The free button is shown only when the offer flag is set.
			view_.freeButon.isDisplay = 	Noah.Instance.GetOfferFlag();

			Done(null);
			break;
		}
	}

	public override void cmdShow()
	{
		// Phase 0 fetches the lineup only when no item list is cached. Phase 2 selects the current
		// lineup and redraws the selected tab. Phase 3 applies the seal state, runs the base show
		// and the tutorial layout, and phase 4 fills the banners.
		switch(phase)
		{
		case 0:
			if(SimParamManager.jsonItemGet != null)
			{
				goto case 2;
			}
			gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			++phase;
			break;
		case 1:
			if(!gachaLineup_.request.isDone)	break;
			
			if(gachaLineup_.isFail)
			{
				//retry rescue
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			}
			else
			{
				SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
				SimParamManager.jsonItemGet = new SimJsonItemGet{items = gachaLineup_.jsonResult.items};
				goto case 2;
			}
			break;
		case 2:
			//アレか。残して置いて見るの楽しみだったので、来るだけ戻るコマンド	#DARK-892
			phase = 2;
			updateCurrentLineup_(lineupId_);

			WaitCommand(view_, view_.cmdTabChange, view_.selectedTab);
			++phase;
			break;
		case 3:
			// Sealフラグの判定	#DARK-1842
			if(view_.medalExchange != null)
			{
				// When sealed, the exchange shows the mission that opens it, its overlay is on and
				// both of its buttons are off; Update reapplies the same state every frame.
				if(medalExchangeSealed_)
				{
					view_.medalExchange.openMission = releaseMissionNo_;
				}
				view_.medalExchange.inactive.SetActive(medalExchangeSealed_);
				view_.medalExchange.button.isEnable = !medalExchangeSealed_;
				view_.medalExchange.nextSceneButton.gameObject.SetActive(!medalExchangeSealed_);
			}

			SimUIManager.compositionType = SimWindowCompositionType.FadeBG;
			SelfCommand(base.cmdShow, args);

			//ガチャ天井
			SimUIManager.ticker.texts = SimParamManager.jsonGachaLineup.tickers;	//#DARK-788

			// Acts only while nextTutorialId is 11; see TutorialLayout.
			TutorialLayout();

			++phase;
			break;
		case 4:
			// Banner info is filled after the base show has run.
			if(view_.medalExchange != null)
			{
				view_.medalExchange.SetBannerInfo(SimParamManager.jsonGachaLineup);
			}
			if(view_.itemAlchemy != null)
			{
				view_.itemAlchemy.SetAlchemyBannerInfo(SimParamManager.jsonGachaLineup);
			}
			Done(null);
			break;
		}
	}

	//--------------------------------------------------------------------------

	public override void cmdInput()
	{
		// Phase 0 clears per-pass state and shows pending rewards. Phase 100 attaches handlers and
		// opens button input, and 101 polls until a press or a window result arrives. Phase 200
		// dispatches the press, 201 restarts at 0 unless the dispatched command produced a window
		// result, 300 refreshes the lineup, and 400 to 502 run the box reset dialog and request.
		switch(phase)
		{
		case 0:
			phase = 0;
			inputResult_ = null;
			cmdDialogResetBox_ = null;
			if(purchase_ != null)
			{
				// Shows one reward per pass. With three rewards, this pass shows reward[0] and
				// keeps the last two, the next keeps one, and the pass that shows the last one
				// clears purchase_ and showRewardDialog_. Scrolling is off meanwhile. The break
				// stays in phase 0, so the next call returns here once the dialog is done, and
				// phase 100 turns scrolling back on.
				if(purchase_.reward.Length >= 1 && showRewardDialog_)
				{
					view_.scrollView.enabled = false;
					view_.tab.scrollView.enabled = false;
					WaitSequence(new SimSeqItemMultiDialog(purchase_.reward[0]));
					if(purchase_.reward.Length >= 2)
					{
						purchase_.reward = purchase_.reward.Skip(1).Take(purchase_.reward.Length-1).ToArray();
					}
					else
					{
						showRewardDialog_ = false;
						purchase_ = null;
					}
					break;
				}
				else
				{
					// Rewards from the multi-capsule path, where showRewardDialog_ stays false,
					// are dropped without dialogs.
					purchase_ = null;
				}
			}
			if(prevGachaId_ != 0)
			{
				prevGachaId_ = 0;
			}
			goto case 100;
			
		case 1:
			// Takes a window result from the last awaited request if it produced one; otherwise
			// starts a new input pass.
			inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
			if(inputResult_ != null)
			{
				Done(inputResult_);
				break;
			}
			goto case 0;
		case 400:
			phase = 400;

			// Waits here until a reset dialog request exists.
			if(cmdDialogResetBox_ == null)	return;

			goto case 500;
		case 500:
			phase = 500;
			WaitRequest(cmdDialogResetBox_);
			++phase;
			break;
		case 501:
			// 1 returns to phase 0 without resetting and 2 sends the reset. Any other value leaves
			// phase 501 in place to be checked again on the next call.
			int resetAnswer = (int)cmdDialogResetBox_.result;
			if(resetAnswer == 1)
			{
				//リセットしない
				goto case 0;
			}
			if(resetAnswer != 2)	break;

			//ボックスリセット
			ResetBox(0);
			goto case 502;
		case 502:
			phase = 502;
			// Polls the reset request. Response code 0 updates the UI, shows the done message and
			// queues cmdUpdateGachaForBox; either outcome starts a new input pass.
			if(!cmdResetBoxRequest_.isDone)	break;

			inputResult_ = (cmdResetBoxRequest_.result as SimWindowInputResult);

			SimJsonGachaReset reset = (SimJsonGachaReset)(cmdResetBoxRequest_.result);
			if(SimHttpUtil.GetResCode(cmdResetBoxRequest_) == 0)
			{
				SimUserParamUtil.ApplyToUI();
				SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_box_do_reset"), SysUIPanelId.Dialog);
				SelfCommand(cmdUpdateGachaForBox);
				goto case 0;
			}
			else
			{
				goto case 0;
			}
		case 100:
			phase = 100;

			inputResult_ = null;//このタイミングでnull入れるから入っていたらビヒャンを実行
			// Scrolling turned off by the reward dialogs in phase 0 is turned back on here.
			view_.scrollView.enabled = true;
			view_.tab.scrollView.enabled = true;

			addCallback_();				// 当リザルト待機中に処理されるべくオン
			SimUIManager.BeginAcceptButtonPress();
			++phase;
			break;
		case 101:
			// SimUIManager.inputResult is read only when no handler has set inputResult_ directly,
			// as OnPressHelp does.
			if(inputResult_ == null)
			{
				inputResult_ = SimUIManager.inputResult;// 当リザルトが戻されることで
			}
			if(SimUIManager.tutorialArrow != null){
				SimUIManager.tutorialArrow.isDisplay = true;
			}

			// A reload goes to phase 300, which detaches the handlers before refreshing; phase 301
			// then goes to 0, and phase 100 attaches them again to the rebuilt view.
			if(isReloadGacha_())
			{
				goto case 300;//リロードへ飛んぢゃう
			}
			
			if(buttonPress_ == ButtonPress.None && inputResult_ == null)
			{
				//ここで抜けるのは、buttonPress_で制御していないものは終了とする
				break;
			}
			// Handlers come off before any command runs, so buttonPress_, isFree_ and
			// currentGacha_ stay fixed while that command reads them.
			removeCallback_();							// 当リザルトが会得されたのでオフ
			SimUIManager.EndAcceptButtonPress();

			if(inputResult_ != null)
			{
				Done(inputResult_);
				break;
			}
			goto case 200;
		case 200:
			phase = 200;
			// Presses that run a sub-command fall through to ++phase and reach 201, and presses
			// that change window end the command and return. RecStart and RecStop have no branch,
			// so they go straight to 201.
			switch(buttonPress_)
			{
			case ButtonPress.None:
				//ここに来ていい筈がない
				break;
				
			case ButtonPress.Tab:
				SelfCommand(cmdTabChange, buttonNo_);
				break;
				
			case ButtonPress.Single:
				SelfCommand(cmdGachaDraw, buttonNo_, false);
				break;
			
			case ButtonPress.Multi:
			case ButtonPress.Multi2:
				SelfCommand(cmdGachaDraw, buttonNo_, true);
				break;

			case ButtonPress.Lineup:
				Done(new SimWindowInputResult{
					              changeType	= SimWindowChangeType.Next,
                    			  nextWindow	= new SimGachaLineupWindow(currentGacha_)
				});
				return;
			case ButtonPress.BoxGachaLineup:
				// Opens the current gacha's rate page in a dialog web view, with multi fixed to 1.
				Done(new SimWindowInputResult
                {
					changeType	= SimWindowChangeType.Open,
					nextWindow 	= new SimWebViewWindow("排出確率", SysBuildSetting.simServer + "/socialsv/webview/GachaRateView.do?gacha_id={0}&multi={1}".FormatString(currentGacha_.gachaId, 1), WebViewSize.Dialog)
				});
				return;
			case ButtonPress.BoxGachaReset:
				// Only queues the dialog; phase 400 waits for its request.
				cmdDialogResetBox_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("gacha_box_reset"), SysUIPanelId.Dialog).request;
				phase = 400;
				return;

			case ButtonPress.MedalExchange:
				Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimGachaMedalExchangeWindow(defaultTab_)});
				return;

			case ButtonPress.itemAlchemy:
				Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimAlchemyTopWindow(2)});
				return;

			case ButtonPress.Free:
				SelfCommand(cmdFree);
				break;

			case ButtonPress.Web:
				// Opens the current gacha's url in a dialog web view.
				WaitSequence(new SimSeqWebViewDialog(title: SysTextData.GetText("webview_info"), url: currentGacha_.url, size: WebViewSize.Dialog));
				break;
			}
			++phase;
			break;
		case 201:
			inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
			if(inputResult_ != null)
			{
				Done(inputResult_);
				break;
			}
			goto case 0;
		case 300:
			phase = 300;

			// Detaches the handlers before the refresh; phase 301 then restarts the pass at 0,
			// which attaches them again.
			removeCallback_();							// 当リザルトが会得されたのでオフ
			SimUIManager.EndAcceptButtonPress();
			
			SelfCommand(this.cmdUpdateGacha);
			++phase;
			break;
		case 301:
			goto case 0;
			
		default:
			break;
		}
	}

	public override void Update()
	{
		// Runs every frame: reapplies the medal exchange seal, puts the record buttons back to
		// start once recording has stopped, and refreshes both banners from the stored lineup.
		if(view_ != null && view_.medalExchange != null)
		{
			// #DARK-1842
			view_.medalExchange.button.isEnable = !medalExchangeSealed_;
			view_.medalExchange.inactive.SetActive(medalExchangeSealed_);
			view_.medalExchange.nextSceneButton.gameObject.SetActive(!medalExchangeSealed_);
			if(medalExchangeSealed_)
			{
				view_.medalExchange.openMission = releaseMissionNo_;
			}
		}

		if( view_ != null && view_.lobiRecButton != null && view_.lobiRecButton.buttonStop.isDisplay && !SimLobiSetting.isRecording)
		{
			view_.lobiRecButton.buttonStart.isDisplay = true;
			view_.lobiRecButton.buttonStop.isDisplay = false;
		}

		if(view_ != null && view_.medalExchange != null)
		{
			view_.medalExchange.SetBannerInfo(SimParamManager.jsonGachaLineup);
		}
		if(view_ != null && view_.itemAlchemy != null)
		{
			view_.itemAlchemy.SetAlchemyBannerInfo(SimParamManager.jsonGachaLineup);
		}
	}

	//--------------------------------------------------------------------------
	
	private void cmdTabChange()
	{
		// args[0] is the tab's lineup id taken from buttonNo_. After the view switches, the banner
		// animation plays and unused resources are collected.
		switch(phase)
		{
		case 0:
			WaitCommand(view_, view_.cmdTabChange, args[0]);
			++phase;
			break;
		case 1:
			view_.PlayGachaBanner();	//バナーアニメ
			SysResourceRequestPool.GarbageCollect();
			Done(null);
			break;
		}
	}
	
	private void cmdGachaDraw()
	{
		// args are the gacha id, the multi flag and an optional retry flag. These locals are
		// recomputed on every call from currentGacha_, buttonPress_ and isFree_, which is why the
		// handlers stay detached while the draw runs.
		int  gachaId 		= 	(int)args[0];

		bool isMulti 		= 	(bool)args[1];

		bool isRetry 		= 	args.Length < 3 ? false : (bool)args[2];

		bool isThirdGacha 	= buttonPress_ == ButtonPress.Multi2;
		// For example, a paid Multi2 press gives num = multiItemNum2, itemId = multiItemId2 and
		// multi = multiNum2. A free single press gives num 0, itemId singleItemId and multi 1.
		int num				= isFree_ ? 0 : isThirdGacha ? currentGacha_.multiItemNum2 : isMulti ? currentGacha_.multiItemNum : currentGacha_.singleItemNum;
		int itemId			= isThirdGacha ? currentGacha_.multiItemId2  : isMulti ? currentGacha_.multiItemId  : currentGacha_.singleItemId;
		int multi			= isThirdGacha ? currentGacha_.multiNum2     : isMulti ? currentGacha_.multiNum     : 1;
		
		switch(phase)
		{
		case 0:
			phase = 0;
			// A multi request against a gacha whose multiNum is 0 ends at once.
			if(isMulti && currentGacha_.multiNum == 0)
			{
				Done(null);
				break;
			}
			
			// The item list cached by the lineup fetch is reused; the item list is fetched first
			// only when no list is cached.
			if(SimParamManager.jsonItemGet != null)
			{
				goto case 2;
			}
			WaitSequence(new SimSeqHttpRequestItemGet());
			++phase;
			break;
		case 1:
			phase = 1;
			if(SimHttpUtil.IsFail(lastRequest))
			{
				Done(null);
				break;
			}
			SimParamManager.jsonItemGet = (SimJsonItemGet)lastRequest.result;
			goto case 2;
		case 2:
			phase = 2;
			// Looks up the owned stack of the cost item; an id missing from the list ends the draw
			// after a log line.
			drawByItem_ = System.Array.Find(SimParamManager.jsonItemGet.items, p => p.id == itemId);
			if(drawByItem_ == null)
			{
				SysDebug.Log("Unknown itemId: {0}".FormatString(itemId));
				Done(null);
				break;
			}
			// For example, owning 3 with num 5 is a shortage, and on a paidOnly gacha num also
			// must not exceed the paid rainbow gear count. A retry ends quietly. Otherwise phase
			// is set to the matching shortage dialog and the method returns, so the next call
			// enters that branch.
			if(num > drawByItem_.num || (currentGacha_.paidOnly && num > SimParamManager.jsonHome.userParam.rainbowGearPaid))
			{
				if(isRetry)
				{
					Done(null);
					break;
				}
				
				switch(itemId)
				{
				case 10000002:
					phase = 1100;	// ギア数が少ないみたいよ
					return;
				case 10000004:
					phase = 1200;	// スタミナが足りないわね
					return;
				case 10000005:
					phase = 1300;	// 競争メダルがないわよ
					return;
				default:
					phase = 1400;	// item
					return;
				}
			}
			goto case 200;
		//--------------------------------------------
		case 200://ここからガチャ
			phase = 200;
			// During a tutorial the existing arrow is removed before the confirm dialog opens.
			if(SimParamManager.jsonLoginData.nextTutorialId != 0 && SimUIManager.tutorialArrow != null)
			{
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}

			// num 0 means a free draw, which shows the free text with only the draw count.
			if(num != 0)
			{
				// During a tutorial an arrow is placed at a fixed offset from the centre and the
				// dialog uses NoEnable; outside it the dialog uses No.
				if(SimParamManager.jsonLoginData.nextTutorialId != 0)
				{
					Vector2 offsetPos = new Vector2(124f, -124f);
					Quaternion rotation = new Quaternion(0, 0, 180, 0);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.Center, offsetPos, true, rotation);
					string freeField = string.Empty;
					string breakField = string.Empty;
					if(itemId == 10000002)		// ギアは有償以外の場合フィールド追記を行う
					{
						if(currentGacha_.paidOnly)		freeField = "[ff0000]有償[-] ";

						breakField = "(有償：" + SimParamManager.jsonHome.userParam.rainbowGearPaid + "個　無償：" + SimParamManager.jsonHome.userParam.rainbowGearFree + "個)";
					}
					
					WaitSequence(new SimSeqMessageDialog(isRetry ? SysTextData.GetText("gacha_retry_title", currentGacha_.title) : currentGacha_.title, SysTextData.GetText("gacha_dialog_item2", SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, num), multi.ToString(), SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, drawByItem_.num), breakField), SimDialogButtonInfo.NoEnable, new SimDialogButtonInfo{text = SysTextData.GetText(isRetry ? "common_retry" : "common_yes"), color = isRetry ? SimDialogButtonColor.Yellow : SimDialogButtonColor.Blue}));
				}
				else
				{
					string freeField = string.Empty;
					string breakField = string.Empty;
					// For item 10000002 the message gets the paid and free rainbow gear counts
					// appended, and a paidOnly gacha also gets a red marker before the item name.
					if(itemId == 10000002)		// ギアは有償以外の場合フィールド追記を行う
					{
						if(currentGacha_.paidOnly)		freeField = "[ff0000]有償[-] ";

						breakField = "(有償：" + SimParamManager.jsonHome.userParam.rainbowGearPaid + "個　無償：" + SimParamManager.jsonHome.userParam.rainbowGearFree + "個)";
					}
					
					
					WaitSequence(new SimSeqMessageDialog(isRetry ? SysTextData.GetText("gacha_retry_title", currentGacha_.title) : currentGacha_.title, SysTextData.GetText("gacha_dialog_item2", freeField + SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, num), multi.ToString(), SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, drawByItem_.num), breakField), SimDialogButtonInfo.No, new SimDialogButtonInfo{text = SysTextData.GetText(isRetry ? "common_retry" : "common_yes"), color = isRetry ? SimDialogButtonColor.Yellow : SimDialogButtonColor.Blue}));
				}
			}
			else
			{
				WaitSequence(new SimSeqMessageDialog(currentGacha_.title, SysTextData.GetText("gacha_dialog_item_free", multi.ToString()), SimDialogButtonInfo.No, new SimDialogButtonInfo{text = SysTextData.GetText(isRetry ? "common_retry" : "common_yes"), color = isRetry ? SimDialogButtonColor.Yellow : SimDialogButtonColor.Blue}));
			}
			++phase;
			break;
		case 201:
			// Outside a tutorial, result 1 is the first dialog button and cancels the draw. During
			// a tutorial no cancel is checked, and the arrow is removed once the dialog is done.
			if(SimParamManager.jsonLoginData.nextTutorialId == 0)
			{
				if((int)lastRequest.result == 1)
				{
					Done(null);
					break;
				}
			}
			else
			{
				if(lastRequest.isDone && SimUIManager.tutorialArrow != null)
				{
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
				}
			}
			// multi is sent as 1 or 0, and type 1 marks the Multi2 button.
			WaitSequence(new SimSeqHttpRequestGachaPurchase{gachaId = gachaId, multi = isMulti ? 1 : 0, type = isThirdGacha ? 1 : 0});
			++phase;
			break;
		case 202:
			// A failed purchase refreshes the lineup before ending.
			if(SimHttpUtil.IsFail(lastRequest))
			{
				SelfCommand(cmdUpdateGacha);
				Done(null);
				break;
			}

			prevGachaId_ = gachaId;
			prevIsMulti_ = isMulti;
			purchase_ = (SimJsonGachaPurchase)lastRequest.result;
			// Deducts the cost locally at once; a free draw deducts 0.
			SimItemUtil.AddItemNum(itemId, -num, currentGacha_.paidOnly);
			goto case 300;
		//--------------------------------------------
		// リザルト系
		case 300:
			phase = 300;

			// A tutorial id in the response replaces the stored one, and the cached equipment data
			// is cleared.
			if(purchase_.nextTutorialId != 0)
			{
				SimParamManager.jsonLoginData.nextTutorialId = purchase_.nextTutorialId;
			}
			SimParamManager.jsonEquipDatas = null;

			// A single capsule plays the draw in this window (400); several go straight to
			// SimGachaDrawWindow (600).
			if(purchase_.capsule.Length == 1)	goto case 400;
			else								goto case 600;
			
		case 400:
			phase = 400;
			// Marks the rewards to be shown by the reward dialogs in cmdInput phase 0.
			showRewardDialog_ = true;

			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			
			WaitSequence(new SysSeqFadeBlack(0.2f));
			++phase;
			break;
		case 401:
			// The window's panel is hidden while the draw animation runs on the main panel; phase
			// 405 shows it again.
			SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.SetActive(false);
			gachaDraw_ = new SimSeqGachaDraw(currentGacha_, purchase_, SysUIPanelId.Main);
			addCallback2_();						// 当リザルト待機中に処理されるべくオン
			++phase;
			break;
		case 402:
			// The skip button ends this wait early.
			if(!skip_ && !gachaDraw_.request.isDone)	break;
			
			gachaDraw_.Destroy();
			gachaDraw_ = null;

			// A capsule with a nested set hands over to the set animation and then to
			// SimGachaDrawWindow instead of finishing here.
			if(purchase_.capsule[0].set.Length > 0)
			{
				goto case 500;
			}
			
			gachaDraw2_ = new SimSeqGachaDraw2(currentGacha_, purchase_.capsule[0], SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.GetComponentsInChildren<UIPanel>(), false);
			++phase;
			break;
		case 403:
			// skip_ is copied on every call, so a skip pressed during this animation still reaches
			// it.
			gachaDraw2_.skip = skip_;
			if(!gachaDraw2_.request.isDone)	break;
			
			gachaDraw2_.Destroy();
			gachaDraw2_ = null;
			
			removeCallback2_();						// 当リザルトが会得されたのでオフ

			// A window result from the last awaited request makes phase 405 end the draw with it.
			inputResult_ = lastRequest.result as SimWindowInputResult;

			gachaLineup_ = new SimSeqHttpRequestGachaLineup();	// Health gachaLineup for update
			WaitSequence(gachaLineup_);
			
			++phase;
			break;
		case 404:
			// A failed refresh is retried without limit while staying in phase 404.
			if(gachaLineup_.isFail)
			{
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();	// Health gachaLineup for Retry
				WaitSequence(gachaLineup_);
				break;
			}
			
			SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
			UpdateBadgeData(gachaLineup_.jsonResult);//ガチャバッジ

			// Applies the capsule deltas to the user params and the UI after the fresh lineup is
			// stored.
			updateGachaPurchaseResult_(purchase_);
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			
			WaitCommand(view_, view_.cmdTabChange, view_.selectedTab);
			++phase;
			break;
		case 405:
			SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.SetActive(true);

			view_.PlayGachaBanner();				//バナーアニメ

			// A tutorial still in progress leaves for the home quest window.
			if(SimParamManager.jsonLoginData.nextTutorialId != 0)
			{
				inputResult_ = new SimWindowInputResult{changeType   = SimWindowChangeType.Top,
				                                        nextWindow   = new SimHomeQuestWindow(null),
				                                        select       = SimMenuButtonSelect.Home,
				};
				Done(inputResult_);
			}
			else
			{
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					WaitSequence(new SysSeqFadeClear(0.2f));	// 暗すぎるので
					++phase;
				}
			}
			break;
		case 406:
			Done(null);
			break;

		case 500:
			phase = 500;
			gachaDraw2Set_ = new SimSeqGachaDraw2Set(currentGacha_, purchase_.capsule[0], SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.GetComponentsInChildren<UIPanel>());
			++phase;
			break;
		case 501:
			// Same per-call skip copy as phase 403.
			gachaDraw2Set_.skip = skip_;
			if(!gachaDraw2Set_.request.isDone)	break;
			
			gachaDraw2Set_.Destroy();
			gachaDraw2Set_ = null;

			removeCallback2_();						// 当リザルトが会得されたのでオフ

			// The set path passes true to SimGachaDrawWindow, while the multi-capsule path in 601
			// passes false.
			SimUIManager.compositionType = SimWindowCompositionType.FadeBlack;
			Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimGachaDrawWindow(currentGacha_, purchase_, view_, true, isThirdGacha)});
			break;

		case 600:
			phase = 600;
			WaitSequence(new SysSeqFadeBlack(0.2f));
			++phase;
			break;
		case 601:
			SimUIManager.compositionType = SimWindowCompositionType.FadeBlack;
			Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimGachaDrawWindow(currentGacha_, purchase_, view_, false, isThirdGacha)});
			break;
		//--------------------------------------------
		// ギア関連
		case 1000:
			// Three-button dialog: result 1 opens gear strengthening, 2 opens delivery, and
			// anything else ends the command.
			phase = 1000;
			string mes = SysTextData.GetText("gacha_dialog_gear_full");
			SimDialogButtonInfo b1 = new SimDialogButtonInfo{text = SysTextData.GetText("common_gear_strengs")};
			SimDialogButtonInfo b2 = new SimDialogButtonInfo{text = SysTextData.GetText("common_gear_delivery")};
			SimDialogButtonInfo b3 = new SimDialogButtonInfo{text = SysTextData.GetText("common_cancel")};
			WaitSequence(
				new SimSeqMessageDialog(mes, b1, b2, b3));
			++phase;
			break;
		case 1001:
			switch((int)lastRequest.result)
			{
				case 1:
					Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimStrengthGearSelectWindow(0)});
					break;
				case 2:
					Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimDeliverySelectWindow(0)});
					break;
				case 3:
				default:
					Done(null);
					break;
			}
			break;

			
		case 1100:
			phase = 1100;
			// Cancel is button 1 and Shop is button 2; only 2 opens the shop window.
			string mes1 = SysTextData.GetText("gacha_dialog_lack_cp");
			SimDialogButtonInfo bi1 = new SimDialogButtonInfo{text = SysTextData.GetText("common_cancel"), color = SimDialogButtonColor.Red};
			SimDialogButtonInfo bi2 = new SimDialogButtonInfo{text = SysTextData.GetText("common_shop")};
			WaitSequence( new SimSeqMessageDialog(mes1, bi1, bi2));
			++phase;
			break;
		
		case 1101:
			switch((int)lastRequest.result)
			{
				case 1:
				default:
					Done(null);
					break;
				case 2:
					Done(new SimWindowInputResult{changeType = SimWindowChangeType.Next, nextWindow = new SimShopWindow(false, false)});
					break;
			}
			break;
			
		case 1200:
			phase = 1200;
			// The message shows the cost of num together with the draw count.
			string need1 = SimItemUtil.GetItemNum(10000004, num);		//必要スタミナ
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_fp", need1, multi.ToString()), SysUIPanelId.Dialog));
			++phase;
			break;
		
		case 1201:
			Done(null);
			break;
			
		case 1300:
			phase = 1300;
			string need2 = SimItemUtil.GetItemNum(10000005, num);
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_competition", need2), SysUIPanelId.Dialog));
			++phase;
			break;
			
		case 1301:
			Done(null);
			break;
			
		case 1400:
			phase = 1400;
			// Any other cost item: the message names the item, the gacha and the cost.
			string itemName = SimItemUtil.GetItemName(itemId);
			string itemNum = SimItemUtil.GetItemNum(itemId, num);
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_item", itemName, currentGacha_.title, itemNum), SysUIPanelId.Dialog));
			++phase;
			break;
			
		case 1401:
			Done(null);
			break;
		}
	}

	private void cmdFree()
	{
		// Runs the offer sequence and ends.
		switch(phase)
		{
		case 0:
			WaitSequence(new SimSeqNoahOffer());
			++phase;
			break;
		case 1:
			Done(null);
			break;
		}
	}

	private void cmdUpdateGacha()
	{
		// Refetches the lineup, retrying without limit, stores it with its badge data, redraws the
		// selected tab and replays the banner. Unlike cmdCreate, it does not refresh the cached
		// item list.
		switch(phase)
		{
		case 0:
			gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			WaitSequence(gachaLineup_);
			++phase;
			break;
		case 1:
			if(gachaLineup_.isFail)
			{
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				WaitSequence(gachaLineup_);
				break;
			}
			SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
			UpdateBadgeData(gachaLineup_.jsonResult);//ガチャバッジ
			
			WaitCommand(view_, view_.cmdTabChange, view_.selectedTab);
			++phase;
			break;
		case 2:
			view_.PlayGachaBanner();	//バナーアニメ
			Done(null);
			break;
		}
	}

	private void cmdUpdateGachaForBox()
	{
		// Does the same fetch as cmdUpdateGacha, then re-resolves currentGachaLinuup_ from
		// lineupId_ and redraws the selected tab a second time against it.
		switch(phase)
		{
		case 0:
			gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			WaitSequence(gachaLineup_);
			++phase;
			break;
		case 1:
			if(gachaLineup_.isFail)
			{
				gachaLineup_ = new SimSeqHttpRequestGachaLineup();
				WaitSequence(gachaLineup_);
				break;
			}
			SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
			UpdateBadgeData(gachaLineup_.jsonResult);//ガチャバッジ
			
			WaitCommand(view_, view_.cmdTabChange, view_.selectedTab);
			++phase;
			break;
		case 2:
			// 表示中のラインナップを変更
			updateCurrentLineup_(lineupId_);

			WaitCommand(view_, view_.cmdTabChange, view_.selectedTab);
			++phase;
			break;
		case 3:
			view_.PlayGachaBanner();	//バナーアニメ
			Done(null);

			// Runs the same reset as cmdInput phase 100, but does not move that phase; input stays
			// at 101, so handlers attached earlier are taken off before being added again.
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			inputResult_ = null;//このタイミングでnull入れるから入っていたらビヒャンを実行
			view_.scrollView.enabled = true;
			view_.tab.scrollView.enabled = true;

			addCallback_();				// 当リザルト待機中に処理されるべくオン
			SimUIManager.BeginAcceptButtonPress();
			break;
		}
	}

	//--------------------------------------------------------------------------
	
	private void addCallback_()
	{
		// Press state is reset first, so phase 101 waits for a new press. Each += must be matched
		// by removeCallback_, because attaching twice would fire a handler twice per click.
		buttonPress_ = ButtonPress.None;
		buttonNo_ = 0;
		// Tab buttons carry their lineup id and gacha buttons carry their gacha id; the handlers
		// read these back as buttonNo.
		foreach(SimUIGachaTabIcon tab in view_.tab.icons)
		{
			tab.button.buttonNo = tab.lineupId;
			tab.button.onClick += OnPressTab;
		}
		
		foreach(SimUIGachaNormal normalGacha in view_.normalGachas)
		{
			normalGacha.buttonSingleGacha.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonSingleGacha.onClick += OnPressGachaSingle;
			normalGacha.buttonMultiGacha.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonMultiGacha.onClick += OnPressGachaMulti;
			normalGacha.buttonMulti2Gacha.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonMulti2Gacha.onClick += OnPressGachaMulti2;
			normalGacha.buttonFreeGacha.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonFreeGacha.onClick += OnPressGachaSingleFree;
			normalGacha.buttonFreeGachaMulti.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonFreeGachaMulti.onClick += OnPressGachaMultiFree;
			normalGacha.buttonLineup.buttonNo = normalGacha.gachaData.gachaId;
			normalGacha.buttonLineup.onClick += OnPressGachaLineup;
		}
		
		foreach(SimUIGachaPremium premiumGacha in view_.premiumGachas)
		{
			// An open lineup gets working premium draw buttons, while a closed one gets only the
			// disabled-click handler, which does nothing. This reads currentGachaLinuup_, so it
			// must be set, as cmdShow phase 2 does, whenever premium frames exist.
			if(currentGachaLinuup_.isOpen)
			{
				if(premiumGacha.frame.buttonSingleGacha != null){
					premiumGacha.frame.buttonSingleGacha.buttonNo = premiumGacha.frame.gachaData.gachaId;
				}
				if(premiumGacha.frame.buttonSingleGacha != null){
					premiumGacha.frame.buttonSingleGacha.onClick += OnPressGachaSingle;
				}
				if(premiumGacha.frame.buttonMultiGacha != null){
					premiumGacha.frame.buttonMultiGacha.buttonNo = premiumGacha.frame.gachaData.gachaId;
				}
				if(premiumGacha.frame.buttonMultiGacha != null){
					premiumGacha.frame.buttonMultiGacha.onClick += OnPressGachaMulti;
				}
			}
			else
			{
				if(premiumGacha.frame.buttonSingleGacha != null){
					premiumGacha.frame.buttonSingleGacha.onClickDisable += OnPressGachaDisable;
				}
				if(premiumGacha.frame.buttonMultiGacha != null){
					premiumGacha.frame.buttonMultiGacha.onClickDisable += OnPressGachaDisable;
				}
			}
			premiumGacha.frame.buttonLineup.buttonNo = premiumGacha.frame.gachaData.gachaId;
			premiumGacha.frame.buttonLineup.onClick += OnPressGachaLineup;
			premiumGacha.frame.buttonBoxLineup.buttonNo = premiumGacha.frame.gachaData.gachaId;
			premiumGacha.frame.buttonBoxLineup.onClick += OnPressBoxGachaLineup;
			premiumGacha.frame.buttonBoxReset.buttonNo = premiumGacha.frame.gachaData.gachaId;
			premiumGacha.frame.buttonBoxReset.onClick += OnPressBoxGachaReset;
			premiumGacha.frame.buttonWeb.buttonNo = premiumGacha.frame.gachaData.gachaId;
			premiumGacha.frame.buttonWeb.onClick += OnPressGachaWeb;
		}

		if(view_.medalExchange != null)
		{
			view_.medalExchange.button.onClick += OnPressMedalExchange;
			view_.medalExchange.arrowLeftButton.onClick += OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick += OnPressMedalArrowRight;
			view_.medalExchange.nextSceneButton.onClick += onPressNextScene;
			view_.medalExchange.helpButton.buttonNo = 42;	// ヘルプID
			view_.medalExchange.helpButton.onPressOn += OnPressHelp;
		}
		if(view_.itemAlchemy != null)
		{
			view_.itemAlchemy.button.onClick += OnPressItemAlchemy;	// アイテム錬成へ遷移
			view_.itemAlchemy.arrowLeftButton.onClick += OnPressAlchemyArrowLeft;
			view_.itemAlchemy.arrowRightButton.onClick += OnPressAlchemyArrowRight;
			view_.itemAlchemy.helpButton.buttonNo = 43;	// ヘルプID
			view_.itemAlchemy.helpButton.onPressOn += OnPressHelp;
		}
	
		// Adds the layer named for culling layer 15 to the panel mask while input is open;
		// removeCallback_ sets the mask back to 0.
		SysUIPanelManager.additionalLayerMask = 1 << LayerMask.NameToLayer(SimHunterUtil.GetCullingLayerName(15));// 左上と右下の表示をさせるためのあれ
		
		view_.lobiRecButton.buttonStart.onPressOn += OnPressRecStart;
		view_.lobiRecButton.buttonStop.onPressOn += OnPressRecStop;
		view_.freeButon.onPressOn += OnPressFree;
	}

	private void removeCallback_()
	{
		// Mirrors addCallback_. The premium branch reads currentGachaLinuup_.isOpen again, so it
		// takes off the handlers addCallback_ added only when that flag reads the same as it did
		// when they were attached.
		foreach(SimUIGachaTabIcon tab in view_.tab.icons)
		{
			tab.button.onClick -= OnPressTab;
		}
		
		foreach(SimUIGachaNormal normalGacha in view_.normalGachas)
		{
			normalGacha.buttonSingleGacha.onClick -= OnPressGachaSingle;
			normalGacha.buttonMultiGacha.onClick -= OnPressGachaMulti;
			normalGacha.buttonMulti2Gacha.onClick -= OnPressGachaMulti2;
			normalGacha.buttonFreeGacha.onClick -= OnPressGachaSingleFree;
			normalGacha.buttonFreeGachaMulti.onClick -= OnPressGachaMultiFree;
			normalGacha.buttonLineup.onClick -= OnPressGachaLineup;
		}
		
		foreach(SimUIGachaPremium premiumGacha in view_.premiumGachas)
		{
			if(currentGachaLinuup_.isOpen)
			{
				if(premiumGacha.frame.buttonSingleGacha != null){
					premiumGacha.frame.buttonSingleGacha.onClick -= OnPressGachaSingle;
				}
				if(premiumGacha.frame.buttonMultiGacha != null){
					premiumGacha.frame.buttonMultiGacha.onClick -= OnPressGachaMulti;
				}
			}
			else
			{
				if(premiumGacha.frame.buttonSingleGacha != null){
					premiumGacha.frame.buttonSingleGacha.onClickDisable -= OnPressGachaDisable;
				}
				if(premiumGacha.frame.buttonMultiGacha != null){
					premiumGacha.frame.buttonMultiGacha.onClickDisable -= OnPressGachaDisable;
				}
			}
			premiumGacha.frame.buttonLineup.onClick -= OnPressGachaLineup;
			premiumGacha.frame.buttonWeb.onClick -= OnPressGachaWeb;
			premiumGacha.frame.buttonBoxLineup.onClick -= OnPressBoxGachaLineup;
			premiumGacha.frame.buttonBoxReset.onClick -= OnPressBoxGachaReset;
		}
	
		if(view_.medalExchange != null)
		{
			view_.medalExchange.button.onClick -= OnPressMedalExchange;
			view_.medalExchange.arrowLeftButton.onClick -= OnPressMedalArrowLeft;
			view_.medalExchange.arrowRightButton.onClick -= OnPressMedalArrowRight;
			view_.medalExchange.nextSceneButton.onClick -= onPressNextScene;
			view_.medalExchange.helpButton.onPressOn -= OnPressHelp;
		}
		if(view_.itemAlchemy != null)
		{
			view_.itemAlchemy.button.onClick -= OnPressItemAlchemy;
			view_.itemAlchemy.arrowLeftButton.onClick -= OnPressAlchemyArrowLeft;
			view_.itemAlchemy.arrowRightButton.onClick -= OnPressAlchemyArrowRight;
			view_.itemAlchemy.helpButton.onPressOn -= OnPressHelp;
		}
		
		SysUIPanelManager.additionalLayerMask = 0;
		
		view_.lobiRecButton.buttonStart.onPressOn -= OnPressRecStart;
		view_.lobiRecButton.buttonStop.onPressOn -= OnPressRecStop;
		view_.freeButon.onPressOn -= OnPressFree;
	}

	private void OnPressTab(int buttonNo)
	{
		buttonPress_ = ButtonPress.Tab;
		buttonNo_ = buttonNo;
	}

	public void OnPressGachaSingle(int buttonNo)//ボックスガチャが着火したとき使うかもしれないから公開にする
	{
		// Each draw press sets its kind, clears isFree_ and resolves currentGacha_ from the gacha
		// id carried by the button.
		buttonPress_ = ButtonPress.Single;
		buttonNo_ = buttonNo;//buttonNo=gacha.GachaIdを入れてるざんしょ
		isFree_ = false;
		updateCurrentGacha_(buttonNo_);
	}
	
	private void OnPressGachaMulti(int buttonNo)
	{
		buttonPress_ = ButtonPress.Multi;
		buttonNo_ = buttonNo;
		isFree_ = false;
		updateCurrentGacha_(buttonNo_);
	}
	
	private void OnPressGachaMulti2(int buttonNo)
	{
		buttonPress_ = ButtonPress.Multi2;
		buttonNo_ = buttonNo;
		isFree_ = false;
		updateCurrentGacha_(buttonNo_);
	}
	public void OnPressGachaSingleFree(int buttonNo)
	{
		// The free variants call the paid handler first because it clears isFree_, then set the
		// flag; swapping the two lines would leave the draw paid.
		OnPressGachaSingle(buttonNo);
		isFree_ = true;
	}
	
	private void OnPressGachaMultiFree(int buttonNo)
	{
		OnPressGachaMulti(buttonNo);
		isFree_ = true;
	}
	
	private void OnPressGachaLineup(int buttonNo)
	{
		buttonPress_ = ButtonPress.Lineup;
		buttonNo_ = buttonNo;
		updateCurrentGacha_(buttonNo_);
	}

	private void OnPressBoxGachaLineup(int buttonNo)
	{
		buttonPress_ = ButtonPress.BoxGachaLineup;
		buttonNo_ = buttonNo;
		updateCurrentGacha_(buttonNo_);
	}

	private void OnPressBoxGachaReset(int buttonNo)
	{
		buttonPress_ = ButtonPress.BoxGachaReset;
		buttonNo_ = buttonNo;
		updateCurrentGacha_(buttonNo_);
	}

	private void OnPressGachaWeb(int buttonNo)
	{
		buttonPress_ = ButtonPress.Web;
		buttonNo_ = buttonNo;
		updateCurrentGacha_(buttonNo_);
	}
	
	/*プレミアムメダル交換所*/
	private void OnPressMedalExchange(int buttonNo)
	{
		buttonPress_ = ButtonPress.MedalExchange;
		buttonNo_ = buttonNo;
		defaultTab_ = 0;
	}

	/*無料遊ばせるぞボタン*/
	private void OnPressFree(int buttonNo)
	{
		// buttonNo_ is left as it was, since the Free branch does not read it.
		buttonPress_ = ButtonPress.Free;

	}
	
	private void OnPressMedalArrowLeft(int buttonNo)
	{
		view_.medalExchange.scrollBanner.onPressArrow(false);
	}

	private void OnPressMedalArrowRight(int buttonNo)
	{
		view_.medalExchange.scrollBanner.onPressArrow(true);
	}
	
	private void onPressNextScene(int buttonNo)		//次の交換所へ
	{
		// selectCellNum indexes banners. The banner's jump code maps 10, 11 and 12 to tabs 0, 1
		// and 2 and anything else to 0; for example, jump 11 opens the exchange on tab 1.
		int bannerNo = view_.medalExchange.scrollBanner.selectCellNum;
		int jump = view_.medalExchange.scrollBanner.banners[bannerNo].bannerData.jump;	// 押されたバナーを出口番号から確認
		
		buttonPress_ = ButtonPress.MedalExchange;
		buttonNo_ = 0;

		switch(jump)	// タブ番号変更
		{
			case 10:	// メダル
			defaultTab_ = 0;
			break;
			case 11:	// 交換所限定は景品交換所
			defaultTab_ = 1;
			break;
			case 12:	// 交換所限定は交換状況
			defaultTab_ = 2;
			break;
			default:	// それ以外はメダルにしとく
			defaultTab_ = 0;
			break;
		}
	}

	/*アイテム錬成所 遷移*/
	private void OnPressItemAlchemy(int buttonNo)
	{
		buttonPress_ = ButtonPress.itemAlchemy;
		buttonNo_ = buttonNo;
	}

	/*アイテム錬成所 左ボタン*/
	private void OnPressAlchemyArrowLeft(int buttonNo)
	{
		view_.itemAlchemy.scrollBanner.onPressArrow(false);
	}

	/*アイテム錬成所 右ボタン*/
	private void OnPressAlchemyArrowRight(int buttonNo)
	{
		view_.itemAlchemy.scrollBanner.onPressArrow(true);
	}

	/*緑のボタンを押したとき*/
	private void OnPressGachaDisable(int buttonNo)
	{
		//ボタンを無効化。イベント期限切れや、まだ期日を迎えていないのに果たされるのを防いでいる
	}

	private void OnPressRecStart(int buttonNo)
	{
		// Record presses only set buttonPress_, and cmdInput phase 200 has no branch for them.
		buttonPress_ = ButtonPress.RecStart;
	}

	private void OnPressRecStop(int buttonNo)
	{
		buttonPress_ = ButtonPress.RecStop;
	}

	private void addCallback2_()
	{
		// skip_ is cleared for each draw, so a skip from an earlier draw cannot carry over.
		skip_ = false;
		view_.buttonSkip.onClick += onPressSkip_;
		view_.buttonSkip.isDisplay = true;
	}

	private void removeCallback2_()
	{
		view_.buttonSkip.onClick -= onPressSkip_;
		view_.buttonSkip.isDisplay = false;
	}

	private void onPressSkip_(int buttonNo)
	{
		skip_ = true;
		view_.buttonSkip.isDisplay = false;
	}

	public static void UpdateBadgeData(SimJsonGachaLineup lineup) {
		// Copies isFree and freeTime from every gachaType 1 entry into the shared badge data. With
		// several entries the last one read wins, and with none the badge keeps its values; the
		// badge reset and notification run either way.
		SimJsonBadgeData badgeData = SimParamManager.jsonBadgeData;
		var gachaData = lineup.gachaLineup.SelectMany(p => p.gacha).Where(q => q.gachaType == 1);
		foreach(var d in gachaData)
		{
			badgeData.isFree = d.isFree;
			badgeData.freeTime = d.freeTime;
		}
		
		SimRecoveryTimeManager.ResetBadge();
		SimParamManager.OnBadgeData();
	}
	
	// これを呼び出すと current が差し変わる
	private bool updateCurrentGacha_(int gachaId)
	{
		// Cleared first, so an id missing from the lineup leaves currentGacha_ null and returns
		// false while currentGachaLinuup_ keeps its old value. The first match across lineups
		// wins.
		currentGacha_ = null;

		foreach(SimJsonGachaLineupData lineupData in SimParamManager.jsonGachaLineup.gachaLineup)
		{
			foreach(SimJsonGachaData d in lineupData.gacha)
			{
				if(d.gachaId == gachaId) {
					currentGacha_ = d;
					currentGachaLinuup_ = lineupData;
					return true;
				}
			}
		}
		return false;
	}

	// これを呼び出すと current が差し変わる
	private void updateCurrentLineup_(int lineupId)
	{
		// Left null when no lineup has the id.
		currentGachaLinuup_ = null;

		foreach(SimJsonGachaLineupData lineupData in SimParamManager.jsonGachaLineup.gachaLineup)
		{
			if(lineupData.lineupId == lineupId) {
				currentGachaLinuup_ = lineupData;
				return;
			}
		}
		return;
	}
	
	private void setupTutorialButton_()
	{
		//タブの処置
		foreach(var item in view_.tab.icons)
		{
			item.button.isDisplay = true;
			item.button.isEnable  = false;
		}
		view_.tab.icons[2].button.isDisplay = false; //プレミアム先行
		view_.tab.icons[2].button.isEnable  = false;
		view_.tab.icons[2].button.isDim		= true;
		
		//コモンガチャの処置
		foreach(SimUIGachaNormal ngacha in view_.normalGachas)
		{
			//コモンガチャ
			ngacha.buttonSingleGacha.isDisplay = true;
			ngacha.buttonMultiGacha.isDisplay  = false;
			ngacha.buttonMulti2Gacha.isDisplay = false;
			
			//すべてdisable
			ngacha.buttonSingleGacha.isEnable  = false;
		}

		//プレミアムガチャの処置
		foreach(SimUIGachaPremium pgacha in view_.premiumGachas)
		{
			//プレミアムガチャの2列目1行目・
			pgacha.frame.buttonSingleGacha.isDisplay = true;
			pgacha.frame.buttonMultiGacha.isDisplay  = true;
			pgacha.frame.buttonLineup.isDisplay      = true;
			
			//すべてdisable
			pgacha.frame.buttonSingleGacha.isEnable  = true; //バトルスーツを引こう
			pgacha.frame.buttonMultiGacha.isEnable   = false;
			pgacha.frame.buttonLineup.isEnable       = false;
			pgacha.frame.buttonWeb.isEnable       	 = false;
		}
		
		//メダル交換所
		if(view_.medalExchange != null)
		{
			view_.medalExchange.button.isDisplay = false; //メダル先行
			view_.medalExchange.button.isEnable = false;
		}
	}
	
	private void TutorialLayout()	//#DARK-1034に対する応急
	{
		// Needs at least one premium frame, since after the scenario the arrow is attached to the
		// first frame's single button.
		if(SimParamManager.jsonLoginData.nextTutorialId == 11)	//強化一人お祈りチュートリアルの闘技だぜのシナリオが終わって、アチャチュートリアルが動く。
		{
			SimUIManager.menuButtons.isEnable = false;
			setupTutorialButton_();
			
			var script = new SimSeqScenario(10018);			//画面右上の「ヒロインが揃えば力が手に入ります」的なスキップ不可自動取得シナリオ再生
			WaitSequence(script);
			WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.premiumGachas[0].frame.buttonSingleGacha.transform);
		}
	}

	bool isReloadGacha_()
	{
		// Returns true when at least one normal gacha panel reports isFree false while the badge
		// data reports isFree true; with no normal panels it returns false. cmdInput phase 101
		// then refreshes the lineup.
		bool isNormalReady = false;
		//コモンガチャの処置
		foreach(SimUIGachaNormal ngacha in view_.normalGachas)
		{
			if(!ngacha.isFree)
			{
				isNormalReady = true;
			}
		}
		if(!isNormalReady)		return false;
		

		SimJsonBadgeData badgeData = SimParamManager.jsonBadgeData;
		if(!badgeData.isFree)	return false;

		//isReloadきたー
		return true;
	}

	private void OnPressHelp(int buttonNo)
	{
		// Sets inputResult_ directly, so phase 101 ends the input with the help web view window on
		// its next poll.
		inputResult_ = SimWebViewWindow.Create(buttonNo);
	}

	void updateGachaPurchaseResult_(SimJsonGachaPurchase jsonData)
	{
		updateGachaPurchaseResultCore_(jsonData.capsule);
		SimUserParamUtil.ApplyToUI();
	}

	private void updateGachaPurchaseResultCore_(SimJsonGachaCapsuleData[] capsuleDatas)
	{
		// Recurses into each capsule's set, so nested contents count too. Id 10000001 adds to
		// gold, and 10000002 adds to cp and moves gear: a positive num adds to free, and a
		// negative one comes out of free first and then paid. For example, num -50 with 30 free
		// leaves free at 0 and takes 20 from paid, while with 80 free it leaves 30 free.
		foreach(SimJsonGachaCapsuleData capsuleData in capsuleDatas){
			switch(capsuleData.id)
			{
			case 10000001:
				SimParamManager.jsonHome.userParam.gold += capsuleData.num;
				break;

			case 10000002:
				SimParamManager.jsonHome.userParam.cp += capsuleData.num;
				
				if(SimParamManager.jsonHome.userParam.rainbowGearFree >= -capsuleData.num)
				{
					SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - -capsuleData.num;
				}
				else
				{
					SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (-capsuleData.num - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				break;
			}
			
			updateGachaPurchaseResultCore_(capsuleData.set);
		}
	}
	/// <summary>
	/// <para>ボックスガチャのリセット</para>
	/// </summary>
	void ResetBox(int type = 0)
	{
		// Builds a reset request for currentGacha_ and keeps only its request handle for cmdInput
		// phase 502 to poll.
		var cmd = new SimSeqHttpRequestGachaReset();
		cmd.gachaId = currentGacha_.gachaId;
		cmdResetBoxRequest_ = cmd.request;
	}
}
}
