/*
 * Shows the title screen and then a lecture screen. Each is faded in, waits for a press and is
 * faded out before being destroyed. A press handler is attached only while waiting in steps 3 and
 * 6. iTap_ is reset before each wait, so a press on the title cannot skip the lecture.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgSeqTitle : DRAROTEC.SysSequenceBase
    {
        private RpgIfTitle title_;
        private bool iTap_;

        public RpgSeqTitle() : base() { }
        /// <summary>
        /// Destroys whichever screen is still up if the sequence ends before step 7.
        /// </summary>
        protected override void OnDestroy() {
            if (title_ != null) {
                Destroy(title_.gameObject);
            }
        }
		#region SEQUENCE
		protected override void cmdEntry()
		{
			switch(phase) {
			case 0:
				WaitSequence(new DRAROTEC.SysSeqFadeBlack(0.2f)); phase++; break;
			case 1:
                title_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main,
                    DRAROTEC.SysUIAnchorType.Center, RpgResourceManager.GetPrefab(RpgResourceType.Title)
                ).GetComponent<RpgIfTitle>();
				WaitSequence(new DRAROTEC.SysSeqFadeClear(0.2f)); phase++; break;
			case 2:
				iTap_ = false;
				title_.eventListener.onPress += onPress_;
				phase++; break;
			case 3:
				if(iTap_ == false) { break; }
				title_.eventListener.onPress -= onPress_;
				WaitSequence(new DRAROTEC.SysSeqFadeBlack(0.2f)); phase++; break;
			case 4:
				Destroy(title_.gameObject);
				title_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main,
					DRAROTEC.SysUIAnchorType.Center, RpgResourceManager.GetPrefab(RpgResourceType.Title, RpgResourceTitle.ProtoLecture)
				).GetComponent<RpgIfTitle>();
				WaitSequence(new DRAROTEC.SysSeqFadeClear(0.2f)); phase++; break;
			case 5:
				iTap_ = false;
				title_.eventListener.onPress += onPress_;
				phase++; break;
			case 6:
				if(iTap_ == false) { break; }
				title_.eventListener.onPress -= onPress_;
				WaitSequence(new DRAROTEC.SysSeqFadeBlack(0.2f)); phase++; break;
			case 7:
				Destroy(title_.gameObject);
				title_ = null;
				Done();
				break;
			}
		}
        /// <summary>
        /// Only a press-down counts; events with isPress false are ignored.
        /// </summary>
        private void onPress_(GameObject go, bool isPress)
        {
            if (isPress) {
                iTap_ = true;
            }
        }
		#endregion
	}
}
