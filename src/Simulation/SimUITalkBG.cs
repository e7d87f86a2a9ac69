/*
 * Draws the dimmed backdrop behind a conversation and its full-screen button. Every frame, its
 * alpha moves toward a target set by isEnable. In invisible mode it is held at a minimal value
 * instead. Button enable and display follow from the result.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUITalkBG : MonoBehaviour 
	{
		private const float BgFadeTime = 0.3f;

        [SerializeField]
        private SimUIButton _buttonBG;
        [SerializeField]
        private UISprite _spriteBG;


        /// <summary>
        /// Starts true, so a newly started backdrop fades in.
        /// </summary>
        private bool	isEnable_ = true;		// ＵＩが有効かどうか
		private bool	isInvisible_;			// ＵＩを非表示にするかどうか
		private float	bgAlpha_;				// 背景の透明度

        // 会話を有効にする
        public bool isEnable
        {
            get { return isEnable_; }
            set { isEnable_ = value; }
        }
	
		public bool isInvisible
		{
			get { return isInvisible_; }
			set { isInvisible_ = value; }
		}
		
        /// <summary>
        /// 背景のボタンを取得する
        /// </summary>
		public SimUIButton buttonBG
		{
			get { return _buttonBG; }
		}
		
        // 更新
        void Update()
		{
            // Called every frame, so changes to the flags take effect on the next frame.
            updateBG_();
        }

        // 初期化
        void Start()
		{
            updateBG_();
        }
	
        // 背景の更新
        private void updateBG_()
		{
			// Invisible mode skips the fade. When enabled, alpha 1/255 is practically transparent
			// but still above zero, so the button stays displayed and can receive taps.
			if(isInvisible_)
			{
				bgAlpha_ = (isEnable_) ? (1f / 255f) : 0;
			}
			else
			{
				// The fade rate is 1/0.3 per second. Going from 0 to the cap of 150/255 (about
				// 0.59) takes about 0.18 s. Unscaled time keeps it fading while the time scale is
				// zero.
				bgAlpha_ = Mathf.Clamp(bgAlpha_ + Time.unscaledDeltaTime / BgFadeTime * (isEnable_ ? 1f : -1f), 0f, 150f / 255f);
			}
			_spriteBG.color = new Color(0f, 0f, 0f, bgAlpha_);
            _buttonBG.isEnable = isEnable_;
            // The button is hidden only once the fade-out has reached zero alpha.
            _buttonBG.isDisplay = bgAlpha_ > 0;
        }
	}
}
