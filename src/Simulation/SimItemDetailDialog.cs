/*
 * Loads the item detail dialog prefab asynchronously, places it on a UI panel and fills it either
 * from an item id and level or from a supplied item record. cmdEntry is a phase machine: phase 0
 * starts the loads, phase 1 polls until every request is done and then instantiates and sets up
 * the dialog, and phase 2 waits for the dialog to report isDone before calling Done. On destroy,
 * release_ destroys the dialog object and unloads each request.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimItemDetailDialog : SysSequenceBase
	{
		/// <summary>
		/// ResourceType.
		/// </summary>
		enum ResourceType
		{
			/// <summary>
			/// Each entry indexes ResourceNames, so the order of the two must stay in step.
			/// </summary>
			Dialog = 0,
		    
		    /// <summary>
		    /// Num is the count of entries above and sizes both the request array and the loops.
		    /// </summary>
		    Num
		};
		
		/// <summary>
		/// The resource names.
		/// </summary>
		string [] ResourceNames = new string [] {
		    "Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetailDialog.prefab"
		};

		// private variables.
		private SysResourceRequest				[]requests_;
		private SimUIItemDetailDialog			detail_;
		private int itemId_;
		private int level_;
		private SimJsonItemData itemData_;
		private SysUIPanelId panelId_;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SimItemDetailDialog(int itemId, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(1)] int level, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(SysUIPanelId.Dialog)] SysUIPanelId panelId)
			: base()
		{
			itemId_ = itemId;
			level_ = level;
			panelId_ = panelId;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public SimItemDetailDialog(SimJsonItemData itemData, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(SysUIPanelId.Dialog)] SysUIPanelId panelId)
			: base()
		{
			itemData_ = itemData;
			panelId_ = panelId;
		}

		/// <summary>
		/// cmdEntry.
		/// </summary>
		protected override void cmdEntry()
		{
			switch(phase)
			{
			// loading string asset.
			case 0:
				// loading prefabs.
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for(int i=0; i<(int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}

				phase++;
				break;

			// waiting for completing async loading.
			case 1:
				for(int i=0; i<(int)ResourceType.Num; i++)
				{
					// Returning early keeps phase at 1, so this check runs again on the next call
					// until every load has finished.
					if(requests_[i].isDone == false)
					{ return; }
				}

				detail_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab).
					GetComponent<SimUIItemDetailDialog>();
				// The id constructor leaves itemData_ null, so this picks the id-and-level setup;
				// the record constructor leaves itemId_ and level_ at 0 but never uses them.
				if(itemData_ == null)
				{
					detail_.Setup(itemId_, 0, level_);
				}
				else
				{
					detail_.Setup(itemData_);
				}

				phase++;
				break;

			case 2:
				// The empty branch keeps the sequence in phase 2, polling the dialog on each call
				// until it finishes.
				if(detail_.isDone != true)
				{

				}
				else
				{
					Done();
				}
				break;
			}
		}

		/// <summary>
		/// OnDestroy.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		/// <summary>
		/// Release this instance.
		/// </summary>
		protected void release_()
		{
			if(detail_ != null)
			{
				GameObject.Destroy(detail_.gameObject);
				detail_ = null;
			}

			// requests_ is still null if destruction happens before phase 0 runs, in which case
			// nothing is unloaded.
			if(requests_ != null)
			{
				for(int i=0; i<(int)ResourceType.Num; i++)
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
