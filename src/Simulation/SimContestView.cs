/*
 * Shows one image prefab on the contest top panel: cmdCreate loads it asynchronously, waits for
 * the load and instantiates it centred. The isCreated_ flag makes a repeat cmdCreate finish at
 * once. release_ destroys the image, unloads the request and clears the flag, so the view can be
 * built again.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コンテストTOP
	/// </summary>
	public class SimContestView : SimPanelView
	{
		enum ResourceType
		{
			DummyContestImage,
			Num,
		}

		private SysResourceRequest[] requests_ = null;
		private GameObject  goImage_ = null;

		private bool isCreated_ = false;


		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					if (isCreated_)
					{
						Done();
						return;
					}
					isCreated_ = true;

					requests_ = new SysResourceRequest[(int)ResourceType.Num];					
					// The path is built from each enum member's name, so every member before Num
					// must match a prefab file name.
					for (int i = 0; i < (int)ResourceType.Num; ++i)
						requests_[i] = SysResourceLoader.Load("Assets/Test Assets/Interfaces/Prefabs/" + ((ResourceType)i).ToString() + ".prefab", SysResourceLoadType.Async, false);

					phase++;
					break;
				case 1:
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if (!requests_[i].isDone)
							return;
					}

					goImage_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.DummyContestImage].prefab);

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

		protected void release_()
		{
			if (goImage_ != null)
			{
				GameObject.Destroy(goImage_);
				goImage_ = null;
			}
			
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; ++i)
					requests_[i].UnloadAsset();
				
				requests_ = null;
			}
			
			// Clearing the flag lets a later cmdCreate load and build the image again.
			isCreated_ = false;
		}
	}
}
