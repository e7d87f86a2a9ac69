/*
 * Loads the requirement-select dialog prefab asynchronously, instantiates it into this view's
 * panel and runs its open and close animations. Each cmd method is a phase machine: phase 0 starts
 * the work, and later calls poll until loading or the animation has finished before calling Done.
 * release_ destroys the dialog and unloads the requests, and it runs from both cmdRelease and
 * OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestRequirementSelectDialogView : SimPanelView
	{
		private enum ResourceType : int
		{
			SimQuestConditionsSelect, // 条件指定ダイアログ
			Num,
		}
		private SysResourceRequest[] requests_;

		private SimUIQuestRequirementSelectDialog			dialog_;	//!< ダイアログ
		public SimUIQuestRequirementSelectDialog dialog { get { return dialog_; } }

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					// The prefab path is built from the enum member name, so each ResourceType
					// entry must match a prefab file name in the Quest folder.
					requests_[i] = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Quest/"+((ResourceType)i).ToString()+".prefab", SysResourceLoadType.Async);
				}
				phase++;

				break;
			case 1:
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					if( !requests_[i].isDone )
					{
						return;
					}
				}
				
				dialog_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.SimQuestConditionsSelect].prefab ).GetComponent<SimUIQuestRequirementSelectDialog>();
				dialog_.Setup();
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
				// Depth 100 draws this panel above NGUI panels of lower depth before the dialog is
				// activated.
				panel.depth = 100;
				panel.transform.SetLocalPositionZ( -1200 );
				
				// ダイアログを表示
				dialog_.gameObject.SetActive( true );

				// アニメーション再生
				dialog_.anime.PlayForward( "common_window_01" );
				phase++;
				break;
			case 1:
				if( dialog_.anime.IsAnimating( "common_window_01" ) )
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
				dialog_.anime.PlayReverse( "common_window_01" );
				phase++;
				break;
			case 1:
				if( dialog_.anime.IsAnimating( "common_window_01" ) )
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

		protected void release_()
		{
			// ダイアログ破棄
			if( dialog_ != null )
			{
				Object.Destroy( dialog_.gameObject );
				dialog_ = null;
			}

			// The null checks, together with nulling each field, let release_ run twice, from
			// cmdRelease and then from OnDestroy, without touching a destroyed object or unloading
			// twice.
			if(requests_ != null)
			{
				for(int i = 0;i < (int)ResourceType.Num;++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
