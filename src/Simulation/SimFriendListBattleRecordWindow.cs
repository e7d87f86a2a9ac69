/*
 * Shows the players returned by a battle-record friend request, and lets the user send or cancel a
 * friend request, open a player's details with a long tap, or open their guild. OnInitialize
 * starts the HTTP request and builds the view. cmdCreate polls that request, fills the view,
 * refreshes home data and writes the friend count into the title. cmdInput binds the cell buttons
 * and then waits for one of two signals: a window result in inputResult_ (set by a long tap or by
 * cmdGuildButton), or a command in cmdRequest_ (set by the confirm, cancel and friend buttons),
 * which runs cmdDialog. After a dialog it refreshes home data and goes back to phase 0, so
 * callbacks are bound again to the rebuilt cells.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// シミュレータ窓：フレンド対戦記録リスト
	/// </summary>
	public class SimFriendListBattleRecordWindow : SimWindowBase
	{
		// フレンド一覧の変更フェーズ
		private const int SET_FRIEND_LIST = 999;
		// 終了処理フェーズ
		private const int FRIEND_LIST_RESET = 1000;

		/// <summary>
		/// 初期化時のView作成
		/// </summary>
		/// <returns>The initialize.</returns>
		public override SimViewBase OnInitialize()
		{
			// タイトル
			menuTitle = SysTextData.GetText("title_friend_battle_record");

			// フレンド一覧リクエスト
			friendList_ = new SimSeqHttpRequestFriendBattleRecord();

			// Viewの作成
			view_ = new SimFriendListView();

			return view_;
		}

		/// <summary>
		/// 生成
		/// </summary>
		public override void cmdCreate()
		{
			// cmdCreate is called step after step, and phase decides which stage runs; each case
			// either stays put (break) or advances phase.
			switch(phase)
			{
			case 0:
				// リクエストが終了するまで

				if(!friendList_.request.isDone)
				{
					// The request is still running, so phase stays 0 and the next call checks
					// again.
					break;
				}

				// 失敗した場合
				if(friendList_.isFail)
				{
					// 再接続の為にフレンド一覧を読み込む
					friendList_
						= new SimSeqHttpRequestFriendBattleRecord();
					// A failed request is replaced by a fresh one while phase stays 0, so loading
					// is retried until one succeeds; there is no retry limit.
					break;
				}

				// フレンド一覧を保持する
				playerDatas_
					= friendList_.jsonResult.user_list;

				// Once user_list is copied, the request object is dropped; from here on,
				// playerDatas_ is the list that both the view and the button handlers index into.
				friendList_
					= null;

				// Viewの生成処理
				if(view != null)
				{

					// フレンド一覧を適応する
					WaitCommand(
						view,
						view.cmdCreate,
						playerDatas_,
						SimUICellFriend.CellType.Request,
						true);
				}

				// 先に進む
				phase++;
				break;

			// Home data is refreshed before case 2, which reads friendNum and friendMax from
			// SimParamManager.jsonHome.
			case 1:
				// ホーム情報を更新する
				WaitSequence(new SimSeqUpdateHome(0, true));

				// 先に進む		
				phase++;
				break;
			case 2:
				// 前に飛ぶ先
				goMenuTitle = view_.friendTitle.gameObject;

				// タイトルに友達数を反映させる
				view_.friendTitle.menuTitle
					= SysTextData.GetText("title_friend_battle_record");
				view_.friendTitle.FriendNum(
					SimParamManager.jsonHome.userParam.friendNum,
					SimParamManager.jsonHome.userParam.friendMax);

				// ヘルプメッセージ表示チェック
				if(view_.cellFriends.Count == 0)
				{
					// An empty result list shows the helper_list empty message instead of cells.
					view_.addMessage(
						SimEmptyMessageType.helper_list);
				}

				Done(null);
				break;
			}
		}

		/// <summary>
		/// 入力
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
				// 初期化
			case 0:
				// Setting phase is needed when this case is reached by goto from case 102, which
				// leaves phase at 102; phase++ below then moves to 1.
				phase = 0;
				// Clearing both results stops a result left from the previous round from ending
				// input at once.
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

				// 入力待ち
			case 1:
				// リクエスト発行
				if (cmdRequest_ != null)
				{
					// A button command takes priority over any window result in the same step.
					goto case 100;
				}
				if (inputResult_ == null)
				{
					// inputResult_ may already hold a result from OnLongTapFriend or
					// cmdGuildButton; only when it is empty is the UI manager's result used.
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						break;
					}
				}
				// Handlers are removed before finishing, so the cells stop calling into this
				// window.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;

				// リクエスト待ち
			case 100:
				// 終了の判定に使用
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				phase++;
				break;

				// 終了
			case 101:
				// リクエストの結果を取得する
				inputResult_ = cmdRequest_.result as SimWindowInputResult;

				// 正常終了
				if (inputResult_ != null) {
					// A command that returned a window result ends input with that result.
					Done (inputResult_);
					break;
				}

				// 先に進む
				phase = 101;
				// Otherwise the dialog's outcome may have changed friend counts, so home data is
				// reloaded before case 102 updates the title.
				WaitSequence(new SimSeqUpdateHome(0, true));
				phase++;
				break;

				// 入力受付を再開する
			case 102:
				// タイトルに友達数を反映させる
				view_.friendTitle.FriendNum(
					SimParamManager.jsonHome.userParam.friendNum,
					SimParamManager.jsonHome.userParam.friendMax);

				// Restarting at case 0 binds callbacks again to view_.cellFriends, which
				// SET_FRIEND_LIST may have rebuilt.
				goto case 0;
			}
		}

		/// <summary>
		/// ダイアログ
		/// </summary>
		private void cmdDialog()
		{
			switch(phase)
			{
				// 初期化
			case 0:
				// 変数に値をセット
				phase = 0;
				// args comes from SelfCommandParallel in the click handlers: args[0] is the index
				// into playerDatas_ and must be in range; args[1] chooses between sending and
				// cancelling.
				listIndex_ = (int)args[0];
				friendRequest_ = (bool)args[1];
				playerData_ = playerDatas_[listIndex_];

				// フレンド申請フラグがtrue（申請する）
				if(friendRequest_)
				{
					// true takes the send path (100–103), false takes the cancel path (200–203);
					// both end in SET_FRIEND_LIST.
					goto case 100;
				}
				goto case 200;

				// フレンド申請ダイアログ表示
			case 100:
				// phase is set explicitly because goto left it at 0; the next step then reads the
				// dialog answer in 101.
				phase = 100;
				WaitSequence(
					SimSeqMessageDialog
					.CreateYesNo(
						SysTextData.GetText(
							"friend_request",
							playerData_.name),
						DRAROTEC.SysUIPanelId.Dialog));
				phase++;
				break;
				
				// フレンド申請ダイアログ
			case 101:
				// The yes/no dialog returns 1 for cancel and 2 for OK; any other value leaves
				// phase at 101, so the check repeats on the next step.
				switch ((int)lastRequest.result)
				{
				case 1:	Done(null);			// キャンセル
					break;

				case 2:	phase++;			// OK
					break;
				}
				break;

			case 102:
				// フレンド申請を送る
				WaitSequence(new SimSeqHttpRequestFriendOffer()
				{
					fid = playerData_.userId
				});

				// 先に進む
				phase++;
				break;

			// An HTTP failure, or a response with res not 0, ends the dialog without changing the
			// list.
			case 103:
				// リクエストエラーが発生した場合
				if(SimHttpUtil.IsFail(lastRequest))
				{
					// 終了
					Done(null);
					break;
				}

				// レスポンスを取得する
				var offerResponse
					= (SimJsonFriendOffer)lastRequest.result;

				// エラーが発生した場合
				if(offerResponse.res != 0)
				{
					// 終了
					Done(null);
					break;
				}

				// 申請結果により対応を変える
				switch(offerResponse.offer_result)
				{
				// offer_result 0, 1 and 2 each show their own confirmation; any other value shows
				// nothing but still removes the player from the list.
				case 0:
					// 「申請を送りました」ダイアログ
					WaitSequence(
						SimSeqMessageDialog
						.CreateConfirm(
							SysTextData.GetText(
								"friend_request_send",
								playerData_.name),
							DRAROTEC.SysUIPanelId.Dialog));
					break;

				case 1:
					// 「フレンドになりました」ダイアログ
					WaitSequence(
						SimSeqMessageDialog
						.CreateConfirm(
							SysTextData.GetText(
								"friend_make_friend",
								playerData_.name),
							DRAROTEC.SysUIPanelId.Dialog));
					break;

				case 2:
					// 「フレンド登録（お気に入り）申請
					// 完了した時に～」ダイアログ
					WaitSequence(
						SimSeqMessageDialog
							.CreateConfirm(
								SysTextData.GetText(
									"friend_make_real_friend",
									playerData_.name),
								DRAROTEC.SysUIPanelId.Dialog));
					break;
				}

				// The confirmation is queued and the list update runs in the same step, through
				// the goto.
				goto case SET_FRIEND_LIST;

				// フレンド申請キャンセルダイアログ表示
			case 200:
				phase = 200;
				WaitSequence(
					SimSeqMessageDialog
					.CreateYesNo(
						SysTextData.GetText(
							"friend_request_cancel",
							playerData_.name),
						DRAROTEC.SysUIPanelId.Dialog));
				phase++;
				break;
				
				// フレンド申請キャンセルダイアログ
			case 201:
				switch ((int)lastRequest.result)
				{
				case 1:	Done(null);			// キャンセル
					break;

				case 2: phase++;			// OK
					break;
				}
				break;

			case 202:
				// サーバー通信
				WaitSequence(new SimSeqHttpRequestFriendCancel()
				{
					fid = playerData_.userId
				});

				// 先に進む
				phase++;
				break;

			case 203:
				// リクエストエラーが発生した場合
				if(SimHttpUtil.IsFail(lastRequest))
				{
					// 終了
					Done(null);
					break;
				}

				// 申請をキャンセルしましたダイアログ
				WaitSequence(
					SimSeqMessageDialog
						.CreateConfirm(
							SysTextData.GetText(
								"friend_cancel_send",
								playerData_.name),
							DRAROTEC.SysUIPanelId.Dialog));
				goto case SET_FRIEND_LIST;

				// フレンド一覧の変更
			case SET_FRIEND_LIST:
				// Setting 999 explicitly makes phase++ below land on FRIEND_LIST_RESET (1000),
				// whether this case was reached from 103 or from 203.
				phase = SET_FRIEND_LIST;

				// リストから削除
				playerDatas_
					= playerDatas_.RemoveAt(listIndex_);

				// 表示を再構成
				WaitCommand(view_, 
                    view_.cmdCreateCell,
                    playerDatas_,
                    SimUICellFriend.CellType.Request, 
                    true);
				phase++;
				break;
				
				// 終了処理
			case FRIEND_LIST_RESET:
				// Reached only after the cell rebuild that SET_FRIEND_LIST waited for.
				Done(null);
				break;

            }
        }
		// * 入力完了

		/*
             * リスナー関数
             */

		// コールバック追加
		private void addCallback_()
		{
			// ボタンの対応を調べる
			int num = 0;
			// num is the cell's position in cellFriends; the handlers use it to find the cell and
			// then read cell.listIndex to index playerDatas_.
			foreach (SimUICellFriend cell in view_.cellFriends)
			{
				// フレンド申請一覧
				// 確認
				cell.buttonConfirm.buttonNo = num;
				cell.buttonConfirm.onClick += OnClickFriendConfirm;

				// キャンセル
				cell.buttonCancel.buttonNo = num;
				cell.buttonCancel.onClick += OnClickFriendCancel;

				// 通常
				cell.button.buttonNo = num;
				// The long-tap handler on the next line shares cell.button, and therefore the
				// buttonNo set just above.
				cell.button.onClick += OnClickFriend;

                // 長押し
                cell.button.onLongTap += OnLongTapFriend;

                // ギルドボタン
                cell.buttonGuildInfo.buttonNo = num;
				cell.buttonGuildInfo.onClick += OnClickGuild;

				num++;
			}
		}

		// コールバック削除
		private void removeCallback_()
		{
			// Each -= mirrors a += in addCallback_, so binding again on every return to phase 0
			// does not stack handlers.
			foreach (SimUICellFriend cell in view_.cellFriends)
			{
				// フレンド申請一覧
				cell.buttonConfirm.onClick -= OnClickFriendConfirm;
				cell.buttonCancel.onClick -= OnClickFriendCancel;
				cell.button.onClick -= OnClickFriend;
                cell.button.onLongTap -= OnLongTapFriend;
                // ギルドボタン
                cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}

		// フレンドリストからの確認ボタン
		private void OnClickFriendConfirm(int buttonNo)
		{
			// リストのインデックス
			int listIndex = view_.cellFriends[buttonNo]
				.listIndex;

			// ダイアログ
			cmdRequest_ = SelfCommandParallel(
				cmdDialog,
				listIndex,
				true);
		}

		// フレンドリストからのキャンセルボタン
		private void OnClickFriendCancel(int buttonNo)
		{
			// リストのインデックス
			int listIndex = view_.cellFriends[buttonNo]
				.listIndex;

			// ダイアログ
			cmdRequest_ = SelfCommandParallel(
				cmdDialog,
				listIndex,
				false);
		}

		// フレンドリストからのフレンドボタン
		private void OnClickFriend(int buttonNo)
		{
			// リストのインデックス
			int listIndex = view_.cellFriends[buttonNo]
				.listIndex;

			// フレンド申請ダイアログ
			// フレンド申請をしていなければフレンド申請フラグ
			// を立てる
			bool flag
				= (playerDatas_[listIndex].friend
					== 0);

			// ダイアログ
			cmdRequest_ = SelfCommandParallel(
				cmdDialog,
				listIndex,
				flag);
		}

        // フレンドリストからの長押し
        private void OnLongTapFriend(int buttonNo)
        {
            // リストのインデックス
            int listIndex = view_.cellFriends[buttonNo]
                .listIndex;

            // 相手の情報を表示
            var tempWindow = new SimHunterDetailWindow(
            playerDatas_[listIndex],
            true);

            // No command is started here; cmdInput case 1 picks up this result on its next step
            // and moves to the detail window.
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = tempWindow
            };
          
        }
        // ギルドボタン
        private void OnClickGuild(int buttonNo)
		{
			// リストのインデックス
			int listIndex = view_.cellFriends[buttonNo]
				.listIndex;

			// ギルドボタンを押した時の挙動
			int guildId = playerDatas_[listIndex].guildId;
			// The returned request is not stored in cmdRequest_, so cmdInput keeps waiting;
			// cmdGuildButton's only effect on it is setting inputResult_ when the guild info
			// loads.
			SelfCommandParallel(
				cmdGuildButton,
				guildId);
		}

		/// <summary>
		/// Requests guild info for args[0], polls until the request is done, and on success leaves
		/// a Next-window result in inputResult_ for cmdInput to return.
		/// </summary>
		private void cmdGuildButton()
		{
			switch (phase)
			{
			// ギルド情報のリクエスト
			case 0:
				int guildId = (int)args[0];

				// ギルド情報をサーバーに要求する
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo()
				{
					id = guildId
				};
				phase++;
				break;

			// ギルド情報開始待ち
			case 1:
				// 終了していない場合
				if (!requestGuildInfo_.request.isDone)
				{
					// Not finished yet, so phase stays 1 and the next step polls again.
					break;
				}

				// 成功した場合
				if (requestGuildInfo_.isSuccess)
				{
					// 画面操作
					inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Next,
						nextWindow
							= new SimGuildWindow(
								requestGuildInfo_.jsonResult,
								SimGuildWinodwType.Browse,
								true)
					};
				}
				// phase advances whether or not the request succeeded; on failure inputResult_ is
				// left as it was and input simply continues.
				phase++;
				break;

			// 終了待ち
			case 2:
				Done(null);
				break;
			}
		}

		//------------------------------------------------------------
		//変数
		
		// ビューたち
		private int listIndex_;
		/// <summary>
		/// The entry chosen in cmdDialog phase 0; its name fills the dialog texts and its userId is
		/// sent as fid.
		/// </summary>
		private SimJsonPlayerData playerData_;
		private SimFriendListView view_;
		// 入力結果
		private SimWindowInputResult inputResult_;
		// リクエスト
		private DRAROTEC.SysCommandRequest cmdRequest_;
		// 一定数取得してきたフレンドリスト
		private SimSeqHttpRequestFriendBattleRecord friendList_;
		/// <summary>
		/// Indexed by cell.listIndex; SET_FRIEND_LIST replaces it with the array returned by
		/// RemoveAt, so one entry is gone after each completed dialog.
		/// </summary>
		private SimJsonPlayerData[] playerDatas_;
		// フレンド申請フラグ（trueなら申請、falseならキャンセル）
		private bool friendRequest_;
		// ギルド情報リクエスト
		private SimSeqHttpRequestGuildInfo requestGuildInfo_;
	}
}
