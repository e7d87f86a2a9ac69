/*
 * Loads a scroll view prefab and a text cell prefab asynchronously, then builds one labelled cell
 * per SimGuildHallMembarCellType value inside the scroll view. Cells are kept in enum order, so
 * GetCell can index them by type and the window can remove the ones a role may not use. release_
 * destroys the scroll view object and unloads both assets, and is called from cmdRelease and from
 * OnDestroy.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	//ギルド施設（団員のサブメニュー）： リーダー権限の委譲、戦術担当の指定、解雇、ギルドの解散が行える一覧のView
	public class SimGuildHallMembarView : SimPanelView
	{
		private enum ResourceType
		{
			ScrollView,
			Cell,
			Num,
		}
		
		private SysResourceRequest[] requests_;
		private GameObject goScrollView_;
		
		private SimUIScrollView scrollView_;
		/// <summary>
		/// Indexed by ResourceType, with length Num, so the paths must stay in the enum's order.
		/// </summary>
		private string[] ResourceNames = new string[(int)ResourceType.Num]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
		};
		
		private List<SimUICellText> cells_ = new List<SimUICellText>();

		public List<SimUICellText> cells { get { return cells_; } }

		/// <summary>
		/// This works because cells_ is filled in enum order in cmdCreate. RemoveCell on the scroll
		/// view leaves the cell in this list.
		/// </summary>
		public SimUICellText  GetCell(SimGuildHallMembarCellType type)  { return cells_[(int)type]; }
		
		
		public SimUIScrollView scrollView { get { return scrollView_; } }
		
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				++phase;
				break;
				
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					// Returning keeps phase 1, so every load is polled until each one is done.
					if (requests_[i].isDone == false) return;
				}
				
				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.autoCentering = true;
				
				for (var i = 0; i < (int)SimGuildHallMembarCellType.Num; ++i)
				{
					var cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
					// The label key comes from the lower-cased enum name; for example, Transfer
					// gives guild_hall_transfer.
					cell.labelText.text = SysTextData.GetText("guild_hall_" + ((SimGuildHallMembarCellType)i).ToString().ToLower());
					
					// buttonNo equals the enum value, which the window casts back to the cell type
					// on click.
					cell.button.buttonNo = i;
					
					scrollView_.AddCell(cell);
					cells_.Add(cell);
				}
				
				++phase;
				break;
				
			case 2:
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
				++phase;
				break;
				
			case 3:
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}
		
		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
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
			// The null checks let release_ run a second time, from OnDestroy after cmdRelease,
			// without destroying or unloading twice.
			if (goScrollView_ != null)
			{
				Object.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
