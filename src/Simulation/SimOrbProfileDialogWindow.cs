/*
 * Shows a dialog with one orb's details. The orb is given either as held data or as an id and
 * level. cmdCreate waits for the view, then fills the profile from whichever form was given.
 * cmdInput waits for OK, Escape or a UI result, removes its callbacks, plays the open animation in
 * reverse, and closes when the animation stops.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 宝玉詳細ダイアログウィンドウ
	/// </summary>
	public class SimOrbProfileDialogWindow : SimWindowBase
	{
		private enum Phase
		{
			Initialize,
			Main,
			CommandBack,
			CommandBackWait,
			CommandRequest,
			CommandRequestWait,
		}

		/// <summary>
		/// ビュー
		/// </summary>
		private SimOrbProfileDialogView		view_;

		/// <summary>
		/// コマンド終了時のBack戻り値
		/// </summary>
		private SimWindowInputResult		inputResult_;

		/// <summary>
		/// コマンド終了時のOK/Cancel戻り値
		/// </summary>
		private SysCommandRequest			cmdRequest_;

		/// <summary>
		/// Null when the id and level constructor was used, and cmdCreate uses that to pick the
		/// Setup overload.
		/// </summary>
		private SimJsonOrbData				orbData_;
		private int 						orbId_;
		private int 						orbLevel_;

		/// <summary>コンストラクタ</summary>
		public SimOrbProfileDialogWindow(SimJsonOrbData orbData)
		{
			orbData_ = orbData;
		}
		/// <summary>コンストラクタ</summary>
		public SimOrbProfileDialogWindow(int orbId, int orbLevel)
		{
			orbId_		= orbId;
			orbLevel_	= orbLevel;
			orbData_	= null;
		}

		/// <summary>初期化</summary>
		public override SimViewBase OnInitialize()
		{
			
			view_ = new SimOrbProfileDialogView();

			return view_;
		}

		/// <summary>生成</summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
			//-ビュー表示待ち-
			case (int)Phase.Initialize:
				// The profile part exists only after the view's cmdCreate ends, so Setup waits for
				// phase 1.
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;

			//-初期生成-
			case 1:
				if (orbData_ != null) {
					view_.profileWindow.Setup(orbData_, orbData_.level);
				} else {
					view_.profileWindow.Setup(orbId_, orbLevel_);
				}
				Done();
				break;
			}
		}

		/// <summary>入力受付</summary>
		public override void cmdInput()
		{
			switch (phase)
			{
			//-コマンド初期化-
			case (int)Phase.Initialize:
				phase = (int)Phase.Initialize;

				inputResult_ = null;
				cmdRequest_ = null;

				addCallback_();

				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			//-入力待ち-
			case (int)Phase.Main:
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					// Escape acts as OK. Because inputResult_ is now set, the same call goes on to
					// close the dialog.
					OnPressOk(0);
				}

				if (cmdRequest_ != null)
				{
					goto case (int)Phase.CommandRequest;
				}
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						return;
					}
				}
				goto case (int)Phase.CommandBack;

			//-終了-
			case (int)Phase.CommandBack:
				phase = (int)Phase.CommandBack;

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// This only starts the reverse animation. CommandBackWait keeps polling until it
				// stops, so the result is returned after the closing animation.
				SysUIUtil.PlayReverse(view_.profileWindow.anim, string.Empty);

				phase++;
				break;

			case (int)Phase.CommandBackWait:
				if (view_.profileWindow.anim.isPlaying)
				{
					break;
				}
				
				Done(inputResult_);
				break;

			//-子コマンド-
			case (int)Phase.CommandRequest:
				phase = (int)Phase.CommandRequest;

				removeCallback_();
				WaitRequest(cmdRequest_);
				SimUIManager.EndAcceptButtonPress();
				phase++;
				break;

			//-子コマンド待ち-
			case (int)Phase.CommandRequestWait:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;

				if (inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}
				break;
			}
		}

		/// <summary>表示開始</summary>
		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>コールバックの設定</summary>
		private void addCallback_()
		{
			view_.profileWindow.okButton.onPressOn				+= OnPressOk;
		}

		/// <summary>コールバックの解除</summary>
		private void removeCallback_()
		{
			view_.profileWindow.okButton.onPressOn				-= OnPressOk;
		}

		/// <summary>OKボタン押下時処理</summary>
		private void OnPressOk(int buttonNo)
		{
			// Close ends only this dialog and goes back to the window that opened it.
			inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Close};
		}
	}
}
