/*
 * Runs the guild-creation window. It builds the view with the first master entry preselected for
 * active time, policy and admission, then waits for button presses that either open a setup dialog
 * or start creation. Button callbacks only record a ButtonPress value. cmdInput polls that value
 * each step, detaches the callbacks, dispatches cmdDialog or cmdGuildCreate as a self command, and
 * then re-enters its own phase 0 to listen again. cmdGuildCreate checks the gold cost, asks for
 * confirmation, sends the create request, and on success ends the window with a switch to the
 * guild home window. The three SelectId fields are the state shared by the dialogs, the displayed
 * text and the request.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    //=========================================================================
    // ■ギルド
    //=========================================================================
    public class SimGuildMakeWindow : SimWindowBase {
		/// <summary>
		/// The last button press seen by the callbacks, where None means nothing is pending.
		/// dialogEnd is set only by the setup dialog's change button, and it is the value cmdDialog
		/// waits for.
		/// </summary>
		private	enum ButtonPress {
			None,
			Make,				// 「作る」ボタンが押された
			activetime,
			policy,
			join,
			dialogEnd,
		}
		/// <summary>
		/// Holds one setting's current choice. buttonNo is the row handed to the setup dialog so
		/// that it reopens on the same row; id is the master id shown in the text and sent in the
		/// create request.
		/// </summary>
		class SelectId {
			public int buttonNo;
			public int id;
		}

		/// <summary>
		/// The pending create request. RequestGuildCreate does nothing while it is non-null, and
		/// cmdInput phase 0 clears it so that a later attempt can send a new one.
		/// </summary>
		private SimSeqHttpRequestGuildCreate	createRequest_;

        private SimGuildMakeView		view_;
        private SysCommandRequest       cmdDialogRequest_;
  		private SimWindowInputResult	inputResult_;			// 入力処理の結果
        private ButtonPress             buttonPress_;
		private SelectId	activeTimeSelect_;
		private SelectId	policySelect_;
		private SelectId	joinSelect_;
        //-------------------------------------------------------------------------
        //　初期化処理
        //-------------------------------------------------------------------------
        public SimGuildMakeWindow() : base() {
             
        }

        public override SimViewBase OnInitialize() {
            menuTitle = SysTextData.GetText("guild_title_make");
            bgType = SimGuildUtil.GetBGType();
             view_ = new SimGuildMakeView();
			//設定項目に表示する内容は、マスターを先頭データを取得し表示していく
			activeTimeSelect_ = new SelectId(){buttonNo=0,id = SimParamManager.jsonGameBaseData.guildBase.activeTime[0].id};
			policySelect_ = new SelectId(){buttonNo=0,id = SimParamManager.jsonGameBaseData.guildBase.activity[0].id};
			joinSelect_ = new SelectId(){buttonNo=0,id = SimParamManager.jsonGameBaseData.guildBase.admission[0].id};

            return view_;
        }
        
        //-------------------------------------------------------------------------
        //　表示作成処理
        //-------------------------------------------------------------------------
        public override void cmdCreate() {
            switch (phase) {
                case 0:
                    // 今はViewの作成はローカルリソースなので一瞬で終わる
                     WaitCommand(view_, view_.cmdCreate);
                     phase++;
                    break;
                case 1:
					view_.guildMake.TextUpdate(activeTimeSelect_.id,policySelect_.id,joinSelect_.id);
					Done();
                    break;
            }
        }
        
        //-------------------------------------------------------------------------
        //　入力待ち処理
        //-------------------------------------------------------------------------
        public override void cmdInput() {
            switch (phase) {
                case 0:                   
                    phase = 0;
                    // Clearing the result and the request here also resets state left over from a
                    // previous pass that came back through goto case 0.
                    inputResult_ = null;
					createRequest_ = null;
                    // addCallback_ also resets buttonPress_ to None, which discards the dialogEnd
                    // or Make value left by the last dispatched command.
                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;
                case 1:
					// A non-zero overCharacter count from the view is reported in a confirm dialog
					// and then zeroed, so it is shown once. The return keeps the phase at 1, so
					// polling resumes on the next step.
					if (view_.guildMake.overCharacter > 0) {
						WaitSequence(
							SimSeqMessageDialog.CreateConfirm(
								SysTextData.GetText("option_over_character", view_.guildMake.overCharacter),
								SysUIPanelId.Dialog
							)
						);
						view_.guildMake.overCharacter = 0;
						return;
					}
                    // ボタン入力待ち
                    if (inputResult_ == null ) {
                        // Once a UI input result is captured it is kept, and it takes priority
                        // over any button press below.
                        inputResult_ = SimUIManager.inputResult;
                    }
                    // Windowの変更指示がある場合は終了させます
                    if (buttonPress_ != ButtonPress.None || inputResult_ != null) {
                        // 入力待ち終了
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        // ボタンを押された結果を保存
                        if (inputResult_ != null) {
                            // A result from SimUIManager ends the window at once, even if a button
                            // was also pressed in the same step.
                            Done(inputResult_);
                            return;
                        }

                        // Each case hands control to a private command. The phase then becomes 2,
                        // so the outcome is examined once that command finishes.
                        switch (buttonPress_) {
                            case ButtonPress.Make:
							    SelfCommand(cmdGuildCreate);
                                break;
                            case ButtonPress.activetime:
                                SelfCommand(cmdDialog, SimGuildSetupDialogType.ActiveTime, activeTimeSelect_.buttonNo);
                                break;
                            case ButtonPress.policy:
                                SelfCommand(cmdDialog, SimGuildSetupDialogType.Policy, policySelect_.buttonNo);
                                break;
                            case ButtonPress.join:
                                SelfCommand(cmdDialog, SimGuildSetupDialogType.Join, joinSelect_.buttonNo);
                                break;
                        }
                        phase++;
                    }
                    break;

                case 2:
                    // cmdGuildCreate ends with a SimWindowInputResult only on its success path. A
                    // cancel, a shortage of gold or a failed request leaves this null.
                    inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
                    // With no result, control goes back to case 0, which reattaches the buttons
                    // and resumes waiting.
                    if (inputResult_ != null) {
                        Done(inputResult_);
                        return;
                    }

                    // 入力処理に戻る
                    goto case 0;
            }
        }

		/// <summary>
		/// Sets up the transition ticker with a fixed value, runs the base show with the same first
		/// argument, and then reports completion.
		/// </summary>
		public override void cmdShow(){
			
			//遷移できるタイミングを調整
			SimUIManager.ticker.Setup (10092);
			//まず、実行。
			SelfCommand (base.cmdShow, args[0]);
			//実行が終わったことを知らせます
			Done();
		}
        /// <summary>
        /// args[0] is the SimGuildSetupDialogType and args[1] is the row to preselect, and both are
        /// passed on to the view's dialog. The command stays in phase 1 until the change button
        /// sets dialogEnd, then copies the dialog's chosen id and row into the matching SelectId
        /// and refreshes the text.
        /// </summary>
        private void cmdDialog() {
            switch (phase) {
                case 0:
                    WaitCommand(view_, view_.cmdDialogDisply, args[0], args[1]);
                    addCallbackDialog_();
                    phase++;
                    break;

                case 1:
               
                    if (buttonPress_ == ButtonPress.dialogEnd) {
                        phase++;
                    }
                    break;

                case 2:
                    removeCallbackDialog_();
                    WaitCommand(view_, view_.cmdDialogEnd);
				// The dialog type is compared as an integer: 1 updates active time, 2 updates
				// policy and 3 updates join. Any other value leaves every selection unchanged.
				switch((int)args[0]){
				case 1:
					activeTimeSelect_.id = view_.setupDialog.selectId;
					activeTimeSelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				case 2:
					policySelect_.id = view_.setupDialog.selectId;
					policySelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				case 3:
					joinSelect_.id = view_.setupDialog.selectId;
					joinSelect_.buttonNo = view_.setupDialog.selectNo;
					break;
				}
				view_.guildMake.TextUpdate(activeTimeSelect_.id,policySelect_.id,joinSelect_.id);
                Done();
                    break;
            }
        }
        //----------------------------------------------
        //　アップデート
        //----------------------------------------------
        public override void Update() {
        }
        //----------------------------------------------
        //　リリース
        //----------------------------------------------
        public override void cmdRelease() {
            // Clears the shared jsonItemGet before the base release runs.
            SimParamManager.jsonItemGet = null;
            base.cmdRelease();
        }
		//------------------------------------------
		private void cmdGuildCreate()
		{
			switch (phase) {
			case 0:
				// goldsub is the gold left after paying the guild cost. For example, 5000 held and
				// a cost of 3000 gives 2000, which is shown in the confirm text; 1000 held gives
				// -1000, and then only the not-enough dialog is shown.
				int goldsub = SimParamManager.jsonHome.userParam.gold - SimParamManager.jsonGameBaseData.guildBase.gold;
				if(goldsub < 0){
					WaitSequence(
						SimSeqMessageDialog.CreateConfirm(
							SysTextData.GetText("guild_not_make_text"),
							SysUIPanelId.Dialog
						)
					);
					// Ends with no window result, so cmdInput goes back to listening.
					Done();
				}else{
					// Phase 1 treats result 1 as cancel and 2 as make, matching the order of the
					// two buttons given here.
					cmdDialogRequest_ = new SimSeqMessageDialog(
						SysTextData.GetText("guild_make_confirm",SimParamManager.jsonHome.userParam.gold.ToString(),goldsub.ToString()),
						new SimDialogButtonInfo {
							text	= SysTextData.GetText("common_cancel"),
							color = SimDialogButtonColor.Red
						},
						new SimDialogButtonInfo {
							text	= SysTextData.GetText("common_make"),
							color = SimDialogButtonColor.Green
						},
						null
					).request;
					WaitRequest(cmdDialogRequest_);

					phase++;
				}
				break;
			case 1:
				// A result other than 1 or 2 leaves the phase unchanged, so it is read again on
				// the next step.
				int ret = (int)cmdDialogRequest_.result;
				if(ret == 2){
					RequestGuildCreate();
					phase++;
				}
				if(ret == 1){
					//キャンセル終了
					Done();
				}
				break;
			case 2:
				//作成リクエストが終わるまで待つ
				if (!createRequest_.request.isDone) {
					return;
				}
				//上手く行ったら、お知らせメッセージを作成
				if (createRequest_.isSuccess) {
					// On failure the command ends without a result, and no gold is deducted.
					phase++;
				}else{
					Done();
				}
				break;
			case 3:
				//上手く行ったら、お山で必要な分を引く
				SimParamManager.jsonHome.userParam.gold = SimParamManager.jsonHome.userParam.gold - SimParamManager.jsonGameBaseData.guildBase.gold;
				SimUserParamUtil.ApplyToUI();
				//上手く行ったら、お知らせメッセージを作成
				WaitSequence(
					SimSeqMessageDialog.CreateConfirm(
						SysTextData.GetText("guild_make_complete_title"),
						SysTextData.GetText("guild_make_complete_detail"),
						SysUIPanelId.Dialog
					)
				);
				phase++;
				break;
			case 4:
				// Drops the cached guild home data and ends with a Top change to a new
				// SimGuildWindow of type Home. cmdInput then ends the window with this result.
				SimParamManager.jsonGuildHome = null;
				Done(
					new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true)
					});
				break;
			}
		}
        //------------------------------------------
        private void addCallback_() {
            // Resetting here means a press made while the callbacks were detached is never carried
            // over.
            buttonPress_ = ButtonPress.None;

			view_.guildMake.buttonMake.onPressOn += OnPressMake;
			view_.guildMake.buttonActiveTime.onPressOn += OnPressActive;
			view_.guildMake.buttonPolicy.onPressOn += OnPressPolicy;
			view_.guildMake.buttonJoin.onPressOn += OnPressJoin;

			// Input on the view is switched on together with the subscriptions, and
			// removeCallback_ undoes both.
			view_.guildMake.SetInputCollider(true);
        }
        //------------------------------------------
        private void removeCallback_() {
			view_.guildMake.buttonMake.onPressOn -= OnPressMake;
			view_.guildMake.buttonActiveTime.onPressOn -= OnPressActive;
			view_.guildMake.buttonPolicy.onPressOn -= OnPressPolicy;
			view_.guildMake.buttonJoin.onPressOn -= OnPressJoin;

			view_.guildMake.SetInputCollider(false);

         }
        //------------------------------------------
        private void addCallbackDialog_() {
            // Each list button in the setup dialog only moves the dialog's own selection through
            // ButtonUpDate. The chosen value is read back from setupDialog when cmdDialog
            // finishes.
            foreach (SimUIButton button in view_.setupDialog.buttons) {
                button.onPressOn += OnPressInDialogButtons;
            }
			view_.setupDialog.buttonChange.onPressOn += OnPressDialogEnd;

        }
        //------------------------------------------
        private void removeCallbackDialog_() {
            foreach (SimUIButton button in view_.setupDialog.buttons) {
                button.onPressOn -= OnPressInDialogButtons;
            }
			view_.setupDialog.buttonChange.onPressOn -= OnPressDialogEnd;
        }
        //================================================
        // コールバック
        //================================================
		private void OnPressMake(int buttonNo){
			buttonPress_ = ButtonPress.Make;
		}
		//------------------------------------------
		private void OnPressActive(int buttonNo)
		{
			buttonPress_ = ButtonPress.activetime;
		}
		//------------------------------------------
		private void OnPressPolicy(int buttonNo)
		{
			buttonPress_ = ButtonPress.policy;
		}
		//------------------------------------------
		private void OnPressJoin(int buttonNo)
		{
			buttonPress_ = ButtonPress.join;
		}
		//------------------------------------------
		private void OnPressInDialogButtons(int buttonNo)
		{
			view_.setupDialog.ButtonUpDate (buttonNo);

		}
		//------------------------------------------
		private void OnPressDialogEnd(int buttonNo)
		{
			buttonPress_ = ButtonPress.dialogEnd;
		}
		private void RequestGuildCreate(){
			// The guard stops a second request if this is called again before cmdInput phase 0
			// clears the field.
			if(createRequest_ != null){return;}
			// An empty comment is replaced in the input field itself by the default profile
			// comment, so both the field and the request carry it.
			if(view_.guildMake.inputComment.value == string.Empty){
				view_.guildMake.inputComment.value = SysTextData.GetText("profile_comment_default");
			}

			// activity is filled from policySelect_. The three ids are whatever the setup dialogs
			// last chose, or the master defaults.
			createRequest_ = new SimSeqHttpRequestGuildCreate(){
				name = view_.guildMake.inputName.value,
				comment = view_.guildMake.inputComment.value,
				activity = policySelect_.id,//activityは、方針
				activeTime = activeTimeSelect_.id,
				admission = joinSelect_.id,
			};
		}

    }
}
