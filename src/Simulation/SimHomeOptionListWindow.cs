/*
 * Shows the option list view and waits for one choice. A cell press either opens a help web page
 * or moves on to the matching screen, and any shared input result from SimUIManager also ends the
 * wait. Callbacks are added when input starts and removed once a result exists.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプション一覧：各行が設定・プロフィール・アイテムなどの画面か、ヘルプページを開く
	/// </summary>
	public class SimHomeOptionListWindow : SimWindowBase
	{
		private SimHomeOptionListView view_;
		private SimWindowInputResult inputResult_;

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_option");
			view_ = new SimHomeOptionListView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// WaitCommand runs the view's cmdCreate to its end before phase 1 calls Done.
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(TickerDef.OPTION_TOP);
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
				++phase;
				break;
			case 1:
				// A cell press sets inputResult_ first; otherwise the shared result is polled on
				// each call.
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						break;
					}
				}
				// Callbacks are removed before Done, so a later press cannot overwrite the result.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			}
		}

		private void addCallback_()
		{
			foreach (var cell in view_.cells)
			{
				cell.button.onPressOn += OnClickCell;
			}
		}

		private void removeCallback_()
		{
			foreach (var cell in view_.cells)
			{
				cell.button.onPressOn -= OnClickCell;
			}
		}

		private void OnClickCell(int buttonNo)
		{
			// buttonNo is the cell type set by the view; a value with no case leaves inputResult_
			// null, so input keeps waiting.
			switch ((SimHomeOptionCellType)buttonNo)
			{
			case SimHomeOptionCellType.Information:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_INFORMATION);
				break;
			case SimHomeOptionCellType.Tutorial:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_TUTORIAL);
				break;
			case SimHomeOptionCellType.Help:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_HELP);
				break;
			case SimHomeOptionCellType.Profile:
				next_(new SimOptionProfileWindow(SimParamManager.jsonPlayerData.hunter));
				break;
			case SimHomeOptionCellType.Scenario:
				next_(new SimOptionScenarioWindow());
				break;
			case SimHomeOptionCellType.Item:
				next_(new SimOptionItemWindow());
				break;
			case SimHomeOptionCellType.Friend:
				next_(new SimFriendTopWindow());
				break;
			case SimHomeOptionCellType.BlackList:
				next_(new SimBlackListWindow());
				break;
			case SimHomeOptionCellType.ChangePlatform:
				next_(new SimOptionKisyuhenWindow());
				break;
			case SimHomeOptionCellType.Notice:
				next_(new SimNoticeSetupWindow());
				break;
			case SimHomeOptionCellType.Option:
				next_(new SimOptionSoundWindow());
				break;
			case SimHomeOptionCellType.Dictionary:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_DICTIONARY);
				break;
			case SimHomeOptionCellType.History:
				next_(new SimOptionPurchaseInfoWindow(SimParamManager.jsonHome.userParam));
				break;
			case SimHomeOptionCellType.License:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_LICENSE);
				break;
			case SimHomeOptionCellType.Download:
				next_(new SimOptionDownloadWindow());
				break;
			case SimHomeOptionCellType.Policy:
				inputResult_ = SimWebViewWindow.Create(GameDef.WEB_URL_HELP_MENU_POLICY);
				break;
			case SimHomeOptionCellType.Support:
				next_(new SimOptionSupportWindow());
				break;
			}
		}

		/// <summary>
		/// The Next change type moves on to the window from this list.
		/// </summary>
		private void next_(SimWindowBase window)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = window };
		}
	}
}
