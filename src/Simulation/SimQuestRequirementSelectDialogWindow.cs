/*
 * Drives the requirement-select dialog while it is open. Presses on the category and requirement
 * items and on the locked, auto and continue-limit rows toggle their check marks, and only the OK
 * button produces a result. cmdInput subscribes the handlers on its first call, then polls until
 * OK sets inputResult_. It then unsubscribes, marks SimQuestRequirement.choice, has the dialog
 * save the selections and closes with the result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestRequirementSelectDialogWindow : SimWindowBase
	{
		private SimQuestRequirementSelectDialogView	view_;

		public override SimViewBase OnInitialize()
		{
			// タイトルはUI表示しないので空文字列を代入しておく
			menuTitle = string.Empty;

			// ビューを作成
			view_ = new SimQuestRequirementSelectDialogView();

			return view_;
		}

		private SimWindowInputResult inputResult_;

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
				// Only OnPressOK assigns a non-null inputResult_, so toggling items alone never
				// ends this wait.
				if( inputResult_ == null )
				{
					return;
				}
				
				// コールバック解除
				removeCallback_();
				
				// 条件を設定した
				SimQuestRequirement.choice = true;

				// 選択状況を保存
				view_.dialog.Save();
				
				// 処理終了
				Done( inputResult_ );
				break;
			}
		}
		
		private void addCallback_()
		{
			// 入力ボタンを受け入れる
			view_.dialog.button.onPressOn += OnPressOK;
			// カテゴリコールバック
			for( int i=0; i<view_.dialog.selectCategory.Length; ++i )
			{
				// Every category button shares one handler, which tells the buttons apart by
				// buttonNo.
				view_.dialog.selectCategory[ i ].button.onPressOn += OnPressCategory;
			}

			for( int i=0; i<view_.dialog.selectRequirement.Length; ++i )
			{
				view_.dialog.selectRequirement[ i ].button.onPressOn += OnPressRequirement;
			}

			view_.dialog.locked.button.onPressOn += OnPressLocked;
			view_.dialog.auto.button.onPressOn += OnPressAuto;
            view_.dialog.continueLimit.button.onPressOn += OnPressContinueLimit;

		}

		private void removeCallback_()
		{
			// ボタンコールバック解除
			view_.dialog.button.onPressOn -= OnPressOK;
			// カテゴリコールバック解除
			for( int i=0; i<view_.dialog.selectCategory.Length; ++i )
			{
				// Removal must mirror addCallback_ item for item, or handlers stay attached to the
				// dialog's buttons after the window closes.
				view_.dialog.selectCategory[ i ].button.onPressOn -= OnPressCategory;
			}
			// 要件コールバック解除
			for( int i=0; i<view_.dialog.selectRequirement.Length; ++i )
			{
				view_.dialog.selectRequirement[ i ].button.onPressOn -= OnPressRequirement;
			}
			view_.dialog.locked.button.onPressOn -= OnPressLocked;
			view_.dialog.auto.button.onPressOn -= OnPressAuto;
            view_.dialog.continueLimit.button.onPressOn -= OnPressContinueLimit;
		}

		// ロック条件にするか
		private void OnPressLocked( int buttonNo )
		{
			// Toggle handlers flip the check on each press and do not end input.
			view_.dialog.locked.check = !view_.dialog.locked.check;
		}

		// 自動峰のすべてを有効にする、にするか
		private void OnPressAuto( int buttonNo )
		{
			view_.dialog.auto.check = !view_.dialog.auto.check;
		}

        // 連続挑戦回数制限のある貼紙を無効にする、にするか
        private void OnPressContinueLimit(int buttonNo)
        {
            view_.dialog.continueLimit.check = !view_.dialog.continueLimit.check;
        }

		/// <summary>
		/// OKボタンが押された
		/// </summary>
		private void OnPressOK(int buttonNo)
		{
			inputResult_ = SimWindowInputResult.Close;
		}

		/// <summary>
		/// カテゴリが押された
		/// </summary>
		private void OnPressCategory( int buttonNo )
		{
			// Picks the entry whose button number matches; a null result leaves every check
			// unchanged, and pressing the same entry twice returns it to its earlier state.
			SimUIQuestRequirementSelect selectButton = view_.dialog.selectCategory.Find( p => p.button.buttonNo == buttonNo );
			if( selectButton != null )
			{
				selectButton.check = !selectButton.check;
			}
		}
		
		/// <summary>
		/// 要件が押された
		/// </summary>
		private void OnPressRequirement( int buttonNo )
		{
			SimUIQuestRequirementSelect selectButton = view_.dialog.selectRequirement.Find( p => p.button.buttonNo == buttonNo );
			if( selectButton != null )
			{
				selectButton.check = !selectButton.check;
			}
		}
	}
}
