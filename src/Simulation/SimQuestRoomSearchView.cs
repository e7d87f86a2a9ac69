/*
 * Shows quest room search results: cmdCreate loads four prefabs asynchronously, then builds a
 * reload button, an optional requirement toggle and a scroll view. cmdCreateCell rebuilds the list
 * from an optional room array in args, creating at most NUM_CELLS cell objects while handing the
 * full room count to the scroll view, and shows an empty message when there are no rooms.
 * release_, called from both cmdRelease and OnDestroy, destroys the instances and unloads the
 * requests. The gvg flag removes the requirement toggle, changes the scroll anchor and selects the
 * gvg empty message.
 */
using DRAROTEC;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimQuestRoomSearchView : SimPanelView
	{
		/// <summary>
		/// The order must match ResourceNames, since each value indexes both arrays; Num is the
		/// resource count.
		/// </summary>
		enum ResourceType
		{
			ScrollView,
			Cell,
			ButtonReload,
			Requirement,
			Num
		}

		/// <summary>
		/// At most five cell objects are created no matter how many rooms there are.
		/// </summary>
		const int NUM_CELLS = 5;

		bool disableRequirement_;
		SysResourceRequest [] requests_;
		GameObject goScrollView_;
		SimUIScrollView scrollView_;
		SimJsonQuestRoomData [] rooms_;
		SimUIQuestHelperRequirement requirement_;
		SimUIButton buttonReload_;
		SimUIEmptyMessage emptyMessage_;
		bool gvg_ = false;

		List<SimUICellFriend> cellFriends_ = new List<SimUICellFriend> ();

		string [] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubReload.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimFriendConditionsBtn.prefab",
		};

		public SimQuestRoomSearchView (bool gvg = false)
		{
			disableRequirement_ = gvg;
			gvg_ = gvg;
		}

		public List<SimUICellFriend> cellFriends {
			get {
				return cellFriends_;
			}
		}

		public SimUIButton buttonReload {
			get {
				return buttonReload_;
			}
		}

		public SimUIQuestHelperRequirement requirement {
			get {
				return requirement_;
			}
		}

		/// <summary>
		/// False when no requirement toggle was created, as in gvg mode.
		/// </summary>
		public bool useRequirement {
			get { return requirement_ != null ? requirement_.check : false; }
		}

		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_[i] = SysResourceLoader.Load (ResourceNames [i]);
				}
				++phase;
				break;

			case 1:
				// Returning without advancing phase makes phase 1 rerun until all four loads are
				// done.
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					if (!requests_[i].isDone) {
						return;
					}
				}

				buttonReload_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.ButtonReload].prefab).GetComponent<SimUIButton> ();

				if (!disableRequirement_) {
					requirement_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.Requirement].prefab).GetComponent<SimUIQuestHelperRequirement> ();
					// The toggle starts from the stored SimQuestRequirement.choice.
					requirement.check = SimQuestRequirement.choice;
				}


				goScrollView_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();
				// Without the requirement row, the scroll view anchors differently to fill the
				// freed space.
				scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform,
				                      disableRequirement_ ? SimUIScrollView.AnchorType.BottomCenter : SimUIScrollView.AnchorType.ConditionsBottomCenter);

				Done ();
				break;
			}
		}

		public void cmdCreateCell ()
		{
			switch (phase) {
			case 0:
				scrollView_.ClearCells (true);
				cellFriends_.Clear ();
				rooms_ = null;
				bool noList = false;
				// args[0] is optional; when it is missing or null, an empty array is used and
				// noList selects the no-location message.
				if (args.Length >= 1) {
					rooms_ = (SimJsonQuestRoomData[])args [0];
				}
				if (rooms_ == null) {
					rooms_ = new SimJsonQuestRoomData[0];
					noList = true;
				}
				scrollView_.WrapCell (true, rooms_.Length);

				// E.g. 12 rooms create 5 cells, while 3 rooms create 3.
				int end = Math.Min (NUM_CELLS, rooms_.Length);
				for (int i = 0; i < end; ++i) {
					var cellFriend = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.Cell].prefab).GetComponent<SimUICellFriend> ();
					scrollView_.AddCell (cellFriend);
					cellFriends_.Add (cellFriend);

					cellFriend.SetupRoom (rooms_, i, i);
				}

				// Any previous empty message is removed first, so a refresh that finds rooms
				// clears it.
				if (emptyMessage_ != null) {
					SimUIEmptyMessage.RemoveMessage (scrollView_, emptyMessage_);
					emptyMessage_ = null;
				}

				if (end == 0) {
					if (noList) {
						emptyMessage_ = SimUIEmptyMessage.AddMessage (scrollView_, SimEmptyMessageType.no_location);
					} else if (gvg_) {
						emptyMessage_ = SimUIEmptyMessage.AddMessage (scrollView_, SimEmptyMessageType.room_select_gvg);
					} else {
						emptyMessage_ = SimUIEmptyMessage.AddMessage (scrollView_, SimEmptyMessageType.room_select);
					}
				}

				++phase;
				break;

			case 1:
				// The scroll position is reset in a separate phase, after the cells have been
				// added.
				scrollView_.ResetPosition (true);
				Done ();
				break;
			}
		}

		public override void cmdRelease ()
		{
			release_ ();
			Done ();
		}

		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}

		/// <summary>
		/// May run twice, from cmdRelease and then OnDestroy; nulling each field makes the second
		/// pass skip everything except clearing the list.
		/// </summary>
		protected void release_ ()
		{
			cellFriends_.Clear ();
			// The empty message is removed before scrollView_ is nulled, because RemoveMessage
			// needs the scroll view.
			if (emptyMessage_ != null) {
				SimUIEmptyMessage.RemoveMessage (scrollView_, emptyMessage_);
				emptyMessage_ = null;
			}

			if (goScrollView_ != null) {
				GameObject.Destroy (goScrollView_);
				goScrollView_ = null;
				scrollView_ = null;
			}

			if (buttonReload_ != null) {
				GameObject.Destroy (buttonReload_.gameObject);
				buttonReload_ = null;
			}

			if (requirement_ != null) {
				GameObject.Destroy (requirement_.gameObject);
				requirement_ = null;
			}
			if (requests_ != null) {
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_[i].UnloadAsset ();
				}

				requests_ = null;
			}
		}
	}
}
