/*
 * Adds a tutorial overlay to a quest detail view owned by another window. At tutorial step 9 it
 * points an arrow at the solo button, then waits with the menu buttons disabled until that button
 * is pressed. The press destroys the arrow and moves on to the helper list window for the same
 * quest.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// クエスト詳細窓
	/// クエスト情報を表示する。
	/// </summary>
	public class SimQuestDetailTutorialWindow : SimWindowBase
	{
		/// <summary>
		/// The view belongs to another window; this window only subscribes to its solo button.
		/// </summary>
		private SimQuestDetailView baseView_;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		private SimJsonQuestData questData_;		// 表示クエストデータ

		/// <summary>
		/// コンストラクタ
		/// 表示するクエストのデータを指定する。
		/// </summary>
		/// <param name="questData"></param>
		public SimQuestDetailTutorialWindow(SimQuestDetailView view, SimJsonQuestData questData)
		{
			baseView_ = view;
			questData_ = questData;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:				
				if (SimParamManager.jsonLoginData.nextTutorialId == 9)
				{
					// The arrow is placed 50 units above the solo button.
					Vector2 pos = new Vector2(baseView_.questDetail.buttonSolo.gameObject.transform.localPosition.x, baseView_.questDetail.buttonSolo.gameObject.transform.localPosition.y + 50);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.CenterScale, pos);
				}
		
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch (phase)
			{
			case 0:
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}

		/// <summary>
		/// 入力処理
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				phase=0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				// Menu buttons are disabled so the tutorial can only continue through the solo
				// button.
				SimUIManager.menuButtons.isEnable = false;

				// 説明文矢印の表示をON
				if (SimUIManager.tutorialArrow != null)
				{
					SimUIManager.tutorialArrow.isDisplay = true;
				}

				phase++;
				break;

			case 1:
				// Polled every tick: a pending dialog request takes priority over a button result.
				if (cmdRequest_ != null)
				{
					goto case 100;
				}

				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult; if (inputResult_ == null) return;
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
				}
				else {
					goto case 0;
				}
				break;
			}
		}

		private void addCallback_()
		{
			baseView_.questDetail.buttonSolo.onPressOn += OnPressSolo;
		}

		private void removeCallback_()
		{
			baseView_.questDetail.buttonSolo.onPressOn -= OnPressSolo;
		}

		private void OnPressSolo(int buttonNo)
		{
			if (SimUIManager.tutorialArrow != null)
			{
				WaitCommand (SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}

			// Next keeps this window behind the helper list, which receives the same quest data.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimQuestHelperListWindow(questData_) };
		}
	}
}
