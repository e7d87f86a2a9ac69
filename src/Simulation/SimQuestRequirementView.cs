/*
 * Loads the requirement-setting dialog prefab from ResourceNames asynchronously and instantiates
 * it with a center-scale anchor in this view's panel. It plays the dialog's animation forward to
 * show and in reverse to hide. Each cmd method advances by phase and returns early until loading
 * or playback is done, then calls Done. The instantiated GameObject is kept in goDialog_ so
 * release_ can destroy it, and release_ also unloads every request.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestRequirementView : SimPanelView
	{
		private enum ResourceType : int
		{
			Dialog, // 要件条件ダイアログ
			Num,
		}
		
		private GameObject									goDialog_;	//!< ダイアログのゲームオブジェクト
		private SimUIQuestRequirementSetting				dialog_;	//!< ダイアログ
		public SimUIQuestRequirementSetting dialog { get { return dialog_; } }

		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestConditionsSetting.prefab",
		};
		
		private SysResourceRequest[] requests_;

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i=0; i<(int)ResourceType.Num; ++i )
				{
					// ResourceNames is indexed by ResourceType, so adding a resource means adding
					// an enum member before Num and a path at the same position.
					requests_[ i ] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async );
				}
				phase++;

				break;
			case 1:
				for( int i=0; i<(int)ResourceType.Num; ++i )
				{
					if( !requests_[ i ].isDone )
					{
						return;
					}
				}
				

				// ダイアログ生成
				goDialog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Dialog].prefab );
				dialog_ = goDialog_.GetComponent<SimUIQuestRequirementSetting>();
				dialog_.Setup();

				// 処理終了
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch( phase )
			{
				// ダイアログ表示
			case 0:
				// 表示権をもらう
				ShowPanel();
				UIPanel panel = SysUIPanelManager.GetPanel( panelId ).panel;
				// Depth 100 draws this panel above NGUI panels of lower depth.
				panel.depth = 100;
				panel.transform.SetLocalPositionZ( -1200 );
				
				// アニメーション再生
				dialog_.anime.PlayForward( "" );
				phase++;
				break;
			case 1:
				if( dialog_.anime.isPlaying )
				{
					return;
				}
				
				// 処理終了
				Done();
				break;
			}
		}
		
		public override void cmdHide()
		{
			switch( phase )
			{
				// ダイアログViewを閉じる
			case 0:
				// アニメーション再生
				dialog_.anime.PlayReverse( "" );
				phase++;
				break;
			case 1:
				if( dialog_.anime.isPlaying )
				{
					return;
				}
				
				// 処理終了
				Done();
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			
			// 処理終了
			Done();
		}
		
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		private void release_()
		{
			// ダイアログ破棄
			if( goDialog_ != null)
			{
				UnityEngine.Object.Destroy(goDialog_);
				goDialog_ = null;
			}

			// dialog_は中身は破棄されたのでnull扱いしておく
			dialog_ = null;

			// Clearing requests_ after unloading stops a second call, such as OnDestroy after
			// cmdRelease, from unloading again.
			if(requests_ != null)
			{
				foreach(SysResourceRequest req in requests_)
				{
					req.UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
