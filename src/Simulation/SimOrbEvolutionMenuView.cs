/*
 * Builds a text menu by loading a scroll view prefab and a text cell prefab asynchronously, then
 * creating one cell per SimOrbEvoCellType value and adding each to the scroll view. The cmdCreate
 * phases must run in order: cells need the loaded prefabs, and the anchor is set before the
 * position reset. release_ undoes creation, and both cmdRelease and OnDestroy call it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
public class SimOrbEvolutionMenuView : SimPanelView
{
	/// <summary>
	/// Indexes requests_ and ResourceNames, so the paths in ResourceNames must stay in the same
	/// order as these values. Num gives the array size.
	/// </summary>
	private enum ResourceType
	{
		ScrollView = 0,		// スクロールビュー
		Cell,				// セルテキスト
		Num,
	}
	// リソースファイル名
	private string[] ResourceNames = 
	{
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
	};
	
	private DRAROTEC.SysResourceRequest[] requests_;		// リソースリクエスト
	/// <summary>
	/// Makes a second cmdCreate do nothing until release_ clears the flag.
	/// </summary>
	private bool isCreated_;						// 生成済み
	private List<SimUICellText> cells_ = new List<SimUICellText>();
	private GameObject goScrollView_;
	private SimUIScrollView scrollView_;
	
	public List<SimUICellText> cells
	{
		get
		{
			return cells_;
		}
	}
	
		public SimUIScrollView scrollView
		{
			get
			{
				return scrollView_;
			}
		}

	// 生成
	public override void cmdCreate()
	{
		switch(phase)
		{
		case 0:
			// 生成済み？
			if(isCreated_)
			{
				// 何もしない
				Done();
				break;
			}
			// 生成済みフラグ
			isCreated_ = true;
			// リソースロード
			requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
			for(int i = 0; i < (int)ResourceType.Num; i ++)
			{
				requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
			}
			++phase;
			break;
		case 1:
			for(int i = 0; i < (int)ResourceType.Num; i ++)
			{
				// Stays in phase 1 until every load request reports done.
				if(requests_[i].isDone == false)
				{
					return;
				}
			}
			goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
			scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
			for(int i = 0; i < (int)SimOrbEvoCellType.Num; i ++)
			{
				SimUICellText cell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
				// The label text key is "equip_" plus the lowercased enum name. buttonNo is set to
				// the enum index so click handlers can tell the cells apart.
				cell.labelText.text = DRAROTEC.SysTextData.GetText("equip_" + ((SimOrbEvoCellType)i).ToString().ToLower());
				cell.labelNonActiveText.text = DRAROTEC.SysTextData.GetText("equip_" + ((SimOrbEvoCellType)i).ToString().ToLower());;
				cell.isIconType = false;
				cell.orbEvolutionIconType = (SimOrbEvolutionCellTextIconType)i;
				cell.button.buttonNo = i;
				scrollView_.AddCell(cell);
				cells_.Add(cell);
			}
			++phase;
			break;
		case 2:
			// アンカーセット
			scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
			++phase;
			break;
		case 3:
			// 位置を調整して再描画
			scrollView_.ResetPosition(true);
			Done();
			break;
		}
	}
	
	// 開く
	public override void cmdShow()
	{
		SelfCommand(base.cmdShow, args);
		Done();
	}
	
	// 閉じる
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
	
	// 破棄
	protected void release_()
	{
		if(goScrollView_ != null)
		{
			UnityEngine.GameObject.Destroy(goScrollView_);
			goScrollView_ = null;
		}
		
		// メモリ削除
		if(requests_ != null)
		{
			for(int i = 0; i < (int)ResourceType.Num; i ++)
			{
				// Each loaded asset is unloaded before the array is dropped. isCreated_ is then
				// cleared so cmdCreate can load again.
				requests_[i].UnloadAsset();
			}
			requests_ = null;
		}
		isCreated_ = false;
	}
	
}
}
