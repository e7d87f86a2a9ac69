/*
 * Shows a given array of player data as friend cells and lets the user act on each row. A tap asks
 * whether to send a guild scout and then sends it. A long tap opens the player's detail window,
 * and the guild button fetches guild info and opens a guild window. cmdCreate builds the list from
 * the constructor's array. cmdInput registers the cell callbacks and polls every frame. The
 * handlers talk to cmdInput only through the shared fields inputResult_ and cmdRequest_, which
 * cmdInput reads on its next pass.
 */
namespace Simulation
{
	using DRAROTEC;

    /// <summary>
	/// ギルドスカウトからリストを表示するウィンドウ
	/// </summary>
	public class SimGuildScoutListWindow : SimWindowBase
	{
		#region private
		/// <summary>
		/// 選択したプレイヤーの番号
		/// </summary>
		private int listIndex_;

		/// <summary>
		/// 選択したプレイヤーのデータ
		/// </summary>
		private SimJsonPlayerData playerData_;

		/// <summary>
		/// フレンドリストビュー
		/// </summary>
		private SimFriendListView view_ = null;

		/// <summary>
		/// 入力結果
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// リクエスト.
		/// </summary>
		private SysCommandRequest cmdRequest_ = null;
        #endregion private

        #region public

        /// <summary>
        /// Data for every row, in list order; each cell's listIndex points into this array, not its
        /// position on screen.
        /// </summary>
        private SimJsonPlayerData[] playerDatas_;
		/// <summary>
		/// Decides the title, the empty-list message and whether the friend-count header is filled
		/// in.
		/// </summary>
		private SimGuildScoutTopCellType type_;

		public SimGuildScoutListWindow(SimJsonPlayerData[] playerDatas, SimGuildScoutTopCellType type)
		{
			this.playerDatas_ = playerDatas;
			this.type_ = type;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
            view_ = new SimFriendListView();
            menuTitle = getTitle_();
			return view_;
		}

        /// <summary>
        /// 生成
        /// </summary>
        public override void cmdCreate()
        {
			switch (phase)
            {
                case 0:
                    // Uses the base view property; when it is null the list is never built, but
                    // the phase still advances.
                    if (view != null)
                    {
                        WaitCommand(view, view.cmdCreate, playerDatas_, SimUICellFriend.CellType.FriendList);
                    }
                    phase++;
                    break;

                case 1:
                    // No cells were produced, so a placeholder message chosen by type_ is shown
                    // instead.
                    if (view_.cellFriends.Count == 0)
                    {
                        view_.addMessage(getEmptyMessage_());
                    }

                    // Only the Friend type goes on to set up the title bar with friend counts;
                    // Helper and Search finish here.
                    if (type_ != SimGuildScoutTopCellType.Friend)
                    {
                        Done();
                        break;
                    }

                    goMenuTitle = view_.friendTitle.gameObject;
                    view_.friendTitle.menuTitle = getTitle_();
                    // Shows the current friend count against the maximum, taken from the home user
                    // parameters.
                    view_.friendTitle.FriendNum(SimParamManager.jsonHome.userParam.friendNum, SimParamManager.jsonHome.userParam.friendMax);

                    Done();
                    break;
            }
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
				// Entered at start and again whenever a tap command ends without a window change,
				// so the results are cleared and the callbacks are re-registered each time.
				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();

					phase++;
					break;

				case 1:
					// A pending command from a tap takes priority over any input result set in the
					// same frame.
					if (cmdRequest_ != null)
					{
						goto case 100;
					}
					// A long tap or the guild button may already have filled inputResult_; only
					// otherwise is the UI manager's result polled.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							break;
						}
					}
					// Callbacks come off before finishing so that cell presses no longer reach
					// this window.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;

				case 100:
					// Set explicitly because this case is also reached by goto from case 1.
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;

