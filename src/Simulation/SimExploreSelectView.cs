/*
 * Builds the exploration list panel. `cmdCreate` loads the scroll view, cell, breed button and
 * result dialog prefabs asynchronously, then instantiates them, keeping the result dialog hidden.
 * `cmdSetupTab` rebuilds one cell per list entry. `cmdSetupResult` shows one result entry.
 * `release_` destroys the objects and unloads the prefabs.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimExploreSelectView : SimPanelView
	{
		
		enum ResourceType
		{
			ScrollView,
			SimExploreCell,//探索セル
			SimExploreBreedButton,//配合ボタン
			SimExploreResult,//探索API完了後に結果ダイアログ

			Num,
		}
		/// <summary>
		/// These paths are indexed by `ResourceType`, so their order must match the enum, and `Num`
		/// must equal their count.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreBreedButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreResult.prefab",
	};

		SimJsonExploreList jsonData_;

		GameObject goScrollView_;
		SimUIScrollView scrollView_;
		//SimExploreCell
		List<SimUIExploreCell> cells_ = new List<SimUIExploreCell>();
		SimUIButton buttonBreed_;
		//探索API完了後に結果ダイアログ
		SimUIExploreResult exploreResult_;
		SysResourceRequest[] requests_;
		SimJsonExploreListData[] exploreListDatas_;

		public List<SimUIExploreCell> cells{ get { return cells_; } }
		public SimUIButton buttonBreed{ get { return buttonBreed_; } }
		public SimUIExploreResult exploreResult{ get { return exploreResult_; } }

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				jsonData_ = (SimJsonExploreList)args[0];

				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
				
			// Each call returns until every load is done, so all prefabs are usable below.
			case 1:
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					if(!requests_[i].isDone)
					{
						return;
					}
				}
				
				goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
				
				buttonBreed_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimExploreBreedButton].prefab).GetComponent<SimUIButton>();	
				exploreResult_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimExploreResult].prefab).GetComponent<SimUIExploreResult>();
				exploreResult_.gameObject.SetActive(false);
				
				// `cmdSetupTab` is queued here without arguments, so its `args.Length` check keeps
				// the list stored in phase 0.
				SelfCommand(cmdSetupTab);
				
				Done();
				break;
			}
		}
		
		public void cmdSetupTab()
		{
			// When called without arguments, the previously stored list is rebuilt.
			if(args.Length >= 1)
			{
				jsonData_ = (SimJsonExploreList)args[0];
			}
			scrollView_.ClearCells();
			cells_.Clear();
			
			exploreListDatas_ = jsonData_.list.ToArray();
			
			int cellNum = exploreListDatas_.Length;
			scrollView_.WrapCell(true, exploreListDatas_.Length);
			
			
			for(int i = 0; i < cellNum; ++i)
			{
				GameObject resource = requests_[(int)ResourceType.SimExploreCell].prefab;
				// Cells are created in list order, so cell i shows entry i, and a button numbered
				// i maps back to `list[i]`.
				SimUICell cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, resource).GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				SimUIExploreCell exploreCell = cell.GetComponent<SimUIExploreCell>();
				exploreCell.Setup(exploreListDatas_, i, i);
				cells_.Add(exploreCell);
			}
			scrollView_.ResetPosition(true);
			
			Done();
		}

		public void cmdSetupResult()
		{
			int resultNum = (int)args[0];
			exploreResult_.gameObject.SetActive(true);
			exploreResult_.Setup(jsonData_.result[resultNum]);
			exploreResult_.anime.PlayForward();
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

		/// <summary>
		/// Every step is null-guarded and nulls its field. This lets both `cmdRelease` and
		/// `OnDestroy` call it, with the second call doing nothing.
		/// </summary>
		protected void release_()
		{
			if(goScrollView_ != null)
			{
				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			cells_.Clear();
			
			if(buttonBreed_ != null)
			{
				GameObject.Destroy(buttonBreed_.gameObject);
				buttonBreed_ = null;
			}
			
			if(exploreResult_ != null)
			{
				GameObject.Destroy(exploreResult_.gameObject);
				exploreResult_ = null;
			}
			
			if(requests_ != null)
			{
				for(int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
