/*
 * Shows a keyword entry dialog and turns its Yes or No press into a close result. OnInitialize
 * builds the view from the constructor's lock flag and keyword. cmdInput subscribes to both
 * buttons on its first call, then polls on later calls until a press handler has filled
 * inputResult_. It then unsubscribes and hands that result to Done.
 */
using System;

namespace Simulation
{
	// キーワード入力用のウィンドウクラス
	public class SimQuestKeywordInputWindow : SimWindowBase
	{
		public SimQuestKeywordInputWindow( bool isLocked, int keyword = -1 )
		{
			isLocked_ = isLocked;
			keyword_ = keyword;
		}

		public override SimViewBase OnInitialize()
		{
			// タイトルはUI表示しないので空文字列を代入しておく
			menuTitle = string.Empty;

			// ビューを作成
			view_ = new SimQuestKeywordInputView( SimQuestKeywordInputType.Host, isLocked_, keyword_ );

			return view_;
		}

		public override void cmdInput()
		{
			switch( phase )
			{
			// 初期化
			case 0:
				inputResult_ = null;

				// コールバック設定
				addCallback_();
				
				phase++;
				break;
			// 入力待ち
			case 1:
				if( inputResult_ == null )
				{
					return;
				}
				
				// コールバック解除
				removeCallback_();
				
				// 処理終了
				Done( inputResult_ );
				break;
			}
		}
		
		private void addCallback_()
		{
			view_.dialog.buttonYes.onPressOn += OnPressYes;
			view_.dialog.buttonNo.onPressOn += OnPressNo;
		}
		
		private void removeCallback_()
		{
			view_.dialog.buttonYes.onPressOn -= OnPressYes;
			view_.dialog.buttonNo.onPressOn -= OnPressNo;
		}

		private void OnPressYes( int buttonNo )
		{
			int keyword = 0;
			try
			{
				// int.Parse throws on empty, non-numeric or out-of-range text; returning then
				// leaves inputResult_ null, so the window keeps waiting for another press.
				keyword = int.Parse( view_.dialog.inputText );
			}
			catch( Exception )
			{
				// 処理中断
				return;
			}

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Close,
				result = new SimQuestKeywordInputResult
				{
					isLocked = true,
					keyword = keyword
				}
			};
		}

		private void OnPressNo( int buttonNo )
		{
			// No always closes with the lock cleared and the keyword set to -1.
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Close,
				result = new SimQuestKeywordInputResult
				{
					isLocked = false,
					keyword = -1
				}
			};
		}

		private SimQuestKeywordInputView view_;
		private SimWindowInputResult inputResult_;

		private bool isLocked_;
		private int keyword_;
	}
}
