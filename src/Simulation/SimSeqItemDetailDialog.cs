/*
 * Shows the detail window for an item id, count and level, waits for its OK button, then closes it
 * and ends with null. Both constructors push a raycast priority for the panel's layer, and
 * OnDestroy pops it with the same panel id. cmdEntry runs phase 0 to 4: load, build and open,
 * attach the OK handler, wait for the click and close, then release. The handler removes itself on
 * its first call, so only one click is acted on.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqItemDetailDialog : SysSequenceBase
	{
		private enum ResourceType
		{
			Dialog = 0,
			Num
		}
		
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetail.prefab",
		};

		private SysUIPanelId panelId_	= SysUIPanelId.Dialog;

		private SysResourceRequest[]	requests_		= null;
		private GameObject				goDialog_		= null;
		private SimUIItemDetail			dialog_			= null;
		
		private ActiveAnimation			activeAnimation_	= null;
		
		private int						id_			= 0;
		private int						num_		= 0;
		private int						level_	= 0;

		private bool					isClicked_	= false;
		
		// コンストラクタ
		public SimSeqItemDetailDialog(SimJsonItemData itemData, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			id_			= itemData.id;
			num_		= itemData.num;
			// This constructor takes no level, so it always uses level 1.
			level_		= 1;
			panelId_	= panelId;

			// panelId_ is assigned above before the push, so the pop in OnDestroy uses the same
			// layer.
			SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}
		public SimSeqItemDetailDialog(int id, int num = 1, int level = 1, SysUIPanelId panelId = SysUIPanelId.Dialog)
		{
			id_		= id;
			num_	= num;
			level_	= level;
			
			panelId_	= panelId;
			
			SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}
		
		// デストラクタ相当
		protected override void OnDestroy()
		{
			release_();

			SysUIPanelManager.PopRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}
		
		// シーケンスコマンド
		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				// ダイアログ　プレハブロード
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
				dialog_		= goDialog_.GetComponent<SimUIItemDetail>();
				dialog_.Setup( id_,num_,level_ );
				
				// アニメ再生
				activeAnimation_	= ActiveAnimation.Play( dialog_.animOpen, "common_window_01", AnimationOrTween.Direction.Forward );
				phase++;
				break;
				
			case 2:
				if ( activeAnimation_.isPlaying )
				{
					return;	//	まだ演出中
				}
				addCallback_();
				phase++;
				break;
				
			case 3:
				if ( ! isClicked_ )
				{
					// Here break has the same effect as return: the phase stays at 3 and is
					// checked again on the next tick.
					break;	//	まだクリックされてない
				}
				// アニメ再生
				activeAnimation_	= ActiveAnimation.Play( dialog_.animOpen, "common_window_01", AnimationOrTween.Direction.Reverse );
				phase++;
				break;
				
			case 4:
				if ( activeAnimation_.isPlaying )
				{
					return;	//	まだ演出中
				}
				release_();
				Done( null );
				break;
			}
		}

		private void addCallback_()
		{
			// Cleared right before subscribing, so only clicks after the opening animation set it.
			isClicked_	= false;

			dialog_.okButton.onPressOn += this.onPressClose_;
		}
		private void removeCallback_()
		{
			dialog_.okButton.onPressOn -= this.onPressClose_;
		}
		
		private void onPressClose_(int buttonNo)
		{
			isClicked_	= true;
			
			// Unsubscribing here means further clicks while the window closes do nothing.
			removeCallback_();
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

	}
}
