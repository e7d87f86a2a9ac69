/*
 * Builds the detail profile screen for one monster and runs its input loop. OnInitialize locks the
 * ticker, starts a home update request and creates the view. cmdCreate waits for that request,
 * unlocks the ticker, builds the view from the pedia data and then sets it up. cmdInput subscribes
 * the switch and gear quest buttons and polls for a result. A gear quest press can supply its own
 * result, which opens a quest difficulty window for the first quest listed for this monster.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimMonsterDetailProfileWindow : SimWindowBase
	{

		private int buttonNo_;
		private bool pushButton_;
		private int monsterId_;
		private SimMonsterDetailprofileView view_;
		private SimWindowInputResult inputResult_;
		private SimJsonMonsterpediaData monpediaData_;

		/// <summary>
		/// Set in OnInitialize; cmdCreate phase 0 polls it and sets it to null once it is done.
		/// </summary>
		private SysCommandRequest updateHome_;

		public SimMonsterDetailProfileWindow(SimJsonMonsterpediaData monpediaData)
		{
			monpediaData_ = monpediaData;
			monsterId_ = monpediaData.monsterId;
		}

		public override SimViewBase OnInitialize()
		{
			bgType = SimBGType.BgReference;
			menuTitle = "　";


			// The ticker stays locked until cmdCreate phase 0 sees the home update finish.
			SimUIManager.ticker.Lock = true;
			updateHome_ = new SimSeqUpdateHome(0, true).request;

			view_ = new SimMonsterDetailprofileView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					if (updateHome_ != null)
					{
						// Returning without changing phase leaves cmdCreate at phase 0, so the
						// next call polls the request again.
						if (!updateHome_.isDone) return;
						updateHome_ = null;
					}
					SimUIManager.ticker.Lock = false;

					phase++;
					break;
				case 1:
					if (view_ != null)
						WaitCommand(view_, view_.cmdCreate, monpediaData_, monsterId_);
					phase++;
					break;
				case 2:
					view_.SetUp();
					view_.SetUpEvolve();
					// When the view reports isMonsterOnly, the switch button is disabled.
					view_.switchButton.isEnable = !view_.isMonsterOnly;
					// Stored so cmdInput can turn the title back on at the start of each input
					// round.
					goMenuTitle = view_.MonsterProfileTitle.gameObject;

					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10015);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		public override void cmdRelease()
		{
			switch (phase)
			{
				case 0:
					phase++;
					break;
				case 1:
					SelfCommand(base.cmdRelease);
					Done();
					break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
				case 0:
					phase = 0;
					// The previous round may have hidden the title when it ended without a gear
					// quest press.
					goMenuTitle.SetActive(true);
					inputResult_ = null;
					addCallback_();
					// pushButton_ still holds the flag from the previous round; if it is set,
					// ChangeLabel is called again before the flag is cleared.
					if (pushButton_)
					{
						view_.MonsterProfileTitle.ChangeLabel();
						pushButton_ = false;
					}
					pushButton_ = false;
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				case 1:
					// Checked on every poll, so the switch button is enabled again whenever its
					// background is off the "2D" layer.
					if (view_.showSwitchButton.buttonBG.layer != LayerMask.NameToLayer("2D"))
						view_.SetSwitchBtnEnable(true);
					// OnPressGearQuest may already have filled inputResult_; otherwise the shared
					// UI manager result is taken.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}
					if (inputResult_ == null)
					{
						return;
					}
					removeCallback_();

					// The title is hidden unless the round ended with a gear quest press.
					if (pushButton_ == false)
					{
						view_.MonsterProfileTitle.gameObject.SetActive(false);
					}
					else
					{
						view_.MonsterProfileTitle.ChangeLabel();
					}

					SimUIManager.EndAcceptButtonPress();
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					else
					{
						phase++;
					}
					break;
				case 2:
					// Reads the result of the last request; if there is none, the loop returns to
					// phase 0 and subscribes the callbacks again.
					inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					else
					{
						goto case 0;
					}
					break;
			}
		}
		/// <summary>
		/// Must stay paired with removeCallback_; if the round is entered twice without a removal,
		/// each handler is subscribed twice.
		/// </summary>
		private void addCallback_()
		{
			view_.switchButton.onClick += OnPressSwitcjBtn;
			view_.MonsterProfile.GearQuestButton.onClick += OnPressGearQuest;
			view_.SelectShowModels(view_.showSwitchButton.SwitchMonster);
			view_.SetSwitchBtnEnable(true);

		}
		private void removeCallback_()
		{
			view_.switchButton.onClick -= OnPressSwitcjBtn;
			view_.MonsterProfile.GearQuestButton.onClick -= OnPressGearQuest;
			view_.DisableModels();
			view_.SetSwitchBtnEnable(false);
		}

		private void OnPressSwitcjBtn(int buttonNo)
		{
			view_.showSwitchButton.ChangeShowInfo(view_.isEvolve);
			view_.ChangeModels();
		}
		/// <summary>
		/// Takes the first quest whose monsterId matches and stops; pushButton_ is set even when no
		/// quest matches and inputResult_ is left as it was.
		/// </summary>
		private void OnPressGearQuest(int buttonMo)
		{
			foreach (var questData in SimParamManager.jsonGachaQuestList.questData)
			{
				if (questData.monsterId == monsterId_)
				{
					inputResult_ = new SimWindowInputResult
					{
						nextWindow = new SimQuestDifficultyWindow(questData),
						changeType = SimWindowChangeType.Open,
					};
					break;
				}
			}
			pushButton_ = true;
		}

	}
}
