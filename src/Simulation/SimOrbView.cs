/*
 * Builds the orb menu list. It loads a scroll-view prefab and a text-cell prefab asynchronously,
 * then creates seven labelled cells inside the scroll view. cmdCreate builds this only once until
 * release_ resets it. release_ destroys the scroll view and unloads both assets, and runs from
 * both cmdRelease and OnDestroy.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
public class SimOrbView : SimPanelView
{
	/// <summary>
	/// Indexes both ResourceNames and requests_; Num is the array size, so a new resource needs an
	/// entry before Num and a matching path.
	/// </summary>
	enum ResourceType
	{
		ScrollView = 0,
		Cell,
		Num,
	}

	private DRAROTEC.SysResourceRequest[]	requests_;

	private bool isCreated_ = false;

	private UnityEngine.GameObject		goScrollView_;
	private SimUIScrollView				scrollView_ = null;

	private List< SimUICellText >	cells_ = new List< SimUICellText >();

	private string[] ResourceNames =
	new string[ (int)ResourceType.Num ]
	{
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
	};

	public SimOrbView()
	{
	}

	public List< SimUICellText > cells
	{
		get { return cells_; }
	}
	
	public SimUIScrollView scrollView
	{
		get { return scrollView_; }
	}
	
	public override void cmdCreate()
	{
		switch ( phase )
		{
		case 0:
			// isCreated_ makes later cmdCreate calls finish at once until release_ clears it.
			if ( isCreated_ )
			{
				Done();
				return;
			}
			isCreated_ = true;

			requests_ = new DRAROTEC.SysResourceRequest[ (int)ResourceType.Num ];
			for ( int i = 0; i < (int)ResourceType.Num; ++i )
			{
				requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
			}
			phase++;
			break;

		case 1:
			// リソースの読み込みが終わっているかチェックする
			for ( int i = 0; i < (int)ResourceType.Num; ++i )
			{
				// Returns without advancing while any load is pending, so phase 1 is retried until
				// every request is done.
				if ( ! requests_[i].isDone )
				{
					return;
				}
			}

			// スクロールビュー作成 (GameObject化)
			goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ (int)ResourceType.ScrollView ].prefab );
			scrollView_ = goScrollView_.GetComponent< SimUIScrollView >();

			// 各セルを作成し、スクロールビューに登録する
			for ( int i = 0; i < 7; ++i )
			{
				// 普通に作成する
				SimUICellText cell = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ (int)ResourceType.Cell ].prefab ).GetComponent< SimUICellText >();
				// The label key is "equip_" plus the lower-cased SimOrbCelltype name of the index.
				// The same index sets the icon type and button number, and SimOrbWindow reads it
				// back through OnClickCell and its seven-entry menuId array.
				cell.labelText.text = DRAROTEC.SysTextData.GetText( "equip_" + ( (SimOrbCelltype)i ).ToString().ToLower() );
				cell.labelNonActiveText.text = DRAROTEC.SysTextData.GetText( "equip_" + ( (SimOrbCelltype)i ).ToString().ToLower() );
				cell.isIconType = false;
				cell.orbIconType = (SimOrbCellTextIconType)i;
				cell.button.buttonNo = i;
				scrollView_.AddCell( cell );
				cells_.Add( cell );
			}
			phase++;
			break;

		case 2:
			scrollView_.SetAnchor( DRAROTEC.SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );	// オブジェクトに対する親
			phase++;
			break;

		case 3:
			// Runs one phase after the anchor is set, with the cells already added.
			scrollView_.ResetPosition(true);

			Done();
			break;
		}
	}

	public override void cmdShow()
	{
		SelfCommand( base.cmdShow, args );
		Done();
	}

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
		// Each part is nulled once released, so the second call (cmdRelease, then OnDestroy) skips
		// it.
		if ( goScrollView_ != null )
		{
			UnityEngine.Object.Destroy( goScrollView_ );
			goScrollView_ = null;
		}
		
		if ( requests_ != null )
		{
			for ( int i = 0; i < (int)ResourceType.Num; ++i )
			{
				requests_[i].UnloadAsset();
			}
			requests_ = null;
		}

		isCreated_ = false;
	}
}
}
