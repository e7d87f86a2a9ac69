/*
 * Shows a set of charge gauge sprites and a charge animation under a root that Awake hides. Charge
 * fills the gauge chosen by the charge count and starts the animation if it is idle. EndCharge
 * empties that gauge and stops the animation. Hiding resets every gauge to full and deactivates
 * it, so a gauge only reappears when Charge or EndCharge touches it.
 */
using UnityEngine;
namespace Rpg.Battle
{
    /// <summary>
    /// ガトリングのモード時のターゲット表示
    /// </summary>
    public class GatlingModeTargetView : MonoBehaviour
    {
        /// <summary>
        /// 表示ルート
        /// </summary>
        [SerializeField]
        private GameObject root = null;

        /// <summary>
        /// 標的アイコン
        /// </summary>
        [SerializeField]
        private UISprite[] sprChargeArray = null;

        /// <summary>
        /// チャージエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCharge = null;

        /// <summary>
        /// 表示中かどうか
        /// </summary>
        public bool IsShow
        {
            get
            {
                return root.activeSelf;
            }

            set
            {
                bool onoff = value;

                if ( onoff == false )
                {
                    // SetFillAmount activates each sprite, so the sprite is deactivated right
                    // after it. The net result is every gauge inactive with a fill of 1.
                    for ( int i = 0; i < this.sprChargeArray.Length; i++ )
                    {
                        SetFillAmount(i, 1f);
                        this.sprChargeArray[i].gameObject.SetActive(false);
                    }
                }

                root.SetActive(onoff);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            IsShow = false;
        }

        /// <summary>
        /// チャージ
        /// </summary>
        public void Charge( int chargeCount, float rate )
        {
            // For example, chargeCount 2 with rate 0.5 half-fills the third gauge.
            SetFillAmount( chargeCount, rate );
            StartChargeAnimation();
        }

        /// <summary>
        /// チャージ終了
        /// </summary>
        public void EndCharge( int chargeCount )
        {
            SetFillAmount( chargeCount, 0f );
            EndChargeAnimation();
        }

        /// <summary>
        /// チャージゲージ設定
        /// </summary>
        private void SetFillAmount( int chargeCount, float rate )
        {
            // Counts at or beyond the array length are ignored, so charges past the last gauge
            // change nothing.
            if ( chargeCount < this.sprChargeArray.Length )
            {
                UISprite sprite = this.sprChargeArray[ chargeCount ];
                sprite.gameObject.SetActive(true);
                sprite.fillAmount = rate;
            }
        }

        /// <summary>
        /// チャージアニメーション開始
        /// </summary>
        private void StartChargeAnimation()
        {
            // The clip is played only when idle, so calling Charge every frame does not restart
            // it.
            if (!this.effCharge.isPlaying)
            {
                this.effCharge.Play();
            }
        }

        /// <summary>
        /// チャージアニメーション終了
        /// </summary>
        private void EndChargeAnimation()
        {
            // The clip is stopped only while it is playing, so repeated EndCharge calls are
            // harmless.
            if (this.effCharge.isPlaying)
            {
                this.effCharge.Stop();
            }
        }
    }
}
