/*
 * Builds the contents of a caution panel as a view driven by phased commands. cmdCreate
 * instantiates a prefab under panelId and keeps the first SimUIButton found in it. cmdShow defers
 * to the base show, and cmdRelease or OnDestroy destroy the instance.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionKisyuhenCautionView : SimPanelView
    {
        private GameObject goKishuhenOptionCautionParts_;

        private SimUIButton selectButton_;

        public SimUIButton selectButton
        {
            get { return selectButton_; }
        }

        public void Setup()
        {

        }

		public override void cmdCreate()
		{
			switch( phase )
			{
			// Phases 0 and 1 both do the load and then step to phase 2, so the next call ends the
			// command with Done.
			case 0:
			case 1:
				phase = 1;
                goKishuhenOptionCautionParts_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, SysResourceLoader.Load( "Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionKisyuhenCaution.prefab" ).prefab );
                selectButton_ = goKishuhenOptionCautionParts_.GetComponentInChildren<SimUIButton>();
                phase++;
				break;
			case 2:
				Done();
				break;
			}
		}


        public override void cmdShow()
        {
			SelfCommand( base.cmdShow , args );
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
		/// Both references are cleared, so a second call, such as OnDestroy after cmdRelease, finds
		/// nothing left to destroy.
		/// </summary>
		protected void release_()
		{
			if( goKishuhenOptionCautionParts_ != null )
			{
				GameObject.Destroy( goKishuhenOptionCautionParts_ );
				goKishuhenOptionCautionParts_ = null;
			}

            selectButton_ = null;
        }
	}
}
