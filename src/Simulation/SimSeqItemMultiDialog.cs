/*
 * Shows a window listing several rewards, with optional detail text and an item-get sound effect,
 * waits for its button, then closes it and ends with null. A reward array of length zero ends the
 * sequence at once without loading. rewardData_ and its reward array are dereferenced in phase 0,
 * so neither may be null. cmdEntry runs phase 0 to 4: load, open, subscribe, wait and close, then
 * release.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqItemMultiDialog : SysSequenceBase
	{
		private enum ResourceType
		{
			Dialog = 0,
			Num
		}
		
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimItemGetWindowMulti.prefab",
		};
		private SysUIPanelId panelId_	= SysUIPanelId.Dialog;

		private bool					isButtonPress_	= false;
		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUIItemMultiGetWindow	dialog_			= null;
		private SimJsonMultiRewardData			rewardData_		= null;
		private string					textDetail_		= null;
		
		private ActiveAnimation			activeAnimation_	= null;

		// 静的関数
		public static SimSeqItemMultiDialog CreateGetReward(  SimJsonMultiRewardData rewardData ,string text=""   )
		{
			return new SimSeqItemMultiDialog( rewardData ,text );
		}

		// コンストラクタ
		public SimSeqItemMultiDialog(SimJsonMultiRewardData rewardData)
		{
			rewardData_	= rewardData;
			// Phase 1 tests for String.Empty here to choose the Setup overload without text.
			textDetail_	= String.Empty;
		}
		public SimSeqItemMultiDialog(SimJsonMultiRewardData rewardData,string text)
		{
			rewardData_	= rewardData;
			textDetail_	= text;
		}
		
		// シーケンスコマンド
		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				if( rewardData_.reward.Length==0)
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
				dialog_		= goDialog_.GetComponent<SimUIItemMultiGetWindow>();
				// This is an exact comparison: a null text is not equal to String.Empty, so it
				// goes to the two-argument Setup.
				if( textDetail_==String.Empty )
				{
					dialog_.Setup( rewardData_ );
				}else{
					dialog_.Setup( rewardData_,textDetail_ );
				}
				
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
				
				// Removed before the close starts. isButtonPress_ is never reset, so one press is
				// enough.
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

		// ボタン押下
		private void onButtonPress(int buttonId)
		{
			isButtonPress_	= true;
		}
	}
}
