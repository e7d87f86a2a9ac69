/*
 * Loads the degree confirmation prefab asynchronously and instantiates it centered in the shared
 * Dialog panel, exposing its SimOptionDegreeCaution component as changeDialog once cmdCreate
 * finishes. That component's game object is destroyed on cmdRelease or when this view is
 * destroyed.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionProfileDegreeDialogView : SimPanelView
	{
		private enum ResourceType
		{
			Confirmation,
			Num
		}

		private SysResourceRequest[] requests_;

		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionDegreeConfirmation.prefab"
		};

		private SimOptionDegreeCaution changeDialog_;

		public SimOptionProfileDegreeDialogView()
		{
		}

		public SimOptionDegreeCaution changeDialog
		{
			get { return changeDialog_; }
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 000:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 001:
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					// Returns early while the load is pending; Done is then called in the same
					// phase as instantiation.
					if (!requests_[i].isDone) return;
				}

				// The dialog goes into SysUIPanelId.Dialog, not this view's own panelId.
				changeDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Confirmation].prefab).GetComponent<SimOptionDegreeCaution>();

				Done();
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		//----------------------------------------------------------------
		// MonoBehaviour.

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			// Nulling the field after destroying lets cmdRelease and OnDestroy both call this
			// without a second destroy.
			if(changeDialog_ != null)
			{
				UnityEngine.Object.Destroy(changeDialog_.gameObject);
				changeDialog_ = null;
			}
		}
	}
} // namespace Simulation
