/*
 * Loads the alchemy count dialog prefab asynchronously, places it on the dialog panel at the
 * centre anchor and sets it up with the alchemy data and exchange count given to the constructor.
 * cmdCreate runs over several ticks: phase 0 starts every load, and phase 1 returns early until
 * all loads finish, then builds and sets up the window. The owning window sequence reaches the
 * window through dialogWindow, and both cmdRelease and OnDestroy destroy it.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation {

public class SimAlchemyCountDialogView : SimPanelView {
	private enum ResourceType {
		SimAlchemyWindow=0,			// 錬成個数選択ダイアログ.
		Num,
	}

	public enum WindowType {
		Normal=0,
		Rare,
		Package,
		Num,
	}

	//=========================================================
	// private
	//=========================================================
	private string[] ResourceNames = new string[] {
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimAlchemyWindow.prefab",
	};

	/// <summary>
	/// One request per ResourceNames entry, indexed by the ResourceType value, so the two lists
	/// must keep the same order.
	/// </summary>
	private SysResourceRequest[] requests_;

	private SimUIAlchemyDialogWindow dialogWindow_;

	//=========================================================
	// Property
	//=========================================================
	public SimUIAlchemyDialogWindow dialogWindow { get { return dialogWindow_; } }

	//---------------------------------------------------------------
	// Public functions
	//---------------------------------------------------------------
	private SimJsonAlchemyData alchemyData_;
	private int exchangeCount_;

	public SimAlchemyCountDialogView( SimJsonAlchemyData alchemyData, int exchangeCount ) {
		alchemyData_ = alchemyData;
		exchangeCount_ = exchangeCount;
	}

	public override void cmdCreate() {
		switch ( phase ) {
		case 0:
		{
			// 全リソースを通知.
			requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
			for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
				requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async );
			}
			++phase;
			break;
		}

		// ロード終了確認
		case 1:
		{
			for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
				if ( !requests_[ i ].isDone ) {
					return;
				}
			}

			// Instantiate2d yields the object from which the dialog component is fetched; Setup
			// must follow so the window shows the values captured at construction.
			dialogWindow_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SimAlchemyWindow].prefab ).GetComponent<SimUIAlchemyDialogWindow>();
			dialogWindow_.Setup( alchemyData_, exchangeCount_ );
		
			Done();
			break;
		}
		}
	}

	public override void cmdRelease() {
		release_();

		Done();
	}
		
	//=========================================================
	// Protected / Private functions
	//=========================================================
	protected override void OnDestroy() {
		release_();

		base.OnDestroy();
	}

	/// <summary>
	/// The field is cleared after destroying, so the calls from both cmdRelease and OnDestroy
	/// destroy the window at most once; dialogWindow returns null afterwards.
	/// </summary>
	protected void release_() {
		if ( dialogWindow_ != null ) {
			UnityEngine.Object.Destroy( dialogWindow_.gameObject );
			dialogWindow_ = null;
		}
	}
}
}
