/*
 * Drives the option screen for editing profile comments. It builds the comment view, fills it from
 * the constructor's profile once view creation finishes, and waits for button input with the
 * comment input collider enabled. On hide it sends an update request only when a comment changed,
 * and on success copies the home comment into the cached player data.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimOptionProfileCommentWindow : SimWindowBase
	{
		SimOptionProfileCommentView view_;
		SimWindowInputResult inputResult_;
		SimSeqHttpRequestProfile profile_;
		SimSeqHttpRequestUpdateProfile updateProfileRequest_;

		public SimOptionProfileCommentWindow(SimSeqHttpRequestProfile profile)
		{
			profile_ = profile;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_option_comment");
			view_ = new SimOptionProfileCommentView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 000:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 001:
				// Runs after the view's cmdCreate was waited on in phase 0, so profileComment is
				// set.
				view_.Setup(profile_);
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdHide()
		{
			switch(phase)
			{
			case 000:
				SelfCommand(base.cmdHide, args);

				view_.profileComment.setInputShort();

				if (view_.profileComment.isChangeComment())
				{
					// The request carries all eight comment texts, not only the changed ones.
					updateProfileRequest_ = new SimSeqHttpRequestUpdateProfile
					{
						comment = view_.profileComment.labelHome.text,
						commentHelper = view_.profileComment.labelHelper.text,
						commentFriend = view_.profileComment.labelFriend.text,
						commentGuild = view_.profileComment.labelGuild.text,
						battleComment = view_.profileComment.labelBattle.text,
						battleCommentPinch = view_.profileComment.labelPinch.text,
						battleCommentGearBurst = view_.profileComment.labelBurst.text,
						battleCommentDeath = view_.profileComment.labelDown.text,
					};
					WaitSequence(updateProfileRequest_);
				}
				else
				{
					Done();
					break;
				}
				phase = 1;
				break;
			case 1:
				// Stays in phase 1 until the HTTP request finishes.
				if (!updateProfileRequest_.request.isDone)
				{
					break;
				}
				else if (updateProfileRequest_.isFail)
				{
					// On failure the profile reference is dropped and the player data message is
					// left unchanged.
					profile_ = null;
					Done();
				}
				else
				{
					SimParamManager.jsonPlayerData.message = view_.profileComment.labelHome.text;
					Done();
					break;
				}
				break;
			}
		}

		public override void cmdInput()
		{
			switch(phase)
			{
			case 000:
			case 002:
				// Phase 2 is where a finished input pass ends, so entering again restarts from 0
				// with a cleared result.
				phase = 0;

				inputResult_ = null;
				addCallback_();

				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 001:

				// Example: text over the limit by 5 shows a confirm dialog reporting 5, resets the
				// count to 0, and keeps phase 1 so input is polled afterwards.
				if (view_.profileComment.overCharacter > 0)
				{
					SimSeqMessageDialog ui = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("option_over_character", view_.profileComment.overCharacter), SysUIPanelId.Dialog);
					WaitSequence(ui);
					view_.profileComment.overCharacter = 0;
				}
				else
				{
					// The first non-null result is kept; the collider is disabled and button
					// acceptance ended only once a result exists.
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
					phase++;
				}
				break;
			}
		}

		private void addCallback_()
		{
			view_.profileComment.setInputCollider(true);
		}

		private void removeCallback_()
		{
			view_.profileComment.setInputCollider(false);
		}
	}

} // namespace Simulation
