/*
 * Runs the home screen's friend or guild ranking page as a window whose create, show, input, hide
 * and release steps are phase-driven, each returning with break until Done is called. Creation can
 * first wait on a home update request, then caches the friend list from SimParamManager.jsonHome
 * and builds the ranking view, plus a top view when none was passed in. During input, button
 * callbacks either set inputResult_ to leave the page or set cmdRequest_ for a scroll or reload
 * that is awaited before input resumes. hasTopView_ decides whether hide, release and destroy also
 * act on the top view.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ホーム画面ウィンドウ
	/// </summary>
	public class SimHomeFriendWindow : SimWindowBase
	{
		private SimHomeFriendView view_;
		private SimHomeTopView topView_;
		/// <summary>
		/// When true, this window hides, releases and destroys topView_ itself; callbacks that
		/// leave the page clear it so none of that happens here.
		/// </summary>
		private bool hasTopView_ = false;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		private SysCommandRequest updateHome_;
		/// <summary>
		/// Makes OnInitialize request a home update even when a top view was supplied.
		/// </summary>
		private bool forceUpdate_;

		/// <summary>
		/// Friend list cached from SimParamManager.jsonHome; GetSelfRankingIndex searches it and it
		/// is passed on to the view and the profile window.
		/// </summary>
		private SimJsonPlayerData[] playerDatas_;

		/// <param name="forceUpdate">サーバにアップデートかけるかどうか</param>
		public SimHomeFriendWindow(SimHomeTopView topView = null, bool forceUpdate = false)
		{
			topView_ = topView;
			forceUpdate_ = forceUpdate;
		}

		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_common");

			// The update argument is 1 when guild members are shown on the home page and 0
			// otherwise; cmdCreate phase 0 waits for the request.
			if ( topView_ == null || forceUpdate_)
			{
				updateHome_ = new SimSeqUpdateHome((SimParamManager.showGuildMemberOnHome ? 1 : 0), false).request;
			}
			bgType = SimBGType.BgBlack;

			view_ = new SimHomeFriendView();

			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// 更新待ち
					if (updateHome_ != null)
					{
						// Stays in phase 0 until the request finishes; clearing it lets later
						// passes skip the wait.
						if (!updateHome_.isDone)
						{
							break;
						}
						updateHome_ = null;
					}

					// Read only after the update so the list holds the refreshed data.
					playerDatas_ = SimParamManager.jsonHome.friendList;

					WaitSequence(new SimSeqUpdateBadgeData());

					phase++;
					break;
				case 1:
					// Advances the shared placeholder gear before the view builds its characters,
					// so empty slots show a different weapon and gender on each creation.
					SimUIHomeCharaCenter.StepNextGear();
					WaitCommand(view_, view_.cmdCreate, GetSelfRankingIndex(), playerDatas_);
					phase++;
					break;
				case 2:
					// トップのビューを作ってない場合は作る
					if ( topView_ == null)
					{
						topView_ = new SimHomeTopView();
						hasTopView_ = true;
						WaitCommand(topView_, topView_.cmdCreate, args);
					}
					phase++;
					break;
				case 3:
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch (phase)
			{
				case 0:
					SimUIManager.ticker.texts = SimParamManager.jsonHome.tickers;

					// タブの表示
					topView_.leadButtons.buttonFriend.isDisplay = false;
					topView_.leadButtons.buttonQuest.isDisplay = true;

					WaitCommand(view_, view_.cmdShow, args);
					if ( hasTopView_ )
					{
						WaitCommand(topView_, topView_.cmdShow, args);
					}
					phase++;
					break;
				case 1:
					Done();
					break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
				case 0:
					// Entering input always takes ownership of the top view, even one passed to
					// the constructor, until a callback gives it up.
					phase = 0;
					hasTopView_ = true;
					goto case 100;
				case 100:
					// 入力待ち
					phase = 100;
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					topView_.BeginAcceptButtonPress();
				goto case 101;
				case 101:
					// Phase 101 polls each frame: a pending cmdRequest_ wins, then a callback
					// result, then SimUIManager's result, then the top view's; with none it breaks
					// and polls again.
					phase = 101;
					updateRankingButton_();
					if (cmdRequest_ != null)
					{
						goto case 200;
					}
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							inputResult_ = topView_.inputResult;
							if ( inputResult_ == null)
							{
								break;
							}
						}
					}
					// Input is closed before Done so no further press can overwrite the result.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					topView_.EndAcceptButtonPress();
					Done(inputResult_);
					break;
				case 200:
					// リクエストの終了待ち
					phase = 200;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					topView_.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;
				case 201:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					goto case 100;
			}
		}

		public override void cmdHide()
		{
			WaitCommand(view_, view_.cmdHide, args);
			if ( hasTopView_)
			{
				WaitCommand(topView_, topView_.cmdHide, args);
			}
			Done();
		}

		public override void cmdRelease()
		{
			WaitCommand(view_, view_.cmdRelease, args);
			if ( hasTopView_ )
			{
				WaitCommand(topView_, topView_.cmdRelease, args);
			}
			Done();
		}

		protected override void OnDestroy()
		{
			if ( hasTopView_)
			{
				topView_.Destroy();
				topView_ = null;
			}

			base.OnDestroy();
		}

		private void updateRankingButton_()
		{
			// If the centered character is the player's own entry the button offers a jump to the
			// top, otherwise a jump to the player; e.g. player at index 5 centered gives Top3.
			var chara = view_.centerChara;
			if ( chara.rankingIndex == GetSelfRankingIndex())
			{
				view_.rankingButtons.buttonType = RankingButtonType.Top3;
			}
			else
			{
				view_.rankingButtons.buttonType = RankingButtonType.Self;
			}
		}

		public void cmdReloadRanking()
		{
			// Run in parallel from OnPressMemberChange: phase 0 waits on a home update using the
			// just-toggled guild flag, phase 1 rereads the list and redraws the ranking.
			switch ( phase)
			{
				case 0:
					WaitSequence(new SimSeqUpdateHome((SimParamManager.showGuildMemberOnHome ? 1 : 0), false));
					phase++;
					break;
				case 1:
					playerDatas_ = SimParamManager.jsonHome.friendList;
					view_.UpdateRanking(GetSelfRankingIndex(), playerDatas_);
					Done();
					break;
			}
		}

		/// <summary>
		/// コールバック登録
		/// </summary>
		private void addCallback_()
		{
			// Every subscription here is undone by removeCallback_, which keeps re-entry into
			// phase 100 from adding handlers twice.
			topView_.leadButtons.buttonQuest.onPressOn += OnPressFriend;
			view_.rankingButtons.button.onPressOn += OnPressTopRanking;
			view_.rankingButtons.buttonMember.onPressOn += OnPressMemberChange;

			int i = 0;
			foreach (var item in view_.charas)
			{
				item.buttonSuguFriend.onClick += OnClickSuguFriend;
				item.buttonFriend.onClick += OnClickFriend;
				if ( item.buttonScout != null)
				{
					item.buttonScout.onClick += OnClickScout;
				}

				foreach (var button in item.buttons)
				{
					// buttonNo becomes the character's position in view_.charas, which
					// OnClickChara receives as index.
					button.buttonNo = i;
					button.onClick += OnClickChara;
				}
				i++;
			}
		}

		/// <summary>
		/// コールバック削除
		/// </summary>
		private void removeCallback_()
		{
			topView_.leadButtons.buttonQuest.onPressOn -= OnPressFriend;
			view_.rankingButtons.button.onPressOn -= OnPressTopRanking;
			view_.rankingButtons.buttonMember.onPressOn -= OnPressMemberChange;

			foreach (var item in view_.charas)
			{
				item.buttonSuguFriend.onClick -= OnClickSuguFriend;
				item.buttonFriend.onClick -= OnClickFriend;
				if (item.buttonScout != null)
				{
					item.buttonScout.onClick -= OnClickScout;
				}

				foreach (var button in item.buttons)
				{
					button.onClick -= OnClickChara;
				}
			}
		}

		/// <summary>
		/// クエストタブ押した
		/// </summary>
		private void OnPressFriend(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Back,
			};
			hasTopView_ = false;
		}

		/// <summary>
		/// キャラをタッチした
		/// </summary>
		private void OnClickChara(int index)
		{
			// Slots whose ranking index is at or past rankingLength hold no player and ignore
			// taps.
			if (view_.charas[index].rankingIndex >= view_.rankingLength)
			{
				return;
			}

			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimHomeFriendProfileWindow(view_, topView_, index, playerDatas_),
			};
			hasTopView_ = false;
		}

		private void OnPressTopRanking(int index)
		{
			// 上位3名 < == > 自分の順位
			// switch
			if (view_.rankingButtons.buttonType == RankingButtonType.Top3)
			{
				cmdRequest_ = view_.Command(view_.cmdScrollRanking, 1);
			}
			else
			{
				// Otherwise scrolls to the player's own index.
				cmdRequest_ = view_.Command(view_.cmdScrollRanking, GetSelfRankingIndex());
			}
		}

		private void OnPressMemberChange(int index)
		{
			SimParamManager.showGuildMemberOnHome = !SimParamManager.showGuildMemberOnHome;

			// Stored as cmdRequest_ so cmdInput waits for the reload in phase 200.
			cmdRequest_ = SelfCommandParallel(cmdReloadRanking);
		}

		private void OnClickSuguFriend(int index)
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimFriendSuguWindow(),
			};
		}

		private void OnClickFriend(int index)
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimFriendSearchTopWindow(),
			};
		}

		private void OnClickScout(int index)
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGuildScoutTopWindow(),
			};
		}

		private int GetSelfRankingIndex()
		{
			int rankingIndex = 0;
			// Linear search for the player's userId; if absent the result is playerDatas_.Length,
			// e.g. 10 for a ten-entry list.
			for (; rankingIndex < playerDatas_.Length; ++ rankingIndex)
			{
				if (playerDatas_[rankingIndex].userId == SimParamManager.jsonPlayerData.userId)
				{
					break;
				}
			}
			return rankingIndex;
		}
	}
}
