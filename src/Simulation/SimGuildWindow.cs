/*
 * Drives the guild screen: cmdCreate fetches the player's guild home when needed, sends a player
 * with no guild to the guild info window, and hands the guild data to SimGuildView. cmdInput then
 * loops over a phase machine. Button handlers only record what was pressed. They set buttonPress_
 * for actions handled here (tab, buff detail, join, scout reply, cancel, reload) or inputResult_
 * for a window change. Phases 200 to 203 show the buff detail dialog, and 300 to 303 confirm an
 * action, send its HTTP request and report the answer. SimParamManager.jsonGuildHome is the shared
 * cache of the player's own guild, read by tab changes, the member list and the buff detail.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド画面
	/// Home: the player's own guild (guild home is requested unless dontRequestGuildHome and a
	/// cached one exists; a player without a guild is sent on to SimGuildInfoWindow). isHomeTab
	/// picks the guild page, otherwise the guild battle page opens.
	/// Browse / Request / Scout / Cancel: another guild's page, with the join request, scout
	/// answer or request cancel that the list the player came from offers.
	/// </summary>
	public class SimGuildWindow : SimWindowBase
	{
		/// <summary>
		/// What the last handler recorded; None means no local action is pending.
		/// </summary>
		enum ButtonPress
		{
			None,
			Tab,
			Buff,
			Request,
			ScoutOK,
			ScoutNG,
			Cancel,
			Reload,
		}

		SimGuildView view_;
		/// <summary>
		/// The other guild's data for non-Home types; Home windows receive null here and read the
		/// cached guild home instead.
		/// </summary>
		SimJsonGuildInfo guildInfo_;
		SimGuildWinodwType type_;
		bool isHomeTab_;
		SimSeqHttpRequestGuildHome requestHome_;
		SimSeqHttpRequestBase requestAction_;
		SysCommandRequest cmdDialogRequest_;
		SimWindowInputResult inputResult_;
		ButtonPress buttonPress_;
		/// <summary>
		/// Number of the pressed button, either a tab index or a buff building index.
		/// </summary>
		int buttonNo_;

		/// <summary>
		/// 呼び出し元が guild home を取得済み
		/// </summary>
		public bool dontRequestGuildHome { get; set; }

		/// <summary>
		/// guildInfo is used by every non-Home type and by the confirm texts, which format the
		/// guild name from it.
		/// </summary>
		public SimGuildWindow(SimJsonGuildInfo guildInfo, SimGuildWinodwType type = SimGuildWinodwType.Home, bool isHomeTab = true)
		{
			guildInfo_ = guildInfo;
			type_ = type;
			isHomeTab_ = isHomeTab;
			bgType = SimGuildUtil.GetBGType();
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_guild");
			view_ = new SimGuildView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// A Home window requests the guild home unless the caller set dontRequestGuildHome
				// and a cached copy exists; other types never request. For example, Reload builds
				// a window with the flag left false, so that window always fetches anew.
				if (type_ == SimGuildWinodwType.Home && (!dontRequestGuildHome || SimParamManager.jsonGuildHome == null))
				{
					requestHome_ = new SimSeqHttpRequestGuildHome();
				}
				phase++;
				break;

			case 1:
				if (requestHome_ != null)
				{
					if (!requestHome_.request.isDone)
					{
						// Polled on each call until the response arrives.
						return;
					}
					if (!requestHome_.isSuccess)
					{
						// On a failed request the player goes back to the home quest window
						// instead of seeing a guild.
						Done(new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow(null), select = SimMenuButtonSelect.Home });
						return;
					}
					SimParamManager.jsonGuildHome = requestHome_.jsonResult;
					// The cache is replaced before anything below reads it.
					SimRecoveryTimeManager.ResetGuild();
					requestHome_ = null;
				}
				if (type_ == SimGuildWinodwType.Home)
				{
					SimJsonGuildHome home = SimParamManager.jsonGuildHome;
					// A guild id of zero or less means the player belongs to no guild; the info
					// window is told not to request again because the cache was just filled.
					if (home.guild.id <= 0)
					{
						// 未所属
						Done(new SimWindowInputResult { changeType = SimWindowChangeType.Swap, nextWindow = new SimGuildInfoWindow(true) { dontRequestGuildHome = true }, select = SimMenuButtonSelect.Guild });
						return;
					}
					// With isHomeTab_ false the guild battle page opens, picking Open or Close
					// from gvgStatus.
					SimGuildHomeTabType tab = isHomeTab_ ? SimGuildHomeTabType.Home : gvgTab_(home.gvgStatus);
					WaitCommand(view_, view_.cmdCreate, new object[] { home.guild, home.shrine, type_, tab, home.gvgClose, home.gvgOpen });
				}
				else
				{
					// A non-Home window always opens the guild page and passes null for the
					// open-battle data, which the view reads only for Home.
					WaitCommand(view_, view_.cmdCreate, new object[] { guildInfo_.guild, guildInfo_.shrine, type_, SimGuildHomeTabType.Home, guildInfo_.gvgClose, null });
				}
				phase++;
				break;

			case 2:
				// Phase 2 is reached only after WaitCommand has run the view's cmdCreate to its
				// end.
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(type_ == SimGuildWinodwType.Home ? TickerDef.GUILD_HOME : TickerDef.GUILD_INFO);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				// Also the return point of the buff and confirm flows through goto case 0, which
				// re-adds the callbacks removed in phase 1.
				phase = 0;
				inputResult_ = null;
				buttonPress_ = ButtonPress.None;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 1:
				// A window change recorded by a handler is kept; otherwise the shared input result
				// from SimUIManager is taken.
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
				}
				// Stays in phase 1 until a button records a window change or a local action.
				if (inputResult_ == null && buttonPress_ == ButtonPress.None)
				{
					break;
				}
				// Callbacks come off before anything else runs, so presses during a dialog or
				// request are not recorded; phase 0 adds them back.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				// A window change wins over a local action recorded in the same frame.
				if (inputResult_ != null)
				{
					Done(inputResult_);
					break;
				}
				switch (buttonPress_)
				{
				case ButtonPress.Tab:
					// A tab index equal to the Home tab's int value shows the guild page; any
					// other index shows the battle page for the cached gvgStatus. For example,
					// status 2 shows Open.
					view_.SelectTab(buttonNo_ == (int)SimGuildHomeTabType.Home ? SimGuildHomeTabType.Home : gvgTab_(SimParamManager.jsonGuildHome.gvgStatus));
					// Returns to phase 0 to wait for the next press.
					goto case ButtonPress.None;
				case ButtonPress.Buff:
					phase = 200;
					break;
				case ButtonPress.Reload:
					// Clearing the cache and swapping in a fresh Home window reloads the guild.
					// The current tab kind is kept, so a battle page reopens on a battle page.
					SimParamManager.jsonGuildHome = null;
					Done(new SimWindowInputResult { changeType = SimWindowChangeType.Swap, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, view_.tabType == SimGuildHomeTabType.Home), select = SimMenuButtonSelect.Guild });
					break;
				case ButtonPress.Request:
					// The text depends on whether admission is 1; the same test decides in phase
					// 302 whether the player joined at once.
					cmdDialogRequest_ = yesNo_(guildInfo_.guild.admission == 1 ? "guild_join_text01" : "guild_join_text02");
					phase = 300;
					break;
				case ButtonPress.ScoutOK:
					cmdDialogRequest_ = yesNo_("guild_offer_dialog01");
					phase = 300;
					break;
				case ButtonPress.ScoutNG:
					cmdDialogRequest_ = yesNo_("guild_offer_dialog02");
					phase = 300;
					break;
				case ButtonPress.Cancel:
					cmdDialogRequest_ = yesNo_("guild_offer_dialog03");
					phase = 300;
					break;
				case ButtonPress.None:
				default:
					phase = 0;
					break;
				}
				break;

			// 強化状況の詳細
			case 200:
				// buttonNo_ is the building index set in addCallback_; the shrine comes from the
				// cache or from guildInfo_, depending on the window type.
				view_.buffDetail.Setup(guildShrine_().building[buttonNo_]);
				view_.buffDetail.gameObject.SetActive(true);
				view_.buffDetail.animOpen.PlayForward("common_window_01");
				phase++;
				break;
			case 201:
				if (view_.buffDetail.animOpen.IsAnimating("common_window_01"))
				{
					break;
				}
				// Cleared here so that only a press of the dialog's OK button, which records Buff
				// again, ends phase 202.
				buttonPress_ = ButtonPress.None;
				view_.buffDetail.buttonOK.onPressOn += onPressBuffOK_;
				phase++;
				break;
			case 202:
				if (buttonPress_ == ButtonPress.None)
				{
					break;
				}
				view_.buffDetail.buttonOK.onPressOn -= onPressBuffOK_;
				view_.buffDetail.animOpen.PlayReverse("common_window_01");
				phase++;
				break;
			case 203:
				if (view_.buffDetail.animOpen.IsAnimating("common_window_01"))
				{
					break;
				}
				view_.buffDetail.gameObject.SetActive(false);
				// The dialog is closed; phase 0 re-adds the page callbacks.
				goto case 0;

			// 加入申請・スカウト回答・申請取り消しの確認
			case 300:
				// WaitRequest runs the yes/no dialog built in phase 1, and phase 301 reads its
				// result.
				WaitRequest(cmdDialogRequest_);
				phase++;
				break;
			case 301:
				// Any result other than Yes returns to input without sending a request.
				if ((int)cmdDialogRequest_.result != (int)SimSeqMessageDialog.Result.Yes)
				{
					goto case 0;
				}
				// buttonPress_ still holds the confirmed action; each request sends the guild's
				// id, either as a property or as an added field.
				switch (buttonPress_)
				{
				case ButtonPress.Request:
					requestAction_ = new SimSeqHttpRequestGuildJoinRequest { id = guildInfo_.guild.id };
					break;
				case ButtonPress.ScoutOK:
					requestAction_ = new SimSeqHttpRequestGuildScoutAccept { id = guildInfo_.guild.id };
					break;
				case ButtonPress.ScoutNG:
					requestAction_ = new SimSeqHttpRequestGuildScoutDelete();
					requestAction_.AddField("id", guildInfo_.guild.id.ToString());
					break;
				case ButtonPress.Cancel:
					requestAction_ = new SimSeqHttpRequestGuildJoinRequestCancel();
					requestAction_.AddField("id", guildInfo_.guild.id.ToString());
					break;
				}
				phase++;
				break;
			case 302:
				if (!requestAction_.request.isDone)
				{
					return;
				}
				// A failed request returns to input without an answer dialog.
				if (!requestAction_.isSuccess)
				{
					goto case 0;
				}
				bool joined = false;
				string answer = null;
				switch (buttonPress_)
				{
				case ButtonPress.Request:
					// A join request counts as joined only for admission 1 and when the server
					// reports join; an accepted scout always counts as joined.
					joined = guildInfo_.guild.admission == 1 && ((SimSeqHttpRequestGuildJoinRequest)requestAction_).jsonResult.join;
					answer = joined ? "guild_join_answer_01" : "guild_join_answer_02";
					break;
				case ButtonPress.ScoutOK:
					joined = true;
					answer = "guild_offer_answer_dialog01";
					break;
				case ButtonPress.ScoutNG:
					answer = "guild_offer_answer_dialog02";
					break;
				case ButtonPress.Cancel:
					answer = "guild_offer_answer_dialog03";
					break;
				}
				// The answer text is formatted with the guild name; phase 303 runs only after this
				// confirm dialog closes.
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText(answer, guildInfo_.guild.name), SysUIPanelId.Dialog));
				if (joined)
				{
					// 加入したのでギルドへ
					SimParamManager.jsonGuildHome = null;
					// Joining clears the cache so the new Home window fetches the guild, and that
					// window opens at top level.
					inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true), select = SimMenuButtonSelect.Guild };
				}
				else
				{
					// Without a join the player goes back to the previous window.
					inputResult_ = SimWindowInputResult.Back;
				}
				phase++;
				break;
			case 303:
				Done(inputResult_);
				break;
			}
		}

		/// <summary>
		/// Status 2 maps to the Open page; every other status maps to Close.
		/// </summary>
		SimGuildHomeTabType gvgTab_(int gvgStatus)
		{
			return gvgStatus == 2 ? SimGuildHomeTabType.Open : SimGuildHomeTabType.Close;
		}

		SimJsonGuildShrineData guildShrine_()
		{
			// The Home type reads the cache, which cmdCreate has filled before input starts.
			return type_ == SimGuildWinodwType.Home ? SimParamManager.jsonGuildHome.shrine : guildInfo_.shrine;
		}

		SysCommandRequest yesNo_(string textId)
		{
			// Formats textId with the guild name. No comes first in red and Yes second in green,
			// and the returned request later holds the choice.
			return new SimSeqMessageDialog(SysTextData.GetText(textId, guildInfo_.guild.name),
				new SimDialogButtonInfo { text = SysTextData.GetText("common_no"), color = SimDialogButtonColor.Red },
				new SimDialogButtonInfo { text = SysTextData.GetText("common_yes"), color = SimDialogButtonColor.Green }, null).request;
		}

		/// <summary>
		/// Page 1 buttons exist for every type and are always wired; each buff button gets its
		/// index as its button number.
		/// </summary>
		void addCallback_()
		{
			SimUIGuildHomeRoot01 root01 = view_.root01;
			root01.buttonMenber.onPressOn += onPressMember_;
			root01.buttonBoard.onPressOn += onPressBoard_;
			for (int i = 0; i < root01.buttonBuff.Length; ++i)
			{
				root01.buttonBuff[i].buttonNo = i;
				root01.buttonBuff[i].onPressOn += onPressBuff_;
			}
			root01.buttonRequest.onPressOn += onPressRequest_;
			root01.buttonScoutOK.onPressOn += onPressScoutOK_;
			root01.buttonScoutNG.onPressOn += onPressScoutNG_;
			root01.buttonCancel.onPressOn += onPressCancel_;
			// The tab strip, ranking button and battle pages exist only for Home, so other types
			// stop here.
			if (type_ != SimGuildWinodwType.Home)
			{
				return;
			}
			root01.buttonHall.onPressOn += onPressHall_;
			foreach (SimUIEquipTabIcon tab in view_.tab.tabButton)
			{
				tab.button.onPressOn += onPressTab_;
			}
			view_.tab.buttonReload.onPressOn += onPressReload_;
			view_.buttonRanking.button.onPressOn += onPressRanking_;

			SimUIGuildHomeRoot02 root02 = view_.root02;
			root02.buttonInformation.onPressOn += onPressInformation_;
			root02.buttonHint.onPressOn += onPressHint_;
			root02.buttonScoreCondition.onPressOn += onPressScoreCondition_;
			root02.buttonRegulation.onPressOn += onPressRegulation_;
			root02.buttonReward.onPressOn += onPressReward_;
			root02.buttonFormation.onPressOn += onPressFormation_;
			root02.buttonBoard.onPressOn += onPressGvGBoard_;

			SimUIGuildHomeRoot03 root03 = view_.root03;
			root03.buttonInformation.onPressOn += onPressInformation_;
			root03.buttonHint.onPressOn += onPressHint_;
			root03.buttonScoreCondition.onPressOn += onPressScoreCondition_;
			root03.buttonRegulation.onPressOn += onPressRegulation_;
			root03.buttonReward.onPressOn += onPressReward_;
			root03.buttonFormation.onPressOn += onPressFormation_;
			root03.buttonBoard.onPressOn += onPressGvGBoard_;
			root03.buttonQuest.onPressOn += onPressQuest_;
			root03.buttonHomePersonal.onPressOn += onPressHomePersonal_;
			root03.buttonAwayPersonal.onPressOn += onPressAwayPersonal_;
			root03.buttonLogDetail.onPressOn += onPressLogDetail_;
		}

		/// <summary>
		/// Mirrors addCallback_ exactly, including the early return for non-Home types, so each
		/// handler is attached once per input loop.
		/// </summary>
		void removeCallback_()
		{
			SimUIGuildHomeRoot01 root01 = view_.root01;
			root01.buttonMenber.onPressOn -= onPressMember_;
			root01.buttonBoard.onPressOn -= onPressBoard_;
			foreach (SimUIButton button in root01.buttonBuff)
			{
				button.onPressOn -= onPressBuff_;
			}
			root01.buttonRequest.onPressOn -= onPressRequest_;
			root01.buttonScoutOK.onPressOn -= onPressScoutOK_;
			root01.buttonScoutNG.onPressOn -= onPressScoutNG_;
			root01.buttonCancel.onPressOn -= onPressCancel_;
			if (type_ != SimGuildWinodwType.Home)
			{
				return;
			}
			root01.buttonHall.onPressOn -= onPressHall_;
			foreach (SimUIEquipTabIcon tab in view_.tab.tabButton)
			{
				tab.button.onPressOn -= onPressTab_;
			}
			view_.tab.buttonReload.onPressOn -= onPressReload_;
			view_.buttonRanking.button.onPressOn -= onPressRanking_;

			SimUIGuildHomeRoot02 root02 = view_.root02;
			root02.buttonInformation.onPressOn -= onPressInformation_;
			root02.buttonHint.onPressOn -= onPressHint_;
			root02.buttonScoreCondition.onPressOn -= onPressScoreCondition_;
			root02.buttonRegulation.onPressOn -= onPressRegulation_;
			root02.buttonReward.onPressOn -= onPressReward_;
			root02.buttonFormation.onPressOn -= onPressFormation_;
			root02.buttonBoard.onPressOn -= onPressGvGBoard_;

			SimUIGuildHomeRoot03 root03 = view_.root03;
			root03.buttonInformation.onPressOn -= onPressInformation_;
			root03.buttonHint.onPressOn -= onPressHint_;
			root03.buttonScoreCondition.onPressOn -= onPressScoreCondition_;
			root03.buttonRegulation.onPressOn -= onPressRegulation_;
			root03.buttonReward.onPressOn -= onPressReward_;
			root03.buttonFormation.onPressOn -= onPressFormation_;
			root03.buttonBoard.onPressOn -= onPressGvGBoard_;
			root03.buttonQuest.onPressOn -= onPressQuest_;
			root03.buttonHomePersonal.onPressOn -= onPressHomePersonal_;
			root03.buttonAwayPersonal.onPressOn -= onPressAwayPersonal_;
			root03.buttonLogDetail.onPressOn -= onPressLogDetail_;
		}

		/// <summary>
		/// The Next change type moves on to the window, while open_ uses the Open change type
		/// instead.
		/// </summary>
		void next_(SimWindowBase window)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = window };
		}

		void open_(SimWindowBase window)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = window };
		}

		/// <summary>
		/// Records a local action for phase 1 to pick up.
		/// </summary>
		void press_(ButtonPress press, int buttonNo)
		{
			buttonPress_ = press;
			buttonNo_ = buttonNo;
		}

		void onPressTab_(int buttonNo) { press_(ButtonPress.Tab, buttonNo); }
		void onPressBuff_(int buttonNo) { press_(ButtonPress.Buff, buttonNo); }
		/// <summary>
		/// Reuses Buff only to make buttonPress_ non-None, which ends phase 202.
		/// </summary>
		void onPressBuffOK_(int buttonNo) { press_(ButtonPress.Buff, buttonNo); }
		void onPressRequest_(int buttonNo) { press_(ButtonPress.Request, buttonNo); }
		void onPressScoutOK_(int buttonNo) { press_(ButtonPress.ScoutOK, buttonNo); }
		void onPressScoutNG_(int buttonNo) { press_(ButtonPress.ScoutNG, buttonNo); }
		void onPressCancel_(int buttonNo) { press_(ButtonPress.Cancel, buttonNo); }
		void onPressReload_(int buttonNo) { press_(ButtonPress.Reload, buttonNo); }

		void onPressMember_(int buttonNo)
		{
			// The member list uses the cached guild id for Home and guildInfo_'s id otherwise.
			next_(new SimGuildLodgeWindow(type_ == SimGuildWinodwType.Home ? SimParamManager.jsonGuildHome.guild.id : guildInfo_.guild.id));
		}
		void onPressHall_(int buttonNo) { next_(new SimGuildHallWindow()); }
		void onPressBoard_(int buttonNo) { next_(new SimGuildBoardWindow(SimGuildBoardType.Normal)); }
		void onPressGvGBoard_(int buttonNo) { next_(new SimGuildBoardWindow(SimGuildBoardType.GvG)); }
		void onPressRanking_(int buttonNo) { next_(new SimGuildRankingTopWindow()); }
		void onPressFormation_(int buttonNo) { next_(new SimGuildFormationWindow()); }
		void onPressQuest_(int buttonNo) { next_(new SimGvGQuestSelectWindow()); }
		void onPressHomePersonal_(int buttonNo) { next_(new SimGvGRankingListWindow(1)); }
		void onPressAwayPersonal_(int buttonNo) { next_(new SimGvGRankingListWindow(2)); }
		void onPressLogDetail_(int buttonNo) { next_(new SimGvgResultLogWindow()); }
		void onPressScoreCondition_(int buttonNo) { open_(new SimGvgScoreDialogWindow()); }
		void onPressRegulation_(int buttonNo) { open_(new SimGvgBonusDialogWindow()); }
		void onPressReward_(int buttonNo) { open_(new SimGvgRewardDialogWindow()); }
		/// <summary>
		/// Web page buttons set inputResult_ directly from SimWebViewWindow.Create.
		/// </summary>
		void onPressInformation_(int buttonNo) { inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_GVG_INFO); }
		void onPressHint_(int buttonNo) { inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_GVG); }
	}
}
