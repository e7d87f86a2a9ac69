/*
 * A panel view that loads four UI prefabs asynchronously, builds an orb icon gallery with an
 * optional tab bar, a sort button and an optional material selector, and refills the gallery on
 * each Sort call. cmdCreate phase 0 starts the loads and sets up the SimOrbUtil, and phase 1 waits
 * for all of them and instantiates the controls. Sort stores the orb array that the icon callbacks
 * index by position, and raises OnIconGalleryNumChange so a listening sort dialog sees the new
 * gallery count. The possession queries forward to the SimOrbUtil, so they need cmdCreate to have
 * run. release_ tears everything down and allows the view to be created again.
 */
using System;
using DRAROTEC;
namespace Simulation
{
	public class SimOrbSelectViewFast : SimPanelView
	{
		/// <summary>
		/// Names the slots of ResourceNames and requests_ in order; Num equals the four entries,
		/// matching the fixed loop bound 4 in cmdCreate and release_.
		/// </summary>
		private enum ResourceType
		{
			IconGallery,
			EquipTab,
			MenuSubSort,
			SelectMaterial,
			Num
		}
		/// <summary>
		/// Optional hook run after each icon is set up or reset; SimOrbSearchSelectWindow uses it
		/// to add possession counts.
		/// </summary>
		public System.Action<int, SimUICommonIcon> onSetupIcon;
		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryOrb.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipTab5.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipEvolutionMaterial.prefab"
		};
		private SysResourceRequest[] requests_;
		/// <summary>
		/// Starts empty so the icon callbacks have an array before the first Sort; every index num
		/// given by the gallery is read from this array.
		/// </summary>
		private SimJsonOrbData[] orbDatas_ = new SimJsonOrbData[0];
		private bool isCreated_;
		private SimUISortButton buttonSort_;
		private SimUIIconGalleryOrb iconGallery_;
		private SimUIEquipSimTab5 tabGear_;
		private SimUIEvolutionSelect selectMaterial_;
		private int viewType_;
		private SimUIEmptyMessage emptyMessage_;
		private SimOrbUtil orbUtil_;
		private SimUIIconGalleryNum iconGalleryNum_;
		/// <summary>
		/// Initialized with an empty handler so Sort can raise the event without a null check when
		/// no dialog listens.
		/// </summary>
		public event Action<SimUIIconGalleryNum> OnIconGalleryNumChange = delegate(SimUIIconGalleryNum p)
		{
		};
		/// <summary>
		/// type 6 selects the material-selection layout in cmdCreate; any other value gives the
		/// default layout.
		/// </summary>
		public SimOrbSelectViewFast(int type = 1)
		{
			this.viewType_ = type;
		}
		public SimUISortButton buttonSort
		{
			get
			{
				return this.buttonSort_;
			}
		}
		public SimUIIconGalleryOrb iconGallery
		{
			get
			{
				return this.iconGallery_;
			}
		}
		public SimUIEquipSimTab5 tabGear
		{
			get
			{
				return this.tabGear_;
			}
		}
		public SimUIEvolutionSelect selectMaterial
		{
			get
			{
				return this.selectMaterial_;
			}
		}
		public SimUIIconGalleryNum iconGalleryNum
		{
			get
			{
				return this.iconGalleryNum_;
			}
		}
		/// <summary>
		/// Saves the scroll view's local position and clip offset, re-sorts, then restores both so
		/// the list keeps its scroll position across the re-sort.
		/// </summary>
		public SimUIIconGalleryNum SortNoneMove(SimJsonOrbData[] orbList, SimSortInfo sortInfo, bool isActive = false, Func<SimJsonOrbData, bool> selector = null)
		{
			UnityEngine.Vector3 localPosition = this.iconGallery_.simScrollView.scrollView.transform.localPosition;
			UnityEngine.Vector2 clipOffset = this.iconGallery_.simScrollView.scrollView.panel.clipOffset;
			this.iconGalleryNum_ = this.Sort(orbList, sortInfo, isActive, selector);
			this.iconGallery_.simScrollView.scrollView.transform.localPosition = localPosition;
			this.iconGallery_.simScrollView.scrollView.panel.clipOffset = clipOffset;
			return this.iconGalleryNum_;
		}
		/// <summary>
		/// Refreshes orbUtil_ from the current SimParamManager.jsonEquipDatas before the gallery is
		/// rebuilt, so possession counts read during icon setup match the latest data. Tabs are
		/// updated only when the tab bar exists, which excludes the type 6 layout.
		/// </summary>
		public SimUIIconGalleryNum Sort(SimJsonOrbData[] orbDatas, SimSortInfo sortInfo, bool isActive = false, Func<SimJsonOrbData, bool> selector = null)
		{
			this.orbDatas_ = orbDatas;
			this.orbUtil_.Setup(SimParamManager.jsonEquipDatas);
			this.buttonSort.Setup(sortInfo, false);
			this.iconGalleryNum_ = this.iconGallery.Setup(this.orbDatas_, sortInfo, selector);
			if (this.tabGear_ != null)
			{
				this.tabGear_.SetupOrb(sortInfo.selectedTab, isActive);
			}
			this.OnIconGalleryNumChange(this.iconGalleryNum_);
			return this.iconGalleryNum_;
		}
		public void Refresh()
		{
			this.iconGallery.Refresh();
		}
		/// <summary>
		/// These overloads all forward to orbUtil_, which exists only after cmdCreate phase 0;
		/// calling them earlier reaches a null field.
		/// </summary>
		public int GetOrbPossession(SimJsonOrbData orbData)
		{
			return this.GetOrbPossession(orbData.id, orbData.level);
		}
		public int GetOrbPossession(int orbId, int orbLevel)
		{
			return this.orbUtil_.GetOrbPossession(orbId, orbLevel);
		}
		public int GetEquipPossession(SimJsonOrbData orbData)
		{
			return this.GetEquipPossession(orbData.id, orbData.level);
		}
		public int GetEquipPossession(int orbId, int orbLevel)
		{
			return this.orbUtil_.GetEquipPossession(orbId, orbLevel);
		}
		public int GetNoneEquipPossession(SimJsonOrbData orbData)
		{
			return this.GetNoneEquipPossession(orbData.id, orbData.level);
		}
		public int GetNoneEquipPossession(int orbId, int orbLevel)
		{
			return this.orbUtil_.GetNoneEquipPossession(orbId, orbLevel);
		}
		public int GetNoneEquipPossession(SimJsonOrbData orbData, SimJsonGearData gearData)
		{
			return this.GetNoneEquipPossession(orbData.id, orbData.level, gearData);
		}
		public int GetNoneEquipPossession(int orbId, int orbLevel, SimJsonGearData gearData)
		{
			return this.orbUtil_.GetNoneEquipPossession(orbId, orbLevel, gearData);
		}
		public bool IsEquipTryOrb(SimJsonGearData gearData, long orbUniqueId)
		{
			return this.orbUtil_.isEquipTryOrb(gearData, orbUniqueId);
		}
		public SimJsonGearData CheckEquipOrb(long orbUniqueId)
		{
			return this.orbUtil_.CheckEquipOrb(orbUniqueId);
		}
		public override void cmdCreate()
		{
			switch (this.phase)
			{
			case 0:
				// A second create after a successful one finishes at once; release_ clears
				// isCreated_ so the view can be built again.
				if (this.isCreated_)
				{
					this.Done(null);
					return;
				}
				this.isCreated_ = true;
				this.orbUtil_ = new SimOrbUtil();
				this.orbUtil_.Setup(SimParamManager.jsonEquipDatas);
				this.requests_ = new SysResourceRequest[4];
				for (int i = 0; i < 4; i++)
				{
					this.requests_[i] = SysResourceLoader.Load(this.ResourceNames[i], SysResourceLoadType.Async, false);
				}
				this.phase++;
				break;
			case 1:
			{
				// Waits until every one of the four loads is done; an early return leaves phase at
				// 1 for a later check.
				for (int i = 0; i < 4; i++)
				{
					if (!this.requests_[i].isDone)
					{
						return;
					}
				}
				SimUIScrollView.AnchorType anchorType = SimUIScrollView.AnchorType.Select;
				bool showTab = true;
				bool showSort = true;
				bool showSelectMaterial = false;
				// Layout type 6 uses the material anchor, hides the tab bar and sort button, and
				// adds the selection bar at the bottom; the sort button is still instantiated,
				// only hidden.
				if (this.viewType_ == 6)
				{
					anchorType = SimUIScrollView.AnchorType.SelectMaterial;
					showTab = false;
					showSort = false;
					showSelectMaterial = true;
				}
				this.iconGallery_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Center, this.requests_[0].prefab).GetComponent<SimUIIconGalleryOrb>();
				this.iconGallery_.Initialize(SysUIPanelManager.GetPanel(this.panelId), anchorType);
				this.iconGallery_.emptyType = SimEmptyMessageType.orb_list;
				this.iconGallery_.onSetupIcon = new System.Action<int, SimUICommonIcon>(this.onSetupIcon_);
				this.iconGallery_.onResetIcon = new System.Action<int, SimUICommonIcon>(this.onResetIcon_);
				if (showTab)
				{
					this.tabGear_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Top, this.requests_[1].prefab).GetComponent<SimUIEquipSimTab5>();
				}
				this.buttonSort_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.TopRight, this.requests_[2].prefab).GetComponent<SimUISortButton>();
				this.buttonSort_.button.isDisplay = showSort;
				if (showSelectMaterial)
				{
					this.selectMaterial_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Bottom, this.requests_[3].prefab).GetComponent<SimUIEvolutionSelect>();
				}
				this.Done(null);
				break;
			}
			}
		}
		public override void cmdRelease()
		{
			this.release_();
			this.Done(null);
		}
		protected override void OnDestroy()
		{
			this.release_();
			base.OnDestroy();
		}
		/// <summary>
		/// Can run twice, from cmdRelease and then OnDestroy, because each step checks for null
		/// first and clears its field afterwards.
		/// </summary>
		protected void release_()
		{
			if (this.iconGallery_ != null)
			{
				UnityEngine.Object.Destroy(this.iconGallery_.gameObject);
				this.iconGallery_ = null;
			}
			if (this.requests_ != null)
			{
				for (int i = 0; i < 4; i++)
				{
					this.requests_[i].UnloadAsset();
				}
				this.requests_ = null;
			}
			if (this.buttonSort_ != null)
			{
				UnityEngine.Object.Destroy(this.buttonSort_.gameObject);
				this.buttonSort_ = null;
			}
			if (this.tabGear_ != null)
			{
				UnityEngine.Object.Destroy(this.tabGear_.gameObject);
				this.tabGear_ = null;
			}
			if (this.selectMaterial_ != null)
			{
				UnityEngine.Object.Destroy(this.selectMaterial_.gameObject);
				this.selectMaterial_ = null;
			}
			this.isCreated_ = false;
		}
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			// A newly built icon gets a fresh orb icon set up from orbDatas_[num]; onResetIcon_
			// reuses the existing one instead.
			SimUIOrbIcon simUIOrbIcon = icon.CreateOrbIcon();
			simUIOrbIcon.Setup(this.orbDatas_[num]);
			this.onSetupIconCore_(num, icon, simUIOrbIcon);
		}
		private void onResetIcon_(int num, SimUICommonIcon icon)
		{
			this.onSetupIconCore_(num, icon, icon.orbIcon);
		}
		private void onSetupIconCore_(int num, SimUICommonIcon icon, SimUIOrbIcon orbIcon)
		{
			// buttonNo is set to the gallery index, which the owning window uses to index its orb
			// array on press.
			orbIcon.isNew = this.orbDatas_[num].isNew;
			icon.button.buttonNo = num;
			if (this.onSetupIcon != null)
			{
				this.onSetupIcon(num, icon);
			}
		}
	}
}
