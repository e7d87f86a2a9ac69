/*
 * Controls a speech balloon with a 2D or a 3D layout, chosen by a serialized flag. It holds the
 * message and speaker labels, the skip and log buttons, a parent for the standing figure and a
 * cursor. ChangeBalloon switches type and animates. The 2D layout also takes a speaker side to
 * pick the balloon tail, while the 3D layout ignores the side. Objects are enabled from the
 * current type and side, and the cursor flag. isAnimating reports the last started animation.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUITalkBalloon : MonoBehaviour 
	{
		[SerializeField]
		private GameObject   _goNormal;		// 通常吹き出し
		[SerializeField]
		private GameObject   _goAccent;		// アクセント使用の吹き出し
		[SerializeField]
		private GameObject   _goThinking;	// 考え中吹き出し
		[SerializeField]
        private GameObject   _goBeak;		// 通常吹き出しの吹き出し口：３Ｄ用
        [SerializeField]
        private GameObject   _goNormalBeakLeft;		// 通常吹き出しの吹き出し口：２Ｄ用
        [SerializeField]
        private GameObject   _goNormalBeakRight;	// 通常吹き出しの吹き出し口：２Ｄ用
		[SerializeField]
        private GameObject   _goThinkingBeakLeft;	// 考え中吹き出しの吹き出し口：２Ｄ用
        [SerializeField]
        private GameObject   _goThinkingBeakRight;	// 考え中吹き出しの吹き出し口：２Ｄ用

		[SerializeField]
		private Animation    _anime;			// アニメ
		[SerializeField]
		private UILabel      _labelMessage;		// メッセージラベル
		[SerializeField]
		private UILabel      _labelSpeaker;		// 話者ラベル
		[SerializeField]
		private SimUIButton  _buttonSkip;		// スキップボタン
		[SerializeField]
		private SimUIButton  _buttonLog;		// ログボタン
        [SerializeField]
        private Transform    _trsPuppet;        // 立ち絵親

        /// <summary>
        /// Activated from isCursorDisplay_ by both layouts, so it has to be assigned in each
        /// prefab.
        /// </summary>
        [SerializeField]
        private GameObject   _goCursor = null;
        [SerializeField]
        private bool _for2D = false;        // ２Ｄ用の吹き出しかどうか

        /// <summary>
        /// Starts as Right but is only read by the 2D layout, where ChangeBalloon overwrites it.
        /// </summary>
        private SimTalkPosition position_ = SimTalkPosition.Right;       // 喋る人の位置
		private SimTalkBalloonType	balloonType_;
		private bool	isCursorDisplay_;
		/// <summary>
		/// Null until the first ChangeBalloon animation, so isAnimating is false before then.
		/// </summary>
		private ActiveAnimation	 activeAnimation_;

        /// <summary>
        /// バルーンタイプ
        /// </summary>
        public SimTalkBalloonType balloonType
		{
			// Setting the type this way refreshes objects without any in or out animation; setting
			// the same type does nothing.
			set
			{
				if(balloonType_ != value)
				{
					balloonType_ = value;
					updateBalloon_();
				}
			}
			get { return balloonType_; }
		}
		
        /// <summary>
        /// メッセージを設定
        /// </summary>
        public string message
		{
			set { _labelMessage.text = value; }
			get { return _labelMessage.text; }
		}
		
        /// <summary>
        /// 話者を設定
        /// </summary>
        public string speaker
		{
			set { _labelSpeaker.text = value; }
			get { return _labelSpeaker.text; }
		}
		
        /// <summary>
        /// 立ち絵親
        /// </summary>
		public Transform trsPuppet
		{
			get { return _trsPuppet; }
		}
		
        /// <summary>
        /// スキップボタンを取得
        /// </summary>
        public SimUIButton buttonSkip
		{
			get { return _buttonSkip; }
		}
		
        /// <summary>
        /// ログボタンを取得
        /// </summary>
        public SimUIButton buttonLog
		{
			get { return _buttonLog; }
		}
		
        /// <summary>
        /// カーソル表示
        /// </summary>
        public bool isCursorDisplay
		{
			set
			{
				// Unlike balloonType, every assignment refreshes the objects, even when the value
				// is unchanged.
				isCursorDisplay_ = value;
                updateBalloon_();
            }
			get { return isCursorDisplay_; }
		}
		
        /// <summary>
        /// 吹き出しの変更
        /// </summary>
        public void ChangeBalloon(SimTalkBalloonType balloonType, SimTalkPosition position = SimTalkPosition.None )
		{
            if (_for2D) {
                changeBalloon2D_(balloonType, position);
            }else{
                changeBalloon3D_(balloonType);
            }
		}

        // 吹き出し表示切替え：２Ｄ用
        private void changeBalloon2D_( SimTalkBalloonType balloonType , SimTalkPosition position ) {
            // Skips only when both type and side are unchanged; a side change alone refreshes the
            // tail.
            if (balloonType_ == balloonType && position_ == position) {
                return;
            }

            // The objects are not switched off here, so the reverse animation can play over the
            // current balloon.
            if (balloonType == SimTalkBalloonType.None) {
                activeAnimation_ = ActiveAnimation.Play(_anime, "balloon_01", AnimationOrTween.Direction.Reverse);
                balloonType_ = SimTalkBalloonType.None;
                position_ = SimTalkPosition.None;
            } else {
                // 終了表示の状態からの更新かどうか
                bool isRevers = (balloonType_ == SimTalkBalloonType.None);

                // 表示の設定を変更
                position_ = position;
                balloonType_ = balloonType;

                // 吹き出しの更新
                updateBalloon_();

                // アニメの更新
                if (isRevers) {
                    activeAnimation_ = ActiveAnimation.Play(_anime, "balloon_01", AnimationOrTween.Direction.Forward);
                }
            }
        }

        // 吹き出し表示切替え：３Ｄ用
        private void changeBalloon3D_( SimTalkBalloonType balloonType ) {
            // Repeating the same type is ignored, so an animation in progress isn't restarted.
            if (balloonType_ == balloonType) {
                return;
            }

            string animationName;
			SimTalkBalloonType prevType = balloonType_;
			balloonType_ = balloonType;
			switch(balloonType)
			{
                case SimTalkBalloonType.None:
                    // Here balloonType_ is already None, so the previous type picks
                    // the matching reverse animation.
                    animationName = (prevType == SimTalkBalloonType.Accent) ? "speaker_balloon_frame_in_accent" : "speaker_balloon_frame_in";
                    activeAnimation_ = ActiveAnimation.Play(_anime, animationName, AnimationOrTween.Direction.Reverse);
                    break;
                default:
                    updateBalloon_();
                    // Accent uses its own in animation; every other visible type uses the common
                    // one.
                    animationName = (balloonType_ == SimTalkBalloonType.Accent) ? "speaker_balloon_frame_in_accent" : "speaker_balloon_frame_in";
                    activeAnimation_ = ActiveAnimation.Play(_anime, animationName, AnimationOrTween.Direction.Forward);
                    break;
			}
		}
		
        /// <summary>
        ///  アニメ中かどうか
        /// </summary>
        public bool isAnimating
		{
			get { return (activeAnimation_ != null) ? activeAnimation_.isPlaying : false; }
		}
	
        // 初期化
        void Start()
		{
            // Clears texts and hides both buttons, then sets objects for the initial type and
            // cursor.
            message = string.Empty;
            speaker = string.Empty;
            _buttonSkip.isDisplay = false;
            _buttonLog.isDisplay = false;
            updateBalloon_();
        }
		
        // 吹き出し更新
        private void updateBalloon_()
		{
            // ２Ｄ か ３Ｄ か
            if (_for2D) {
                updateBalloon2D_();
            }else{
                updateBalloon3D_();
            }
        }

        // 吹き出し更新：２Ｄ用
        private void updateBalloon2D_() {
            // In 2D, Monologue and Thinking reuse the normal frame; only the tails tell Thinking
            // apart, and Monologue has no tail.
            _goNormal.SetActive(balloonType_ == SimTalkBalloonType.Normal || balloonType_ == SimTalkBalloonType.Monologue || balloonType_ == SimTalkBalloonType.Thinking);
            _goAccent.SetActive(balloonType_ == SimTalkBalloonType.Accent);
            _goCursor.SetActive(isCursorDisplay_);
            // A tail appears only for Normal or Thinking with Left or Right; side None shows
            // neither.
            _goNormalBeakLeft.SetActive(balloonType_ == SimTalkBalloonType.Normal && position_ == SimTalkPosition.Left );
            _goNormalBeakRight.SetActive(balloonType_ == SimTalkBalloonType.Normal && position_ == SimTalkPosition.Right );
            _goThinkingBeakLeft.SetActive(balloonType_ == SimTalkBalloonType.Thinking && position_ == SimTalkPosition.Left );
            _goThinkingBeakRight.SetActive(balloonType_ == SimTalkBalloonType.Thinking && position_ == SimTalkPosition.Right );
        }

        // 吹き出し更新：３Ｄ用
        private void updateBalloon3D_() {
            _goNormal.SetActive(balloonType_ == SimTalkBalloonType.Normal || balloonType_ == SimTalkBalloonType.Monologue);
            _goAccent.SetActive(balloonType_ == SimTalkBalloonType.Accent);
            // In 3D, Thinking has its own frame, and the single tail object belongs to Normal
            // only.
            _goThinking.SetActive(balloonType_ == SimTalkBalloonType.Thinking);
            _goBeak.SetActive(balloonType_ == SimTalkBalloonType.Normal);
            _goCursor.SetActive(isCursorDisplay_);
        }
	}
}
