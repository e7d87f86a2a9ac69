/*
 * Loads both delivery-window prefabs asynchronously, then places one of them, centred, on the
 * dialog panel and sets it up for gear delivery. cmdCreate is called repeatedly and moves forward
 * by phase until it calls Done. The window type given to the constructor decides which prefab is
 * used. cmdRelease and OnDestroy both go through release_, which destroys the window once and
 * clears the field.
 */
using UnityEngine;

namespace Simulation
{
	public class SimDeliveryDialogView : SimPanelView
	{
		/// <summary>
		/// ウィンドウスタイル一覧
		/// </summary>
		public enum WindowType
		{
			Normal,
			Rare,
			Package,
			Num,
		}
		private enum ResourceType
		{
			DeliveryWindow,
			DeliveryWindowRare,
			Num,
		}
		/// <summary>
		/// Indexed by ResourceType, so the order of these paths must match the enum; Num sizes the
		/// array.
		/// </summary>
		private string[] ResourceNames = new string[(int)ResourceType.Num]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimGearDeliveryWindow.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimGearDeliveryWindowRare.prefab",
		};

		private DRAROTEC.SysResourceRequest[] requests_ = null;
		private SimUIDeliveryWindow deliveryWindow_ = null;
		private WindowType windowType_ = WindowType.Normal;

		public SimUIDeliveryWindow deliveryWindow { get { return deliveryWindow_; } }

		public SimDeliveryDialogView(WindowType type = WindowType.Normal)
		{
			windowType_ = type;
		}

		override public void cmdCreate()
		{
			switch(phase)
			{
				// Starts an async load for every prefab, the normal one and the rare one, whatever
				// the window type.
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
						// Returns while any load is unfinished, leaving phase at 1, so the next
						// call checks every request again.
						if(!requests_[i].isDone)
						{
							return;
						}
					}
					// Only Normal uses the plain prefab. Rare and Package both fall to the rare
					// prefab, and both branches set the window up for gear.
					if (windowType_ == WindowType.Normal)
					{
						deliveryWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.DeliveryWindow].prefab).GetComponent<SimUIDeliveryWindow>();
						deliveryWindow_.Setup(DeliveryWindowType.Gear);
					}
					else
					{
						deliveryWindow_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.DeliveryWindowRare].prefab).GetComponent<SimUIDeliveryWindow>();
						deliveryWindow_.Setup(DeliveryWindowType.Gear);
					}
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

		/// <summary>
		/// The null check and the clearing of the field let cmdRelease and OnDestroy both call this
		/// without destroying the window twice.
		/// </summary>
		protected void release_()
		{
			if(deliveryWindow_ != null)
			{
				Destroy(deliveryWindow_.gameObject);
				deliveryWindow_ = null;
			}
		}
	}
}
