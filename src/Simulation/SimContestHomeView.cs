/*
 * Loads two UI prefabs asynchronously and places them in this view's panel: the contest home
 * screen, anchored center-scale, and a separate button, anchored top-right. Both are exposed
 * through getter-only properties. cmdCreate advances a phase counter over repeated calls: phase 0
 * starts the loads, phase 1 polls until every request is done and then instantiates, and phase 2
 * finishes. release_ destroys the instances, unloads the requests and clears the created flag, and
 * both cmdRelease and OnDestroy call it.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimContestHomeView : SimPanelView {
		/// <summary>
		/// Each entry indexes both ResourceNames and requests_, and Num is the count that sizes the
		/// array and bounds the loops, so a new entry needs a matching path at the same position.
		/// </summary>
		private enum ResourceType
		{
			Home,
			Button,
			Num
		}

		private string[] ResourceNames = {
            "Assets/Sim Assets/Interfaces/Prefabs/Contest/SimContestHome.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Contest/SimMenuSubContest02.prefab",
        };
		
		private DRAROTEC.SysResourceRequest[] requests_;
		/// <summary>
		/// Set once the loads are started so a second cmdCreate finishes at once instead of loading
		/// again; release_ resets it.
		/// </summary>
		private bool isCreated_;

		private SimUIContestHome contestHome_;
		private SimUIButton buttonPvp_;

		public SimUIContestHome contestHome { get { return contestHome_; } }
		public SimUIButton buttonPvp { get { return buttonPvp_; } }

		public override void cmdCreate()
		{
			switch(phase) {
				case 0:
					if (isCreated_) {
						Done();
						return;
					}
					
					isCreated_ = true;
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
					}
					
					phase++;
					break;
					
				case 1:
				{
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						// Returning without advancing phase makes the next cmdCreate call poll
						// again, so instantiation waits for the slowest of the loads.
						if (!requests_[i].isDone) {
							return;
						}
					}
					
					contestHome_ = DRAROTEC.SysUIPanelManager.Instantiate2d(base.panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Home].prefab).GetComponent<SimUIContestHome>();
					buttonPvp_ = DRAROTEC.SysUIPanelManager.Instantiate2d(base.panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIButton>();
				}
					phase++;
					break;
					
				case 2:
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
		
		/// <summary>
		/// Each part is checked for null and cleared after use, so calling this a second time, as
		/// when cmdRelease is followed by OnDestroy, neither destroys nor unloads anything twice.
		/// </summary>
		protected void release_()
		{
			if (contestHome_ != null) {
				UnityEngine.Object.Destroy(contestHome_.gameObject);
				contestHome_ = null;
			}

			if (buttonPvp_ != null) {
				UnityEngine.Object.Destroy(buttonPvp_.gameObject);
				buttonPvp_ = null;
			}

			if (requests_ != null) {
				for (int i = 0; i < (int)ResourceType.Num; i++) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			isCreated_ = false;
		}
	}
}
