/*
 * Shows the guild screen for a player without a guild. cmdCreate gets guild home data, either
 * cached or from a new request; a failed request returns to the home quest window, and a player
 * already in a guild is swapped to SimGuildWindow. Otherwise the view is built and filled with the
 * guild battle schedule and the recruiting badge. cmdInput waits until one of the buttons sets
 * inputResult_, or one comes from SimUIManager.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド未所属画面（ギルド作成・検索・勧誘一覧、ギルド対決の予定、ランキング）
	/// Guild home is requested unless dontRequestGuildHome and a cached one exists; a player who
	/// is in a guild is sent on to SimGuildWindow.
	/// </summary>
	public class SimGuildInfoWindow : SimWindowBase
	{
		SimGuildInfoView view_;
		SimSeqHttpRequestGuildHome requestHome_;
		SimWindowInputResult inputResult_;
		/// <summary>
		/// Passed on to SimGuildWindow when the player turns out to be in a guild.
		/// </summary>
		bool isHomeTab_;

		/// <summary>
		/// 呼び出し元が guild home を取得済み
		/// </summary>
		public bool dontRequestGuildHome { get; set; }

		/// <param name="isHomeTab">加入していた場合に SimGuildWindow をギルドのページで開くか</param>
		public SimGuildInfoWindow(bool isHomeTab)
		{
			isHomeTab_ = isHomeTab;
			bgType = SimGuildUtil.GetBGType();
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_guild");
			view_ = new SimGuildInfoView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// Requests again unless the caller said it already fetched and a cached copy
				// exists.
				if (!dontRequestGuildHome || SimParamManager.jsonGuildHome == null)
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
						return;
					}
					if (!requestHome_.isSuccess)
					{
						// A failed request sends the player back to the home quest window at the
						// top level.
						Done(new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow(null), select = SimMenuButtonSelect.Home });
						return;
					}
					SimParamManager.jsonGuildHome = requestHome_.jsonResult;
					// The guild recovery timers are reset whenever fresh home data is stored.
					SimRecoveryTimeManager.ResetGuild();
					requestHome_ = null;
				}
				// A guild id above 0 means membership; SimGuildWindow gets dontRequestGuildHome so
				// it reuses the data just stored.
				if (SimParamManager.jsonGuildHome.guild.id > 0)
				{
					Done(new SimWindowInputResult { changeType = SimWindowChangeType.Swap, nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, isHomeTab_) { dontRequestGuildHome = true }, select = SimMenuButtonSelect.Guild });
					return;
				}
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;

			case 2:
				SimJsonGuildHome home = SimParamManager.jsonGuildHome;
				// Status 2 shows the gvgOpen data; any other value shows gvgClose.
				if (home.gvgStatus == 2)
				{
					view_.guildInfo.SetupGvGOpen(home.gvgOpen);
				}
				else
				{
					view_.guildInfo.SetupGvGClose(home.gvgClose);
				}
				if (SimParamManager.jsonBadgeData != null)
				{
					// The recruiting badge is set only when badge data is loaded.
					view_.guildInfo.badgeRecruiting = SimParamManager.jsonBadgeData.guildScout;
				}
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(TickerDef.GUILD_INFO);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 1:
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
				}
				if (inputResult_ == null)
				{
					break;
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			}
		}

		void addCallback_()
		{
			view_.guildInfo.buttonMake.onPressOn += onPressMake_;
			view_.guildInfo.buttonSearch.onPressOn += onPressSearch_;
			view_.guildInfo.buttonRecruiting.onPressOn += onPressRecruiting_;
			view_.guildInfo.buttonHelp.onPressOn += onPressHelp_;
			view_.guildInfo.buttonInformation.onPressOn += onPressInformation_;
			view_.buttonRanking.button.onPressOn += onPressRanking_;
		}

		void removeCallback_()
		{
			view_.guildInfo.buttonMake.onPressOn -= onPressMake_;
			view_.guildInfo.buttonSearch.onPressOn -= onPressSearch_;
			view_.guildInfo.buttonRecruiting.onPressOn -= onPressRecruiting_;
			view_.guildInfo.buttonHelp.onPressOn -= onPressHelp_;
			view_.guildInfo.buttonInformation.onPressOn -= onPressInformation_;
			view_.buttonRanking.button.onPressOn -= onPressRanking_;
		}

		void next_(SimWindowBase window)
		{
			// Every button except help and information opens its window as a Next change.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = window };
		}

		void onPressMake_(int buttonNo) { next_(new SimGuildMakeWindow()); }
		void onPressSearch_(int buttonNo) { next_(new SimGuildSearchWindow()); }
		void onPressRecruiting_(int buttonNo) { next_(new SimGuildOfferWindow()); }
		void onPressRanking_(int buttonNo) { next_(new SimGuildRankingTopWindow()); }
		/// <summary>
		/// Help and information use the result from SimWebViewWindow.Create as they are.
		/// </summary>
		void onPressHelp_(int buttonNo) { inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_GUILD_HOME); }
		void onPressInformation_(int buttonNo) { inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_GVG_INFO); }
	}
}
