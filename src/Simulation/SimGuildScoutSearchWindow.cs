/*
 * Window for finding a player by a numeric id. The search button's handler checks the typed text
 * and either shows an invalid-input dialog or runs cmdFriendList in parallel. On success,
 * cmdFriendList sends a friend search request and returns a transition to a list window holding
 * the single player found. cmdInput waits on whichever command request the handler stored, and
 * restarts input when that command ends without a window change.
 */
namespace Simulation
{
	using DRAROTEC;

	/// <summary>
	/// フレンドサーチウィンドウ.
	/// </summary>
	public class SimGuildScoutSearchWindow : SimWindowBase
	{
		/// <summary>
		/// ウィンドウビュー.
		/// </summary>
		SimGuildScoutSearchView view_ = null;

		/// <summary>
		/// 入力結果.
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// リクエスト.
		/// </summary>
		private SysCommandRequest cmdRequest_ = null;

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_guild_scout_search");
			view_ = new SimGuildScoutSearchView();
			return view_;
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput()
		{
			// Same polling scheme as the list window: case 0 resets and re-registers the callback,
			// and case 1 prefers a stored command request over any input result.
			switch (phase)
			{
				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();

					phase++;
					break;

				case 1:
					if (cmdRequest_ != null)
					{
						goto case 100;
					}
					if (inputResult_ == null)
					{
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
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;

				case 101:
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
		/// フレンドリスト.
		/// </summary>
		private void cmdFriendList()
		{
			// args[0] is the validated id that OnPressSearch passed.
			int friendCode = (int)args[0];
			switch (phase)
			{
				case 0:
					WaitSequence(new SimSeqHttpRequestFriendSearch()
					{
						friend_code = friendCode
					});
					phase++;
					break;

				case 1:
					// A failed search ends with no result, so cmdInput goes back to accepting
					// input.
					if (SimHttpUtil.IsFail(lastRequest))
					{
						Done();
						return;
					}
					// The search returns one player, which is wrapped in a one-element array so
					// the list window can show it.
					SimJsonPlayerData[] datas = new SimJsonPlayerData[] { ((SimJsonFriendSearch)lastRequest.result).player };
					Done(new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildScoutListWindow(datas, SimGuildScoutTopCellType.Search)
					});
					break;
			}
		}

		/// <summary>
		/// コールバック追加.
		/// </summary>
		private void addCallback_()
		{
			// Hooks the button on the dialog instance built by SimGuildScoutSearchView, so the
			// view must have been created first.
			view_.dialog.button.onPressOn += OnPressSearch;
		}

		/// <summary>
		/// コールバック解除.
		/// </summary>
		private void removeCallback_()
		{
			view_.dialog.button.onPressOn -= OnPressSearch;
		}

		/// <summary>
		/// 検索
		/// </summary>
		private void OnPressSearch(int buttonNo)
		{
			int playerId;
			bool isSuccess = int.TryParse(view_.dialog.playerId, out playerId);
			if (isSuccess)
			{
				// Only nine-digit values from 100000000 to 999999999 pass; for example, "12345678"
				// parses but is rejected.
				isSuccess = (playerId >= 100000000 && playerId <= 999999999);
			}
			if (!isSuccess)
			{
				// The dialog's request is stored so cmdInput waits for it to close; with no window
				// result, input then restarts.
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm(
						SysTextData.GetText("friend_dialog_search_invalid"),
						SysUIPanelId.Dialog
						).request;
				return;
			}
			cmdRequest_ = SelfCommandParallel(cmdFriendList, playerId);
		}
	}
}
