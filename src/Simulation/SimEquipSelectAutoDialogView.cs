/*
 * Loads two dialog prefabs asynchronously, the auto-selection dialog and its detail dialog, and
 * instantiates both centered on the dialog UI layer once every load has finished. cmdCreate must
 * be called repeatedly until it reports Done, and the properties return null before then.
 * cmdRelease and OnDestroy share release_, which destroys whatever dialogs exist.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// 自動取得画面のつけすぎ注意パネル
	/// </summary>
	public class SimEquipSelectAutoDialogView : SimPanelView
	{
		#region クラス
		/// <summary>
		/// リソースタイプ
		/// </summary>
		private enum ResourceType
		{
			/// <summary>
			/// Each value indexes both requests_ and ResourceNames, so the entries must stay in the
			/// same order as the paths; Num gives the array size.
			/// </summary>
			SimEquipSelectAutoWindow,
			SimEquipSelectAutoDetailWindow,
			Num
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// ダイアログプロパティ
		/// </summary>
		public SimUIEquipSelectAutoDialog			dialog					{ get { return dialog_; } }
		/// <summary>
		/// 詳細ダイアログプロパティ
		/// </summary>
		public SimUIEquipSelectAutoDetailDialog		detailDialog			{ get { return detailDialog_; } }
		#endregion

		#region メンバ
		/// <summary>
		///  リソースリクエスト
		/// </summary>
		SysResourceRequest[] requests_	= null;
		/// <summary>
		///  ダイアログ
		/// </summary>
		SimUIEquipSelectAutoDialog dialog_		= null;
		/// <summary>
		///  詳細ダイアログ
		/// </summary>
		SimUIEquipSelectAutoDetailDialog detailDialog_ = null;
		/// <summary>
		///  リソース
		/// </summary>
		string[] ResourceNames	=
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimEquipSelectAutoWindow.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimEquipSelectAutoDetailWindow.prefab",
		};
		#endregion

		#region API
		/// <summary>
		/// 生成コマンド
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				// リソースロード開始
				requests_	= new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0;i < (int)ResourceType.Num;++i )
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				++phase;
				break;
			case 1:
				// リソースロード中
				for(int i = 0;i < (int)ResourceType.Num;++i )
				{
					// Returns on the first unfinished request, so instantiation waits until all
					// loads are done.
					if( requests_[i].isDone == false ) return ;
				}
				{
					// ダイアログ
					dialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimEquipSelectAutoWindow].prefab).GetComponent<SimUIEquipSelectAutoDialog>();
					dialog_.Setup();
				}
				{
					//	詳細画面
					detailDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimEquipSelectAutoDetailWindow].prefab).GetComponent<SimUIEquipSelectAutoDetailDialog>();
					detailDialog_.Setup();
				}
				Done(null);
				break;
			}
		}
		public override void cmdRelease()
		{
			release_();
			Done(null);
		}
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}
		#endregion

		#region 内部
		protected void release_()
		{
			if( dialog_ != null )
			{
				// Nulling each field after destroying it makes a second call, from OnDestroy after
				// cmdRelease, do nothing.
				GameObject.Destroy( dialog_.gameObject );
				dialog_	= null;
			}
			if( detailDialog_ != null )
			{
				GameObject.Destroy( detailDialog_.gameObject );
				detailDialog_	= null;
			}
		}
		#endregion
	}
}
