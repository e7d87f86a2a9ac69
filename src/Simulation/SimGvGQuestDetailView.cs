/*
 * Shows the detail panel for one GvG quest. The constructor keeps the quest list data, quest type
 * and monster limit. cmdCreate loads the detail and record-button prefabs asynchronously, then
 * instantiates them and sets them up. cmdShow and cmdHide play the detail window animation forward
 * or in reverse and finish only once it stops, handing any other panel command to the base class.
 * release_ is shared by cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGvGQuestDetailView : SimPanelView {

		enum ResourceType {
			SimGvGQuestDetail = 0,
			SimLobiRecButton,
			Num,
		}

		private SimJsonGvGQuestList jsonData_;
		private int questType_;

		private SysResourceRequest[] requests_;
		private SimUILobiRecButton lobiRecButton_;

		public SimUIGvGQuestDetail questDetail {
			get { return questDetail_; }
		}
		private SimUIGvGQuestDetail questDetail_;

		private int monsterLimit_;

		public SimUILobiRecButton lobiRecButton {
			get{ return lobiRecButton_; }
		}

		/// <summary>
		/// monsterLimit defaults to 0 and is passed unchanged to the detail's Setup.
		/// </summary>
		public SimGvGQuestDetailView (SimJsonGvGQuestList jsonData, int questType, int monsterLimit = 0)
		{
			jsonData_ = jsonData;
			questType_ = questType;
			monsterLimit_ = monsterLimit;
		}

		string[] ResourceNames = new string[(int)ResourceType.Num]{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Quest/SimGvGQuestDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Lobi/SimLobiRecButton.prefab",
		};

		public override void cmdCreate () {
			switch (phase) {
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i] = SysResourceLoader.Load (
						ResourceNames [i],
						SysResourceLoadType.Async,
						false
					);
				}
				++phase;
				break;

			case 1:
				// Waits in this phase until both requests report isDone.
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					if (requests_ [i].isDone == false) {
						return;
					}
				}

				questDetail_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimGvGQuestDetail].prefab).GetComponent<SimUIGvGQuestDetail>();
				questDetail_.Setup (jsonData_, questType_, monsterLimit_);

				// The record button is placed on the Main panel rather than this view's panel,
				// with both its start and stop buttons hidden.
				lobiRecButton_ = SysUIPanelManager.Instantiate2d (SysUIPanelId.Main, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimLobiRecButton].prefab, new Vector2(1000, 1000)).GetComponent<SimUILobiRecButton>();
				lobiRecButton_.buttonStart.isDisplay = false;
				lobiRecButton_.buttonStop.isDisplay = false;
				
				Done (null);
				break;
			}
		}



		public override void cmdShow ()
		{
			switch (phase) {
			case 0:
				// Only Show2d is animated here; any other show command is run by the base class
				// and this command ends at once.
				if ((int)args [0] != (int)DRAROTEC.SysUIPanelCmd.Show2d) {
					SelfCommand (base.cmdShow, args);
					Done (null);
					break;
				}

				ShowPanel ();
				// The detail object is activated before the forward animation starts, and phase 1
				// then polls until common_window_01 stops playing.
				questDetail_.gameObject.SetActive (true);
				questDetail_.anime.PlayForward ("common_window_01");
				++phase;
				break;

			case 1:
				if (questDetail_.anime.IsAnimating ("common_window_01") == true) {
					break;
				}

				Done (null);
				break;
			}
		}

		public override void cmdHide ()
		{
			switch (phase) {
			case 0:
				if ((int)args [0] != (int)DRAROTEC.SysUIPanelCmd.Hide2d) {
					SelfCommand (base.cmdHide, args);
					Done (null);
					break;
				}

				// Plays the same clip backwards and waits for it in phase 1; the object is not
				// deactivated here.
				questDetail_.anime.PlayReverse ("common_window_01");
				++phase;
				break;

			case 1:
				if (questDetail_.anime.IsAnimating ("common_window_01") == true) {
					break;
				}

				Done (null);
				break;
			}
		}

		public override void cmdRelease ()
		{
			release_ ();
			Done (null);
		}	

		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}

		protected void release_(){
			// Each block checks for null and then clears its field, so calling release_ from both
			// cmdRelease and OnDestroy does nothing the second time.
			if (questDetail_ != null) {
				GameObject.Destroy (questDetail_.gameObject);
				questDetail_ = null;
			}

			if (lobiRecButton_ != null) {
				GameObject.Destroy (lobiRecButton_.gameObject);
				lobiRecButton_ = null;
			}

			if (requests_ != null) {
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i].UnloadAsset ();
				}
				requests_ = null;
			}
		}

	}
}
