/*
 * Lets the user choose an NPC AI type for every hunter in a deck through a dialog. cmdCreate waits
 * for the view's own creation, and then cmdInput polls the dialog on each call until it is closed
 * or confirmed. Confirming writes the chosen types back into the deck data before the close
 * animation plays.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	///  デッキの全ハンターのNPCのアクションを指示
	/// </summary>
	public class SimDeckNpcActionDialogWindow : SimWindowBase
	{
		// 武器選択
		private const int SELECT_WEAPON	= 99;

		#region メンバ
		// デッキデータ
		SimJsonDeckData deckData_;
		// View
		SimDeckNpcActionDialogView view_;
		// 入力結果
		SimWindowInputResult inputResult_;
		#endregion

		#region API
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimDeckNpcActionDialogWindow(SimJsonDeckData deckData)
		{
			deckData_ = deckData;
		}
		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns></returns>
		public override SimViewBase OnInitialize()
		{
			view_ = new SimDeckNpcActionDialogView(deckData_);
			return	view_;
		}
		/// <summary>
		/// 生成コマンド
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			// Phase 0 only advances, so the view's creation starts on the next call.
			case 0:
				{
					++phase;
				}
				break;
			case 1:
				{
					WaitCommand(view_, view_.cmdCreate);
					++phase;
				}
				break;
			case 2:
				Done(null);
				break;
			}
		}
		/// <summary>
		/// 入力コマンド
		/// </summary>
		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				phase		= 0;
				inputResult_= null;
				view_.dialog.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// Close and Escape skip AiTypeUpdate, so the deck keeps its old AI types, but both
				// paths end with the same Close result.
				if( view_.dialog.isClose || Input.GetKeyDown(KeyCode.Escape) )
				{
					goto case 100;
				}
				else if( view_.dialog.isOK )
				{
					AiTypeUpdate();
					goto case 100;
				}
				else
				{
					if( inputResult_ == null )
					{
						return ;
					}
					view_.dialog.EndAcceptButtonPress();
					phase	= 100;
				}
				break;
			case 100: 
				{
					phase		= 100;
					// ダイアログ
					SysUIUtil.PlayReverse( view_.dialog.animation, string.Empty );
					// 結果設定
					inputResult_ = new SimWindowInputResult(); 
					inputResult_.changeType	= SimWindowChangeType.Close;
					// 進行
					++phase;
					return ;
				}
			case 101: 
				// Done waits for the reverse animation to finish, so the window does not finish
				// while the dialog is still visible.
				if( view_.dialog.animation.isPlaying )
				{
					return ;
				}
				Done( inputResult_ );
				break;
			}
		}
		/// <summary>
		/// 解放コマンド
		/// </summary>
		public override void cmdRelease()
		{
			SysUIPanelManager.PopRaycastPriority( SysUILayerId.Dialog );
			Done(null);
		}
		#endregion

		#region 内部
		/// <summary>
		/// Ai更新
		/// </summary>
		private void AiTypeUpdate()
		{
			int step = 0;
			foreach(var hunter in deckData_.hunterData)
			{
				// Hunters are matched to aiType by their position in hunterData, so aiType needs
				// at least as many entries as the deck has hunters.
				hunter.npcAiType = view_.dialog.aiType[step];
				++step;
			}
		}
		#endregion
	}
}
