/*
 * Shows the GvG score dialog. OnInitialize creates a rule list request, cmdCreate waits for it,
 * hands the result to the view and then creates the view. cmdInput waits for either the OK button
 * or an external input result. OK runs cmdDiaLogEnd, which plays the dialog animation in reverse
 * and, once it stops, yields a Close result that phase 100 picks up. On release the shared
 * jsonItemGet parameter is cleared before the base release.
 */
namespace Simulation
{
	using DRAROTEC;
	using System;

	/// <summary>
	/// GvGスコアダイアログウィンドウ.
	/// </summary>
	public class SimGvgScoreDialogWindow : SimWindowBase
	{
		#region Enum

		enum ButtonPress
		{
			None,
			Ok
		}

		#endregion Enum

		#region Private Member

		/// <summary>
		/// リクエスト.
		/// </summary>
		private SimSeqHttpRequestGvGRuleList gvgRuleListRequest_ = null;

		/// <summary>
		/// リクエスト結果.
		/// </summary>
		private SimJsonGvGRuleList jsonGvgRuleList_ = null;

		/// <summary>
		/// ビュー.
		/// </summary>
		private SimGvgScoreDialogView view_ = null;

		/// <summary>
		/// 入力結果.
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// ボタンに何を押したか.
		/// </summary>
		private ButtonPress buttonPress_ = ButtonPress.None;

		/// <summary>
		/// 押されたボタンの番号.
		/// </summary>
		private int buttonNo_ = 0;

		/// <summary>
		/// デフォルトタブ番号
		/// </summary>
		private int defaultTab_ = 0;
		#endregion Private Member

		#region Public Methods

		/// <summary>
		/// 初期化.
		/// </summary>
		public SimGvgScoreDialogWindow()
			: base()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			view_ = new SimGvgScoreDialogView();
			// cmdCreate polls this request's completion before building the view.
			gvgRuleListRequest_ = new SimSeqHttpRequestGvGRuleList() { type = 3 };
			return view_;
		}

		/// <summary>
		/// 生成.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				default:
					break;

				case 0:
					{
						// A null request means the result was already taken, so the wait is
						// skipped.
						if (gvgRuleListRequest_ != null)
						{
							if (!gvgRuleListRequest_.request.isDone)
							{
								break;
							}
							jsonGvgRuleList_ = gvgRuleListRequest_.jsonResult;
							// Cleared after its result is stored so that re-entering this phase
							// does not read it again.
							gvgRuleListRequest_ = null;
							view_.jsonGvgRuleList = jsonGvgRuleList_;
						}
						phase++;
					}
					break;

				case 1:
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;

				case 2:
					Done();
					break;
			}
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
				default:
					break;

				case 0:
					phase = 0;
					inputResult_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();

					view_.ResetScroll();

					phase++;
					break;

				case 1:
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}

					// Keeps polling until either the OK flag is set or the UI manager supplies a
					// result.
					if (buttonPress_ == ButtonPress.None && inputResult_ == null)
					{
						return;
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// An external result takes precedence over an OK press in the same frame.
					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}

					switch (buttonPress_)
					{
						case ButtonPress.None:
						default:
							break;

						case ButtonPress.Ok:
							SelfCommand(cmdDiaLogEnd, buttonNo_);
							break;
					}

					// Phase 100 runs once the command started above has finished and reads its
					// result from lastRequest.
					phase = 100;
					break;

				case 100:
					// The null guard covers an entry with no prior command; a result that is not a
					// window result restarts at case 0.
					inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}
					phase = 0;
					goto case 0;
			}
		}

		/// <summary>
		/// 表示.
		/// </summary>
		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// ダイアログ終了.
		/// </summary>
		private void cmdDiaLogEnd()
		{
			switch (phase)
			{
				default:
					break;

				case 0:
					{
						SysUIUtil.PlayReverse(view_.scoreDialog.anime, string.Empty);
						phase++;
					}
					break;

				case 1:
					// Checked each frame; the Close result is produced only after the reverse
					// animation has stopped.
					if (view_.scoreDialog.anime.isPlaying)
					{
						break;
					}
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Close
					};
					Done(inputResult_);
					break;
			}
		}
		/// <summary>
		/// 後始末.
		/// </summary>
		public override void cmdRelease()
		{
			// Clears the shared item-get data before the base release runs.
			SimParamManager.jsonItemGet = null;

			base.cmdRelease();
		}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// コールバック追加.
		/// </summary>
		private void addCallback_()
		{
			// Reset on each registration so that an earlier OK press cannot end the new input pass
			// at once.
			buttonPress_ = ButtonPress.None;
			buttonNo_ = 0;
			view_.scoreDialog.buttonOk.onPressOn += OnPressOk;

		}

		/// <summary>
		/// コールバック解除.
		/// </summary>
		private void removeCallback_()
		{
			view_.scoreDialog.buttonOk.onPressOn -= OnPressOk;

		}

		/// <summary>
		/// OK.
		/// </summary>
		private void OnPressOk(int buttonNo)
		{
			// Only records the press; cmdInput reads the flag on its next poll.
			buttonPress_ = ButtonPress.Ok;
			buttonNo_ = buttonNo;
		}
		#endregion Private Methods
	}
}
