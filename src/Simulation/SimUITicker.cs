/*
 * Animates one line of ticker text as a per-frame state machine. The label slides in from past the
 * right edge and holds for a wait, then scrolls left until it is fully off. It then raises change
 * and, after a short wait, starts over with whatever text is current. Setting a different text
 * restarts at phase 0 and stops the running tween.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITicker : MonoBehaviour
	{
		int phase_ = 0;

		string text_ = null;
		public string text {
			set {
				if (this.text_ != value) {
					this.text_ = value;

					this.phase_ = 0;

					if (this.tween_ != null) {
						this.tween_.enabled = false;
					}
				}
			}
		}

		[SerializeField]
		private UILabel _labelTicker; // ティッカーのラベル
		[SerializeField]
		private float _scrollWidthBias = 30.0f; // ティッカーから見える外枠どれだけの位置
		public float tickerWidth {
			get {
				return _tickerWidth;
			}
			set {
				_tickerWidth = value;
			}
		}

		[SerializeField]
		private float _tickerWidth; // ティッカーの横幅
		[SerializeField]
		private float _speedShow = 2000.0f;
		[SerializeField]
		private float _speedScroll = 100.0f;

		[SerializeField]
		private float _waitShow = 2.0f; // 止まる時間
		[SerializeField]
		private float _waitDisapear = 1.0f;

		[SerializeField]
		private Transform _trsTarget;

		public Transform trsTarget {
			get {
				if (_trsTarget == null) {
					_trsTarget = this.transform;
				}

				return _trsTarget;
			}
		}

		private float textWidth_;

		private TweenPosition tween_;
		private float counter_;

		private bool change_ = false;
		public bool change {
			get {
				return change_;
			}
			set {
				change_ = value;
			}
		}

		[SerializeField]
		private Animation _rootAnimation;
		public Animation inAnimation {
			get {
				return _rootAnimation;
			}
		}

		void Update () {
			switch (this.phase_) {
			case 0:
				this.phase_ = 0;
				if (string.IsNullOrEmpty(this.text_)) {
					break;
				}
				// Each goto runs the next phase in the same frame; the target case sets phase_
				// itself because the jump skips the increment.
				goto case 100;

			case 100: // 出現
				this.phase_ = 100;
				this._labelTicker.text = this.text_;
				// The scroll distance includes the bias so the text clears the frame; e.g. a
				// 470-wide label with bias 30 scrolls 500.
				this.textWidth_ = this._labelTicker.localSize.x + this._scrollWidthBias;

				this.trsTarget.SetLocalPositionX(this._tickerWidth + this._scrollWidthBias);
				Vector3 posShow = this.trsTarget.localPosition;
				posShow.x = 0;
				// Duration is distance over speed; e.g. width 600 and bias 30 take 630 / 2000 =
				// 0.315 s.
				this.tween_ = TweenPosition.Begin(this.trsTarget.gameObject, (this._tickerWidth + this._scrollWidthBias) / this._speedShow, posShow);
				this.tween_.method = UITweener.Method.EaseOut;
				this.phase_++;
				break;
			case 101:
				// The tween counts as finished once it has disabled itself.
				if (this.tween_.enabled) {
					break;
				}
				goto case 200;
			case 200:
				this.phase_ = 200;
				this.counter_ = 0;
				this.phase_++;
				break;
			case 201:
				this.counter_ += Time.deltaTime;
				if (this.counter_ < this._waitShow) {
					break;
				}
				goto case 300;
			case 300: // スクロール
				this.phase_ = 300;
				Vector3 posScroll = this.trsTarget.localPosition;
				posScroll.x = -this.textWidth_;
				// Linear scroll at _speedScroll; e.g. a distance of 500 at 100 takes 5 s.
				this.tween_ = TweenPosition.Begin(this.trsTarget.gameObject, this.textWidth_ / this._speedScroll, posScroll);
				this.tween_.method = UITweener.Method.Linear;
				this.phase_++;
				break;
			case 301:
				if (this.tween_.enabled) {
					break;
				}
				goto case 400;
			case 400:
				this.phase_ = 400;
				this.counter_ = 0;
				// SimCtrlTicker clears this flag and assigns the next text, which resets phase_ to
				// 0 if the text differs.
				this.change_ = true; // 次のティッカー

				this.phase_++;
				break;
			case 401:
				this.counter_ += Time.deltaTime;
				if (this.counter_ < this._waitDisapear) {
					break;
				}
				// The loop replays even when the text is unchanged, as with a one-entry list.
				goto case 0;
			}
		}

	}
}
