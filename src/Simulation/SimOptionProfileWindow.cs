/*
 * Opens the player's own profile. Creation starts a profile request and the view's creation
 * together, then waits for the request to finish. On failure the window returns Back; on success
 * it fills the view from the response. During input, the face and comment buttons write their own
 * result through temporary handlers, with SimUIManager.inputResult as the fallback. The handlers
 * are removed before the result is handed to Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ハンタープロフィール（自分）：プロフィールを取得して表と裏（ハンターのモデル）を出し、
	/// 顔の変更・ひとことの編集へ進む
	/// </summary>
	public class SimOptionProfileWindow : SimWindowBase
	{
		private SimOptionProfileView view_;
		private SimJsonHunterData hunterData_;
		private SimSeqHttpRequestProfile profileRequest_;
		private SimWindowInputResult inputResult_;

		public SimOptionProfileWindow(SimJsonHunterData hunterData)
		{
			hunterData_ = hunterData;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_option_profile");
			view_ = new SimOptionProfileView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// The request starts here so that it runs while the view's creation is awaited.
				profileRequest_ = new SimSeqHttpRequestProfile();
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				// Phase 1 is re-entered on later calls until the HTTP request reports done.
				if (!profileRequest_.request.isDone)
				{
					return;
				}
				if (!profileRequest_.isSuccess)
				{
					// A failed fetch closes the window as Back without calling Setup, so the view
					// stays unfilled.
					Done(SimWindowInputResult.Back);
					return;
				}
				view_.Setup(profileRequest_, hunterData_);
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(TickerDef.OPTION_PROFILE);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				inputResult_ = null;
				// Handlers are added on every entry to phase 0 and removed before Done, so they
				// never stack across repeated input rounds.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// A button handler may already have set inputResult_. Only when it has not does
				// the generic button result get polled.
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
			}
		}

		private void addCallback_()
		{
			view_.profileFront_.buttonChangeFace.onPressOn += OnPressChangeFace;
			view_.profileFront_.buttonChangeComment.onPressOn += OnPressChangeComment;
		}

		private void removeCallback_()
		{
			view_.profileFront_.buttonChangeFace.onPressOn -= OnPressChangeFace;
			view_.profileFront_.buttonChangeComment.onPressOn -= OnPressChangeComment;
		}

		private void OnPressChangeFace(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimFaceSelectWindow() };
		}

		private void OnPressChangeComment(int buttonNo)
		{
			// The same request object is passed on, so the comment window works on the profile
			// already fetched here.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimOptionProfileCommentWindow(profileRequest_) };
		}
	}
}
