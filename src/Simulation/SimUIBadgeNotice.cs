/*
 * Toggles a badge between a notice sign, a frog sign, both or neither. Setup(int) maps 1 to notice
 * and 2 to frog, and any other id hides the badge. When both flags are set, the root stays visible
 * and Update alternates the two signs every CountTime seconds.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	public class SimUIBadgeNotice : MonoBehaviour {

		private const float CountTime = 2f;

		private bool isNotice_;

		private bool isFrog_;

		[SerializeField]
		private GameObject _goRoot;

		[SerializeField]
		private GameObject _goNotice;

		[SerializeField]
		private GameObject _goFrog;

		public void Setup(int noticeId) {
			// Other ids give false for both flags, so the root is hidden.
			Setup(noticeId == 1, (noticeId == 2));
		}

		public void Setup(bool isNotice, bool isFrog = false) {
			this.isNotice_ = isNotice;
			this.isFrog_ = isFrog;
			if(_goRoot != null) {
				this._goRoot.SetActive(this.isNotice_ || this.isFrog_);
			}
			if(this._goNotice != null) {
				this._goNotice.SetActive(this.isNotice_ && !this.isFrog_);
			}
			if(this._goFrog != null) {
				this._goFrog.SetActive(!this.isNotice_ && this.isFrog_);
			}
			//点滅
			if(this.isNotice_ && this.isFrog_) {
				this.updateBlink_();
			}
		}
		private void Update() {
			//点滅
			if(this.isNotice_ && this.isFrog_) {
				this.updateBlink_();
			}
		}
		private void updateBlink_() {
			float speed = SysTime.realtimeSinceStartup;
			// Time modulo twice CountTime. Example: at 5.5 seconds, 5.5 - 1 × 4 = 1.5, which is
			// under 2, so the notice shows.
			speed -= (int)(speed / (CountTime * 2f)) * CountTime * 2f;

			//点滅
			if(this._goNotice != null) {
				this._goNotice.SetActive( speed < CountTime);
			}
			if(this._goFrog != null) {
				this._goFrog.SetActive(speed >= CountTime);
			}
		}
	}
}
