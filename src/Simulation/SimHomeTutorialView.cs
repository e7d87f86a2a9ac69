/*
 * A panel view with no setup or teardown work: cmdCreate completes at once, and both cmdRelease
 * and Unity's OnDestroy call the empty release_.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimHomeTutorialView : SimPanelView
    {
        private SysResourceRequest[] requests_;

        public SimHomeTutorialView()
        {
            // constructor
        }

        public override void cmdCreate()
        {
            switch( phase )
            {
                case ( 0 ):
                    Done( null );
                    break;
            }
        }


        public override void cmdRelease()
        {
            release_();

            Done( null );
        }


        /// <summary>
        /// release_ runs on both release paths, so anything added to it must tolerate a second
        /// call.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }


        protected void release_()
        {
        }
    }

}
