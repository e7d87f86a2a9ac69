/*
 * Shows a window with the given text and an item-get sound effect, waits for its button, then
 * closes it and ends with null. A null or empty text ends the sequence at once without loading
 * anything. cmdEntry steps phase from 0 to 4: load, build and open, subscribe to the button, wait
 * for a press and close, then release.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqGetDialog : SysSequenceBase
	{
		private enum ResourceType
		{
			Dialog = 0,
			Num
		}
		
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimGetWindow.prefab",
		};
		private SysUIPanelId panelId_	= SysUIPanelId.Dialog;
		
		
		private bool				isButtonPress_	= false;
		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUIGetWindow			dialog_			= null;
		private string					text_			= null;
		
		private ActiveAnimation			activeAnimation_	= null;
		
		public SimSeqGetDialog(string text)
		{
			text_		= text;
		}
		
		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				if( DRAROTEC.SysStringExtension.IsNullOrEmpty(text_)==true)
				{
					Done(null);
					break;
				}
				// ボタンダイアログ　プレハブロード
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[ i ]	= SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
				}
				phase++;
				break;
				
			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( !requests_[ i ].isDone )	return;	//	まだ終了していない
				}
				
				
				goDialog_	= SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, requests_[ (int)ResourceType.Dialog ].prefab );
				dialog_		= goDialog_.GetComponent<SimUIGetWindow>();
				dialog_.text	= text_;
				
				activeAnimation_	= ActiveAnimation.Play( dialog_.anime, "common_window_01", AnimationOrTween.Direction.Forward );
				SysAudioPlayer.PlaySE("se_get_item");
				phase++;
				break;
				
			case 2:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中
				
				// ボタンクリック待ち状態にする
				dialog_.button.onPressOn += this.onButtonPress;
				
				phase++;
				break;
				
			case 3:
				// ボタンクリック待ち
				
				if ( !isButtonPress_ )	return;
				
				// Removed before the closing animation starts, so the handler is attached only
				// while phase 3 waits.
				dialog_.button.onPressOn -= this.onButtonPress;
				
				// ダイアログ閉じるのポップ
				activeAnimation_	= ActiveAnimation.Play( dialog_.anime, "common_window_01", AnimationOrTween.Direction.Reverse );
				
				phase++;
				break;
				
			case 4:
				if ( activeAnimation_.isPlaying )	return;	//	まだ演出中

				release_();
				
				Done( null );
				break;
				
			}
		}

		// リソースを解放する
		private void release_()
		{
			if ( goDialog_ != null )
			{
				GameObject.Destroy( goDialog_ );
				goDialog_	= null;
			}
			dialog_	= null;

			if ( requests_ != null )
			{
				foreach( SysResourceRequest request in requests_ ) 
				{
					request.UnloadAsset();
				}
				requests_	= null;
			}
		}

		/// <summary>
		/// Any button id counts; the id is ignored.
		/// </summary>
		private void onButtonPress(int buttonId)
		{
			isButtonPress_	= true;
		}
	}
}
