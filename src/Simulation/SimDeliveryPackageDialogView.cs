/*
 * Loads the package delivery prefab asynchronously and places it, centred, on the dialog panel
 * once the load finishes; cmdCreate is called repeatedly and moves forward by phase. cmdRelease
 * and OnDestroy both destroy the panel through release_, which clears the field so the second call
 * does nothing.
 */
using UnityEngine;

namespace Simulation
{
	public class SimDeliveryPackageDialogView : SimPanelView
	{

		private enum ResourceType
		{
			SimGearDeliveryWindowPackage,
			Num,
		}
		/// <summary>
		/// Indexed by ResourceType; with one entry, Num is 1.
		/// </summary>
		private string[] ResourceNames = new string[(int)ResourceType.Num]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimGearDeliveryWindowPackage.prefab",
		};

		private DRAROTEC.SysResourceRequest[] requests_ = null;
		private SimUIDeliveryPackage deliveryPackage_ = null;

		public SimUIDeliveryPackage deliveryPackage { get { return deliveryPackage_; } }

		public SimDeliveryPackageDialogView()
		{
		}

		override public void cmdCreate()
		{
			switch(phase)
			{
				case 0:
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; i++)
					{
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
					}
					phase++;
					break;
				case 1:
					for(int i = 0; i < (int)ResourceType.Num; i++)
					{
						// Returns while the load is unfinished, leaving phase at 1 so the next
						// call checks again.
						if(!requests_[i].isDone)
						{
							return;
						}
					}

					// The instance is not set up here; callers reach it through deliveryPackage
					// after Done.
					deliveryPackage_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.SimGearDeliveryWindowPackage].prefab).GetComponent<SimUIDeliveryPackage>();

					Done();
					break;
			}
		}

		override public void cmdRelease()
		{
			release_();
			Done();
		}
		override protected void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			if(deliveryPackage_ != null)
			{
				Destroy(deliveryPackage_.gameObject);
				deliveryPackage_ = null;
			}
		}
	}
}
