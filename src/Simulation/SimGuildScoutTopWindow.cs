/*
 * Guild scout top window: it creates its view, then cmdInput waits for a cell press. Friend and
 * Helper start a parallel command that fetches a list over HTTP and returns a result opening
 * SimGuildScoutListWindow. Search sets a result that opens the search window directly. Cell
 * callbacks and button-press acceptance are on only while waiting, and both are turned off before
 * leaving.
 */
namespace Simulation
{
	/// <summary>
	/// ギルドスカウトトップウィンドウ.
	/// </summary>
	public class SimGuildScoutTopWindow : SimWindowBase
	{
		private SimGuildScoutTopView	view_;
		private SimWindowInputResult	inputResult_;
		private DRAROTEC.SysCommandRequest	cmdRequest_;
		private SimSeqHttpRequestBase	httpRequest_;

		public SimGuildScoutTopWindow()
		{
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("title_guild_scout_top");
			SetBGM("bgm_sim_common");
			bgType = SimGuildUtil.GetBGType();

			view_ = new SimGuildScoutTopView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
				{
					WaitCommand((DRAROTEC.SysCommandExecuter)view_, view_.cmdCreate);
					++phase;
					break;
				}
				case 1:
				{
					Done(null);
					break;
				}
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
				// Clears both results so an earlier press cannot end this wait. goto case 0 comes
				// back here after a request gives no result.
				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				
				case 1:							// キー入力待ち
					// A running request wins over any input result. Setting 100 and then
					// incrementing leaves phase at 101, so the next call reads the finished
					// request's result.
					if (cmdRequest_ != null)
					{
						phase = 100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest(cmdRequest_);
						++phase;
						break;
					}

					if (inputResult_ == null)
					{
						// inputResult_ may already be set by OnClickCell for Search; otherwise
						// SimUIManager.inputResult is polled on each call.
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							break;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;

				case 100:
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					++phase;
					break;

				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					else
					{
						// A failed fetch finishes with null, so the window resets and waits for
						// another press instead of closing.
						goto case 0;
					}
					break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10088);
			SelfCommand(base.cmdShow, base.args[0]);
			Done(null);
		}

		void addCallback_()
		{
			foreach (var uiCell in view_.cells)
			{
				uiCell.button.onPressOn += OnClickCell;
			}
		}

		void removeCallback_()
		{
			foreach (var uiCell in view_.cells)
			{
				uiCell.button.onPressOn -= OnClickCell;
			}
		}

		void OnClickCell(int buttonNo)
		{
			// buttonNo is cast to a cell type; any value not listed below does nothing.
			var type = (SimGuildScoutTopCellType)buttonNo;
			switch (type)
			{
				case SimGuildScoutTopCellType.Friend:
					cmdRequest_ = SelfCommandParallel(cmdFriend);
					break;

				case SimGuildScoutTopCellType.Helper:
					cmdRequest_ = SelfCommandParallel(cmdHelper);
					break;

				case SimGuildScoutTopCellType.Search:
					inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildScoutSearchWindow()
					};
					break;
			}
		}

		/// <summary>
		/// Fetches the friend list and opens the list window with friendList and the Friend type.
		/// On failure it finishes with null, which cmdInput treats as no selection.
		/// </summary>
		void cmdFriend()
		{
			switch (phase)
			{
				case 0:
					httpRequest_ = new SimSeqHttpRequestFriendList();
					WaitSequence(httpRequest_);
					++phase;
					break;

				case 1:
					if (httpRequest_.isFail)
					{
						Done(null);
						break;
					}
					var jsonFriendList = (SimJsonFriendList)httpRequest_.request.result;
					var playerData = jsonFriendList.friendList;
					Done(new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildScoutListWindow(playerData, SimGuildScoutTopCellType.Friend)
					});
					break;
			}
		}

		/// <summary>
		/// Like cmdFriend, but it reads user_list from the friend battle record and passes the
		/// Helper type.
		/// </summary>
		void cmdHelper()
		{
			switch (phase)
			{
				case 0:
					httpRequest_ = new SimSeqHttpRequestFriendBattleRecord();
					WaitSequence(httpRequest_);
					++phase;
					break;

				case 1:
					if (httpRequest_.isFail)
					{
						Done(null);
						break;
					}
					var jsonHelperList = (SimJsonFriendBattleRecord)httpRequest_.request.result;
					var userList = jsonHelperList.user_list;
					Done(new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildScoutListWindow(userList, SimGuildScoutTopCellType.Helper)
					});
					break;
			}
		}
	}
}
