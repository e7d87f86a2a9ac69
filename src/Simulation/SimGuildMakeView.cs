/*
 * Builds the guild form panel and its option dialog. cmdCreate loads both prefabs asynchronously
 * and places the form on this view's panel and the option dialog on the shared Dialog panel. It
 * fills the form from guildData_ when an entry was given, and leaves the dialog initialised but
 * hidden. cmdDialogDisply and cmdDialogEnd open and close that dialog with its animation, and each
 * finishes only once the animation stops. cmdRelease and OnDestroy both use release_, which does
 * nothing once everything is cleared.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// 酒場作成ビュー
	//-------------------------------------------------------------------------
	public class SimGuildMakeView : SimPanelView
	{
		enum ResourceType {
			SimGuildMake,
			SimGuildSetupDialog,
			Num
		}
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildMake.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildSetupDialog.prefab",
		};

		private SysResourceRequest[] requests_;
		
		private SimUIGuildMake guildMake_;
		public SimUIGuildMake guildMake{
			get{return guildMake_;}
		}
		private SimUIGuildSetupDialog setupDialog_;
		public SimUIGuildSetupDialog setupDialog{
			get{return setupDialog_;}
		}

		private SimJsonGuildData guildData_;
		//---------------------------------------------------------------------
		public SimGuildMakeView(SimJsonGuildData guildData = null)
		{
			guildData_ = guildData;
		}

		//---------------------------------------------------------------------
		public override void cmdCreate() {
			switch(phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;
				
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					// Returns and is retried on the next call until both loads are done.
					if( !requests_[i].isDone )
					{
						return;
					}
				}

				guildMake_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.CenterScale, 
				    requests_[(int)ResourceType.SimGuildMake].prefab).GetComponent<SimUIGuildMake>();

				if(guildData_ == null)
				{
					guildMake_.Setup();
				}
				else
				{
					guildMake_.Setup(guildData_);
				}

				// The dialog goes on the Dialog panel rather than panelId, so it is created and
				// destroyed apart from the form.
				setupDialog_= SysUIPanelManager.Instantiate2d(
					SysUIPanelId.Dialog, SysUIAnchorType.Center, 
				    requests_[(int)ResourceType.SimGuildSetupDialog].prefab).GetComponent<SimUIGuildSetupDialog>();
				
				setupDialog_.SetupInit();

				// Stays hidden until cmdDialogDisply opens it.
				setupDialog_.gameObject.SetActive(false);
				phase++;
				break;
			// Adds one extra call between building the objects and Done; nothing else happens in
			// it.
			case 2:
				phase++;
				break;
			case 3:
				Done();
				break;
			}
		}
		//---------------------------------------------------------------------
		public override void cmdShow() {
			SelfCommand(base.cmdShow, args);
			Done();
		}


		//---------------------------------------------------------------------
		public override void cmdRelease() {
			release_();
			Done();
		}
		//---------------------------------------------------------------------
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}
		//---------------------------------------------------------------------
		protected void release_()
		{

			if( guildMake_ != null )
			{
				// Both objects are destroyed through their GameObjects and the fields cleared, so
				// a repeated release skips them.
				UnityEngine.Object.Destroy(guildMake_.gameObject);
				guildMake_ = null;
			}
			if( setupDialog_ != null )
			{
				UnityEngine.Object.Destroy(setupDialog_.gameObject);
				setupDialog_ = null;
			}

			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
		//---------------------------------------------------------------------
		public void cmdDialogDisply(){
			switch(phase)
			{
			case 0:
				// args[0] selects the option set as 1, 2 or 3. The caller passes
				// SimGuildSetupDialogType values, so their int values must match these cases. Any
				// other value keeps the dialog's previous setup.
				switch((int)args[0])
				{
				case 1:
					setupDialog_.Setup(SimGuildSetupDialogType.ActiveTime, false);
					break;
				case 2:
					setupDialog_.Setup(SimGuildSetupDialogType.Policy, false);
					break;
				case 3:
					setupDialog_.Setup(SimGuildSetupDialogType.Join, false);
					break;
				}
				// args[1] is the stored button position. It is passed to ButtonUpDate, the same
				// call the settings window makes when a dialog button is pressed.
				setupDialog_.ButtonUpDate((int)args[1]);
				SysUIUtil.PlayForward(setupDialog_.anim, string.Empty);
				setupDialog_.gameObject.SetActive(true);
				phase++;
				break;
			case 1:
				// Finishes only once the opening animation stops, so a caller waiting on this
				// command sees a fully opened dialog.
				if(setupDialog_.anim.isPlaying) return;
				Done();
				break;
			}
		}
		//---------------------------------------------------------------------
		public void cmdDialogEnd(){
			switch(phase)
			{
			case 0:
				// The dialog stays active during the reverse animation and is hidden only after it
				// ends.
				SysUIUtil.PlayReverse(setupDialog_.anim, string.Empty);
				phase++;
				break;
			case 1:
				if(setupDialog_.anim.isPlaying) return;
				setupDialog_.gameObject.SetActive(false);
				Done();
				break;
			}
		}
	}

}
