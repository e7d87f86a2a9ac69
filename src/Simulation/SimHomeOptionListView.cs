/*
 * Loads a scroll view prefab and a text cell prefab over several frames of cmdCreate. It then adds
 * one cell per SimHomeOptionCellType value to the scroll view. The window reads cells to hook
 * button presses and maps each button number back to its cell type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// オプション一覧ビュー（SimHomeOptionCellType の順に１行ずつ）
	/// </summary>
	public class SimHomeOptionListView : SimPanelView
	{
		/// <summary>
		/// Indexes both ResourceNames and requests_, so their order must match.
		/// </summary>
		private enum ResourceType : int
		{
			ScrollView,
			Cell,
			Num,
		};

		string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
		};

		private DRAROTEC.SysResourceRequest[] requests_;
		private GameObject goScrollView_;
		private SimUIScrollView scrollView_;
		private List<SimUICellText> cells_ = new List<SimUICellText>();

		public List<SimUICellText> cells { get { return cells_; } }
		public SimUIScrollView scrollView { get { return scrollView_; } }

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
				}
				++phase;
				break;
			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					if (!requests_[i].isDone)
					{
						return;
					}
				}
				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.autoCentering = true;
				// Rows follow the enum's integer order; Num is the count and gets no row.
				for (int cellType = 0; cellType < (int)SimHomeOptionCellType.Num; ++cellType)
				{
					var cell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
					// The text id is the prefix plus the lowercased enum name, so for example
					// Profile gives "option_list_profile".
					cell.labelText.text = DRAROTEC.SysTextData.GetText("option_list_" + ((SimHomeOptionCellType)cellType).ToString().ToLower());
					// The button number is the enum value, which OnClickCell casts back.
					cell.button.buttonNo = cellType;
					scrollView_.AddCell(cell);
					cells_.Add(cell);
				}
				++phase;
				break;
			case 2:
				// Anchoring and the position reset run in later phases, after all cells have been
				// added.
				scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
				++phase;
				break;
			case 3:
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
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
		/// Runs from both cmdRelease and OnDestroy; the null check makes a second run skip the
		/// destroy.
		/// </summary>
		void release_()
		{
			cells_.Clear();
			if (goScrollView_ != null)
			{
				Object.Destroy(goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}
		}
	}
}
