/*
 * Builds the scrolling list of recruiting guilds shown by SimGuildListWindow. cmdCreate loads the
 * scroll view and cell prefabs asynchronously and waits for both. It then sizes the scroll view
 * for every guild entry but creates at most NUM_CELLS cell objects, each set up from the shared
 * guildDatas_ array. cmdCreateCell rebuilds those cells on the existing scroll view, so it needs
 * the prefab requests from a finished cmdCreate. cmdRelease and OnDestroy share release_, and its
 * null checks make a second call do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	// 募集中の酒場リスト（一覧）ビュー
	//-------------------------------------------------------------------------
	public class SimGuildListView : SimPanelView
	{
		/// <summary>
		/// Num is the count of the entries above and sizes requests_, so the order here must match
		/// ResourceNames.
		/// </summary>
		enum ResourceType {
			ScrollView,
			Cell,
			Num
		}
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildCell.prefab",
		};

		/// <summary>
		/// Filled in phase 0 of cmdCreate and kept until release_, because cmdCreateCell
		/// instantiates new cells from the Cell prefab.
		/// </summary>
		private SysResourceRequest[] requests_;
		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;
		private SimJsonGuildData[] guildDatas_;
		/// <summary>
		/// The window hooks its Join and Detail buttons to these cells. A cell's position in this
		/// list becomes its buttonNo, and its listIndex picks the guild entry it shows.
		/// </summary>
		private List<SimUIGuildCell> cellGuilds_= new List<SimUIGuildCell>();
		public List<SimUIGuildCell> cellGuilds{
			get{return cellGuilds_;}
		}
		/// <summary>
		/// Upper limit on created cell objects; WrapCell is still given the full entry count.
		/// </summary>
		private int NUM_CELLS = 8;
		//---------------------------------------------------------------------
		public SimGuildListView(SimJsonGuildData[] guildDatas)
		{
			guildDatas_ = guildDatas;
		}
		//---------------------------------------------------------------------
		public override void cmdCreate() {
			// Each call runs only the current phase, and phase 1 returns early and is retried
			// until both loads finish.
			switch(phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;
				
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					if( !requests_[i].isDone )
					{
						return;
					}
				}
				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, 
				                                                requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.WrapCell(true, guildDatas_.Length);

				// Example: 20 guilds give 8 cells while WrapCell above was told 20; 3 guilds give
				// 3 cells, and an empty array gives none.
				int numCell = Math.Min(NUM_CELLS, guildDatas_.Length);
				for (int i = 0; i < numCell; i++) {	// 表示最大数作る
					var guildCell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, 
					                                                     requests_[(int)ResourceType.Cell].prefab);
					var guildCellGuilds = guildCell.GetComponent<SimUIGuildCell>();
					scrollView_.AddCell(guildCellGuilds);
					cellGuilds_.Add(guildCellGuilds);
					// Cell i starts on entry i, so both index arguments are equal on first setup.
					guildCellGuilds.Setup(guildDatas_, i, i, SimUIGuildCell.CellType.Join);
				}

				phase++;
				break;
			case 2:
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, 
				                      SimUIScrollView.AnchorType.Normal);
				phase++;
				break;
			case 3:
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}

		//---------------------------------------------------------------------
		public override void cmdRelease(){
			release_();
			Done();
		}
		//---------------------------------------------------------------------
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}
		//---------------------------------------------------------------------
		protected void release_()
		{
			// Clears only the list of references; the scroll view object is destroyed below.
			cellGuilds_.Clear();

			if( goScrollView_ != null )
			{
				UnityEngine.Object.Destroy(goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}
			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					// Unloads both prefabs, so cmdCreateCell has no Cell prefab to use after this.
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}

		//---------------------------------------------------------------------
		public void cmdCreateCell(){
			// Clears the old cells, wraps the scroll view again for the current entry count,
			// creates up to NUM_CELLS new cells and then resets the scroll position. It relies on
			// scrollView_ and requests_ from a finished cmdCreate.
			switch(phase)
			{
			case 0:
				scrollView_.ClearCells(true);
				// Cleared together with the scroll view so the window's button indices match the
				// new cells.
				cellGuilds_.Clear();
				scrollView_.WrapCell(true, guildDatas_.Length);
				int numCell = Math.Min(NUM_CELLS, guildDatas_.Length);
				for (int i = 0; i < numCell; i++) {	// 表示最大数作る
					var guildCell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, 
					                                                     requests_[(int)ResourceType.Cell].prefab);
					var guildCellGuilds = guildCell.GetComponent<SimUIGuildCell>();
					scrollView_.AddCell(guildCellGuilds);
					cellGuilds_.Add(guildCellGuilds);
					guildCellGuilds.Setup(guildDatas_, i, i, SimUIGuildCell.CellType.Join);
				}

				phase++;
				break;
			case 1:
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}
	}

}