				case 101:
					// cmdDialog ends with no result when a dialog is declined, so the cast gives
					// null and input restarts at case 0.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					phase = 0;
					goto case 0;
			}
		}

		/// <summary>
		/// ウィンドウ表示.
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10088);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// ボタンを押したらダイアログが表示する
		/// </summary>
		private void cmdDialog()
		{
			switch (phase)
			{
				case 0:
					phase = 0;
					// args[0] is the player data index that OnPressFriend passed, not the cell
					// position.
					listIndex_ = (int)args[0];
					playerData_ = playerDatas_[listIndex_];
					// Members already in the guild only get an information dialog; Done with no
					// result sends cmdInput back to accepting input.
					if (playerData_.isGuildMember)
					{
						//既にギルドメンバー
						WaitSequence(SimSeqMessageDialog.CreateConfirm(
							SysTextData.GetText("guild_scout_friend_dialog_already_member"),
							SysUIPanelId.Dialog
							));
						Done();
						return;
					}
					WaitSequence(SimSeqMessageDialog.CreateYesNo(
						SysTextData.GetText("guild_scout_friend_dialog", playerData_.name),
						SysUIPanelId.Dialog
						));
					phase++;
					break;

				case 1:
					// Any dialog result other than 2 ends the command without sending a request.
					if ((int)lastRequest.result != 2)
					{
						Done();
						break;
					}
					phase++;
					// Sends the scout request for the chosen player's user id and waits for it in
					// the next phase.
					WaitSequence(new SimSeqHttpRequestGuildScoutRequest() { id = playerData_.userId});
					break;

				case 2:
					// On failure nothing more is shown and input resumes.
					if (SimHttpUtil.IsFail(lastRequest))
					{
						Done();
						return;
					}
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						SysTextData.GetText("guild_scout_friend_request",playerData_.name),
						SysUIPanelId.Dialog
						));
					phase++;
					break;

				case 3:
					// The command finishes without a result, so the list stays open.
					Done();
					return;
			}
		}

		/// <summary>
		/// コールバック追加.
		/// </summary>
		private void addCallback_()
		{
			// buttonNo is the cell's position in cellFriends; the handlers turn it back into a
			// data index through that cell's listIndex.
			int cellIndex = 0;
			foreach (var cell in view_.cellFriends)
			{
				cell.button.buttonNo = cellIndex;
				cell.button.onClick += OnPressFriend;
				cell.button.onLongTap += OnLongTapFriend;
				cell.buttonGuildInfo.buttonNo = cellIndex;
				cell.buttonGuildInfo.onClick += OnClickGuild;
				++cellIndex;
			}
		}

		/// <summary>
		/// コールバック解除.
		/// </summary>
		private void removeCallback_()
		{
			// Must mirror addCallback_ exactly; addCallback_ runs on every return to phase 0, so
			// handlers would otherwise pile up on each button.
			foreach (var cell in view_.cellFriends)
			{
				cell.button.onClick -= OnPressFriend;
				cell.button.onLongTap -= OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}

		/// <summary>
		/// ボタンプレス時
		/// </summary>
		void OnPressFriend(int buttonNo)
		{
			var playerDataIndex = view_.cellFriends[buttonNo].listIndex;
			// Storing the request makes cmdInput phase 1 switch to waiting on the dialog command.
			cmdRequest_ = SelfCommand(cmdDialog, playerDataIndex);
		}

		/// <summary>
		/// ロングタップ時
		/// </summary>
		void OnLongTapFriend(int buttonNo)
		{
			var playerDataIndex = view_.cellFriends[buttonNo].listIndex;

			// Sets the result directly; cmdInput sees it as non-null on its next poll and finishes
			// with this transition.
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow(playerDatas_[playerDataIndex], true),
			};
		}
		/// <summary>
		/// ギルドボタンタップ時
		/// </summary>
		private void OnClickGuild(int buttonNo)
		{
			var playerDataIndex = view_.cellFriends[buttonNo].listIndex;
			int guildId = playerDatas_[playerDataIndex].guildId;
			// Runs alongside cmdInput without setting cmdRequest_, so input stays live while the
			// guild info loads.
			SelfCommandParallel(cmdGuildButton, guildId);
		}

		private void cmdGuildButton()
		{
			switch (phase)
			{
				case 0:
					int id = (int)args[0];
					// The request object is created here, and the next phase polls for its
					// completion.
					requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
					{
						id = id
					};
					phase++;
					break;
				case 1:
					if (!requestGuildInfo_.request.isDone)
					{
						break;
					}
					// On failure no result is set, so the list simply stays open.
					if(requestGuildInfo_.isSuccess)
                    {
						inputResult_ = new SimWindowInputResult()
						{
							changeType = SimWindowChangeType.Next,
							nextWindow = new SimGuildWindow(requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true),
						};
					}
					phase++;
					break;

				case 2:
					Done();
					break;
			}
		}
		/// <summary>
		/// リクエスト.
		/// </summary>
		private SimSeqHttpRequestGuildInfo requestGuildInfo_ = null;
        #endregion public

        #region TabInformation
        /// <summary>
        /// Maps the list type to its title text; an unmatched type yields an error string with the
        /// enum name.
        /// </summary>
        private string getTitle_()
		{
			switch (type_)
			{
				case SimGuildScoutTopCellType.Friend:
					return SysTextData.GetText("title_friend_list");

				case SimGuildScoutTopCellType.Helper:
					return SysTextData.GetText("title_friend_battle_record");

				case SimGuildScoutTopCellType.Search:
					return SysTextData.GetText("title_friend_search_result");
				default:
					return "ERROR: " + type_.ToString();
			}
		}

		/// <summary>
		/// リストが空のときのメッセージ種別を取得
		/// </summary>
		private SimEmptyMessageType getEmptyMessage_()
		{
			// Search and any other type fall through to Invalid.
			switch (type_)
			{
				case SimGuildScoutTopCellType.Friend:
					return SimEmptyMessageType.friend_list;
				case SimGuildScoutTopCellType.Helper:
					return SimEmptyMessageType.helper_list;
				default:
					return SimEmptyMessageType.Invalid;
			}
		}
		#endregion Helper
	}
}
