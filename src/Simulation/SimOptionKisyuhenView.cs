/*
 * Panel view for the password entry screen. cmdCreate instantiates a prefab under panelId over two
 * phases and finds its SimOptionKisyuhenFront, which the window reads for the inputs and the setup
 * button. cmdShow forwards to the base show, and release_ destroys what was created.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionKisyuhenView : SimPanelView
	{
        private GameObject goKishuhenOptionParts_;

        private SimOptionKisyuhenFront simOptionKisyuhenFront_;

        public SimOptionKisyuhenFront simOptionKisyuhenFront
        {
            get { return simOptionKisyuhenFront_; }
        }

        public void Setup()
		{

		}

		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
			case 1:
				phase = 1;
				goKishuhenOptionParts_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, SysResourceLoader.Load( "Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionKisyuhenID.prefab" ).prefab );
                simOptionKisyuhenFront_ = goKishuhenOptionParts_.GetComponentInChildren< SimOptionKisyuhenFront >();
				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}


		public override void cmdShow()
		{
			SelfCommand( base.cmdShow ,args );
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

		protected void release_()
		{
			if( goKishuhenOptionParts_ != null )
			{
				GameObject.Destroy( goKishuhenOptionParts_ );
				goKishuhenOptionParts_ = null;
			}

            // The front component's object is destroyed separately from the root instance.
            // Clearing both references means a repeated release_ call, from cmdRelease and then
            // OnDestroy, finds nothing left to destroy.
            if (simOptionKisyuhenFront_ != null)
            {
                GameObject.Destroy(simOptionKisyuhenFront_.gameObject);
                simOptionKisyuhenFront_ = null;
            }
        }
	}
}
