/*
 * Shows a row of target cursors cloned from a hidden template sprite, a critical marker and three
 * result effects, all under one root that Awake hides. CreateCursor must run before SetAlpha,
 * SetColor or SetScale, because those methods index the arrays it builds, and any index must be
 * below the count it was given. The three Show*Effect methods are exclusive: each one enables its
 * own animation, disables the other two and replays its own from the first frame. HideEffect turns
 * all three off.
 */
using UnityEngine;
namespace Rpg.Battle
{
    /// <summary>
    /// キャノンのモード時のターゲット表示
    /// </summary>
    public class CannonModeTargetView : MonoBehaviour
    {
        /// <summary>
        /// 表示ルート
        /// </summary>
        [SerializeField]
        private GameObject root = null;

        /// <summary>
        /// Parent of the cloned cursors. CreateCursor destroys every child of it before it builds
        /// the new set.
        /// </summary>
        [SerializeField]
        private Transform cursorParent = null;

        /// <summary>
        /// 非表示状態の標的アイコン
        /// </summary>
        [SerializeField]
        private UISprite sprCursor = null;

        [SerializeField]
        private UISprite sprCritical = null;

        /// <summary>
        /// ミスエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effMiss = null;

        /// <summary>
        /// 成功エフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effSuccess = null;

        /// <summary>
        /// クリティカルエフェクトのアニメーション
        /// </summary>
        [SerializeField]
        private Animation effCritical = null;

        /// <summary>
        /// Filled in parallel by CreateCursor, so the same index names the same cursor in this
        /// array and in trnsCursorArray.
        /// </summary>
        private UISprite[] sprCursorArray = null;

        private Transform[] trnsCursorArray = null;

        private Transform trnsCritical = null;

        /// <summary>
        /// Base alpha each cursor gets when it is created. SetAlpha adds its rate on top of this
        /// value.
        /// </summary>
        [SerializeField]
        private float startAlpha = 0.2f;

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
           // The template stays inactive so it is never drawn itself. Clones made from it start
           // inactive and are enabled only after setup.
           sprCursor.gameObject.SetActive(false);
            trnsCritical = this.sprCritical.transform;

            IsShow = false;
        }

        /// <summary>
        /// 標的カーソル生成
        /// </summary>
        public void CreateCursor( int count, float[] scale )
        {
            // Destroy takes effect at the end of the frame, so the old cursors can still show in
            // the frame in which the new ones are created.
            foreach ( Transform obj in this.cursorParent )
            {
                Destroy(obj.gameObject);
            }

            // The scale array needs at least count entries or the loop throws. A count of 0 leaves
            // both arrays empty.
            sprCursorArray = new UISprite[count];
            trnsCursorArray = new Transform[count];
            for ( int i = 0; i < count; i++ )
            {
                GameObject obj = Instantiate(this.sprCursor.gameObject);
                sprCursorArray[i] = obj.GetComponent<UISprite>();
                sprCursorArray[i].alpha = startAlpha;
                trnsCursorArray[i] = sprCursorArray[i].transform;
                // With worldPositionStays set to false, the clone keeps its local layout under
                // cursorParent rather than its old world position.
                trnsCursorArray[i].SetParent(cursorParent, false);
                trnsCursorArray[i].localScale = new Vector3(scale[i], scale[i], 1f);
                obj.SetActive(true);
            }
        }

        /// <summary>
        /// 標的アイコン透過率設定
        /// </summary>
        public void SetAlpha( int idx, float alphaRate)
        {
            // With startAlpha 0.2 and alphaRate 0.5 the cursor gets 0.7. A rate of 0 returns it to
            // the base value of 0.2.
            sprCursorArray[idx].alpha = startAlpha + alphaRate;
        }

        /// <summary>
        /// 標的アイコン色設定
        /// </summary>
        public void SetColor(int idx, float r, float g, float b)
        {
            // A three-component Color carries alpha 1, so call SetAlpha afterwards if the cursor
            // should keep a partial alpha.
            sprCursorArray[idx].color = new Color(r, g, b);
        }

        /// <summary>
        /// 標的アイコンの大きさ
        /// </summary>
        public void SetScale( int idx, float scale )
        {
            trnsCursorArray[idx].localScale = new Vector3(scale, scale, 1f);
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
            effSuccess.gameObject.SetActive(false);
            effCritical.gameObject.SetActive(false);
            effMiss.Rewind();
            effMiss.Play();
        }

        /// <summary>
        /// 成功エフェクト表示
        /// </summary>
        public void ShowSuccessEffect()
        {
            effMiss.gameObject.SetActive(false);
            effSuccess.gameObject.SetActive(true);
            effCritical.gameObject.SetActive(false);
            effSuccess.Rewind();
            effSuccess.Play();
        }

        /// <summary>
        /// クリティカルエフェクト表示
        /// </summary>
        public void ShowCriticalEffect()
        {
            effMiss.gameObject.SetActive(false);
            effSuccess.gameObject.SetActive(false);
            effCritical.gameObject.SetActive(true);
            effCritical.Rewind();
            effCritical.Play();
        }

        /// <summary>
        /// エフェクト非表示
        /// </summary>
        public void HideEffect()
        {
            effMiss.gameObject.SetActive(false);
            effSuccess.gameObject.SetActive(false);
            effCritical.gameObject.SetActive(false);
        }
    }
}
