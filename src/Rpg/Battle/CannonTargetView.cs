/*
 * Shows a single target cursor whose scale and alpha are set together, a critical marker, and
 * miss, success and critical effects, all under a root that Awake hides. Each effect can have a
 * second animation on the cursor. These are null-checked, so a prefab may leave them unassigned.
 * The Show*Effect methods only turn their own effect on and never disable the others, so an effect
 * shown earlier stays active until HideEffect switches every one off.
 */
using UnityEngine;
namespace Rpg.Battle
{
    /// <summary>
    /// キャノンのモード時のターゲット表示
    /// </summary>
    public class CannonTargetView : MonoBehaviour
    {
        /// <summary>
        /// 表示ルート
        /// </summary>
        [SerializeField]
        private GameObject root = null;

        /// <summary>
        /// 非表示状態の標的アイコン
        /// </summary>
        [SerializeField]
        private UISprite sprCursor = null;

        /// <summary>
        /// 非表示状態の標的アイコン
        /// </summary>
        [SerializeField]
        private UISprite sprCritical = null;

        /// <summary>
        /// ミスエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effMiss = null;

        /// <summary>
        /// ミスエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCursMiss = null;

        /// <summary>
        /// 成功エフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effSuccess = null;

        /// <summary>
        /// 成功エフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCursSuccess = null;

        /// <summary>
        /// クリティカルエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCritical = null;

        /// <summary>
        /// クリティカルエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCursCritical = null;

        /// <summary>
        /// Cached in Awake from the cursor and critical sprites and used by the two scale setters,
        /// so Awake must run before either setter is called.
        /// </summary>
        private Transform trnsCursor = null;

        private Transform trnsCritical = null;

        /// <summary>
        /// Alpha of the cursor when fader is 0. SetCursorScale blends from this value up to 1.
        /// </summary>
        [SerializeField]
        private float startAlpha = 0.6f;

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
                root.SetActive(value);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            trnsCursor = this.sprCursor.transform;
            trnsCritical = this.sprCritical.transform;

            IsShow = false;
        }

        /// <summary>
        /// 標的アイコンの大きさ
        /// </summary>
        public void SetCursorScale( float scale, float fader  )
        {
            trnsCursor.localScale = new Vector3(scale, scale, 1f);
            // Linear blend from startAlpha to 1. With startAlpha 0.6 and fader 0.5 the alpha is
            // 0.5 + 0.6 × 0.5 = 0.8, and a fader of 1 gives full opacity.
            sprCursor.alpha = fader + startAlpha * ( 1f - fader );
        }

        public void SetCriticalScale( float scale )
        {
            trnsCritical.localScale = new Vector3(scale, scale, 1f);
        }

        /// <summary>
        /// ミスエフェクト表示
        /// </summary>
        public void ShowMissEffect()
        {
            effMiss.gameObject.SetActive(true);
            // Rewind before Play restarts the clip from its first frame, even if it is already
            // running.
            effMiss.Rewind();
            effMiss.Play();

            if ( effCursMiss != null )
            {
                effCursMiss.gameObject.SetActive(true);
                effCursMiss.Rewind();
                effCursMiss.Play();
            }
        }

        /// <summary>
        /// 成功エフェクト表示
        /// </summary>
        public void ShowSuccessEffect()
        {
            effSuccess.gameObject.SetActive(true);
            effSuccess.Rewind();
            effSuccess.Play();

            if ( effCursSuccess != null )
            {
                effCursSuccess.gameObject.SetActive(true);
                effCursSuccess.Rewind();
                effCursSuccess.Play();
            }
        }

        /// <summary>
        /// クリティカルエフェクト表示
        /// </summary>
        public void ShowCriticalEffect()
        {
            effCritical.gameObject.SetActive(true);
            effCritical.Rewind();
            effCritical.Play();

            if ( effCursCritical != null )
            {
                effCursCritical.gameObject.SetActive(true);
                effCursCritical.Rewind();
                effCursCritical.Play();
            }
        }

        /// <summary>
        /// エフェクト非表示
        /// </summary>
        public void HideEffect()
        {
            // Every effect is switched off, and the optional cursor effects are switched off only
            // when they are assigned.
            effMiss.gameObject.SetActive(false);

            if ( effCursMiss != null )
            {
                effCursMiss.gameObject.SetActive(false);
            }

            effSuccess.gameObject.SetActive(false);

            if (effCursSuccess != null)
            {
                effCursSuccess.gameObject.SetActive(false);
            }

            effCritical.gameObject.SetActive(false);

            if ( effCursCritical != null )
            {
                effCursCritical.gameObject.SetActive(false);
            }
        }
    }
}
