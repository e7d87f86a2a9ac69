/*
 * Loads the time-short dialog prefab asynchronously and builds the dialog UI from it. Phase 0 of
 * cmdCreate starts one request per ResourceType. Phase 1 polls them and, once all are done,
 * instantiates the prefab centered on the dialog panel and finishes. cmdRelease and OnDestroy both
 * destroy the dialog object.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 時短ダイアログビュー.
	/// </summary>
	public class SimTimeShortDialogView : SimPanelView
	{
		private SimUITimeShortDialog dialog_;

		/// <summary>
		/// リソースタイプ
		/// </summary>
		private enum ResourceType
		{
			SimTimeShortDialog = 0,		// 時短ダイアログ
			Num,						// リソース種類の数
		}
		
		/// <summary>
		/// リソースパス.
		/// </summary>
		string[] ResourceNames = new string[]
		{ 
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimTimeShortDialog.prefab",
		};
		
		/// <summary>
		/// リソースリクエスト.
		/// </summary>
		SysResourceRequest[] requests_;
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimTimeShortDialogView () : base()
		{

		}
		
		/// <summary>
		/// 時短ダイアログUI.
		/// </summary>
		public SimUITimeShortDialog dialog
		{ 
			get
			{
				return dialog_;
			}
		}
		
		/// <summary>
		/// 生成時コマンド.
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
				case 0:
				{ 
					// リソースロード開始.
					requests_ = new SysResourceRequest[( int )ResourceType.Num];
					// ResourceNames is indexed by ResourceType, so each entry before Num needs a
					// path.
					for( int i = 0;i < ( int )ResourceType.Num;i++ )
					{
						requests_[i] = SysResourceLoader.Load( ResourceNames[i] , SysResourceLoadType.Async , false );
					}

					++phase;
				}
				break;

				case 1:
				{
					// リソースロード待ち.
					for( int i = 0;i < ( int )ResourceType.Num;i++ )
					{
						// Returns and retries on the next call until every request is done.
						if( !requests_[i].isDone )return;
					}

					// UI生成.
					this.dialog_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog , SysUIAnchorType.Center , requests_[( int )ResourceType.SimTimeShortDialog].prefab ).GetComponent<SimUITimeShortDialog>();
					this.Done( null );
				}
				break;
			}
		}
		
		/// <summary>
		/// 解放時コマンド.
		/// </summary>
		public override void cmdRelease()
		{
			this.release_();

			this.Done( null );
		}

		/// <summary>
		/// 破棄時.
		/// </summary>
		protected override void OnDestroy()
		{
			this.release_();
			
			base.OnDestroy();
		}

		/// <summary>
		/// 破棄.
		/// </summary>
		protected void release_()
		{
			// 時短ダイアログUI破棄.
			if( this.dialog_ != null )
			{
				// Nulling the field after destroying means a second call from cmdRelease or
				// OnDestroy does nothing.
				GameObject.Destroy( this.dialog_.gameObject );
				this.dialog_ = null;
			}
		}
	}
}
