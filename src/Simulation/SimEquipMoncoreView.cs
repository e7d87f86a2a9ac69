/*
 * Panel view that loads three prefabs asynchronously and builds the moncore profile panel and the
 * hunters panel, exposing their components through equipMoncore and equipModel. cmdCreate starts
 * all loads in phase 0, then polls in phase 1 until every load is done before instantiating.
 * Cleanup runs from both cmdRelease and OnDestroy, and each field is nulled, so the second run
 * does nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// モンコア装着対象選択ウィンドウパネルビュー
	/// </summary>
	public class SimEquipMoncoreView : SimPanelView
	{
		#region Node

		private enum ResourceType
		{
			SimDetailGearProfile,
			SimDetailHunterModel,
			SimEquipDetailHunters,
			Num,
		}

		private SysResourceRequest[]	requests_;

		private GameObject				goSimDetailGearProfile_	= null;
		private GameObject				goHunterModel_			= null;
		private GameObject				goSimEquipModel_		= null;

		private SimUIEquipMoncore		equipMoncore_;
		private SimUIEquipDetailHunters	equipModel_;
		
		/// <summary>
		/// Paths are indexed by ResourceType, so their order must match the enum, and Num gives the
		/// array size.
		/// </summary>
		private string[]				ResourceNames			= 
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailMoncoreProfile.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimDetailHunterModel.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimEquipDetailHunters.prefab",
		};

		#endregion

		#region Accessor
		public SimUIEquipMoncore equipMoncore
		{
			get {
				return equipMoncore_;
			}
		}
		public SimUIEquipDetailHunters equipModel
		{
			get {
				return equipModel_;
			}
		}
		#endregion

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup()
		{
		}

		#region Command

		/// <summary>
		/// コマンド：生成
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
				case 0:
					requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
					
					for( int i = 0 ; i < (int)ResourceType.Num ; ++i )
					{
						// All loads are started together here and awaited together in phase 1.
						requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async, false );
					}
					++phase;
					break;
				
				case 1:
					for( int i = 0 ; i < (int)ResourceType.Num ; ++i )
					{
						// Returning early leaves the phase at 1, so the check repeats on the next
						// call until every request is done.
						if( !requests_[ i ].isDone )
						{
							return;
						}
					}

					goSimDetailGearProfile_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimDetailGearProfile].prefab );
					equipMoncore_			= goSimDetailGearProfile_.GetComponent<SimUIEquipMoncore>();
					equipMoncore_.Setup( true );	// モンコア

					goSimEquipModel_		= SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimEquipDetailHunters].prefab );
					equipModel_				= goSimEquipModel_.GetComponent<SimUIEquipDetailHunters>();
					// The hunter model prefab is not instantiated here; it is handed to
					// equipModel_.Setup.
					equipModel_.Setup( requests_[(int)ResourceType.SimDetailHunterModel].prefab );

					Done();
					break;
			}
		}

		/// <summary>
		/// コマンド：演出開始
		/// </summary>
		public override void cmdShow()
		{
			SelfCommand( base.cmdShow, args );
			Done();
		}

		/// <summary>
		/// コマンド：解放
		/// (createで作成した物はここで破棄する)
		/// </summary>
		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			if( goSimDetailGearProfile_ != null )
			{
				Destroy( goSimDetailGearProfile_ );
				goSimDetailGearProfile_ = null;
			}
			if( goHunterModel_ != null )
			{
				Destroy( goHunterModel_ );
				goHunterModel_ = null;
			}
			if( goSimEquipModel_ != null )
			{
				Destroy( goSimEquipModel_ );
				goSimEquipModel_ = null;
			}
			// The component references are cleared because their objects were destroyed above.
			equipMoncore_	= null;
			equipModel_	= null;
		}
		#endregion
	}
}
