/*
 * Shows a row of target cursors cloned from a hidden template, a critical marker and three result
 * effects, all under a root that Awake hides. CreateCursor builds the cursor arrays, and SetAlpha,
 * SetColor and SetScale index into them. Those three methods must therefore run after
 * CreateCursor, with an index below the count it used. Each Show*Effect method enables only its
 * own animation, switches the other two off and replays its own from the start. HideEffect turns
 * all three off.
 */
using UnityEngine;
namespace Rpg.Battle
{
    /// <summary>
    /// ガンスリンガーのモード時のターゲット表示
    /// </summary>
    public class GunslingerTargetView : MonoBehaviour
    {
        /// <summary>
        /// 表示ルート
        /// </summary>
        [SerializeField]
        private GameObject root = null;

        /// <summary>
        /// CreateCursor clears every child of this parent before it adds the freshly cloned
        /// cursors.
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
        /// Built together by CreateCursor, so an index refers to the same cursor in this array and
        /// in trnsCursorArray.
        /// </summary>
        private UISprite[] sprCursorArray = null;

        private Transform[] trnsCursorArray = null;

        private Transform trnsCritical = null;

        /// <summary>
        /// Alpha each new cursor starts with. SetAlpha treats its argument as an amount added on
        /// top of this base.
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
           // The template is kept inactive and never shown. Its clones are created inactive and
           // are switched on once their alpha, parent and scale are set.
           sprCursor.gameObject.SetActive(false);
            trnsCritical = this.sprCritical.transform;

            IsShow = false;
        }

        /// <summary>
        /// 標的カーソル生成
        /// </summary>
        public void CreateCursor( int count, float[] scale )
        {
            // Destroy is deferred to the end of the frame, so the old cursors can still show in
            // the frame in which the new ones are built.
            foreach ( Transform obj in this.cursorParent )
            {
                Destroy(obj.gameObject);
            }

            // Both arrays are replaced outright. A count of 0 leaves them empty, and the scale
            // array must hold at least count values.
            sprCursorArray = new UISprite[count];
            trnsCursorArray = new Transform[count];
            for ( int i = 0; i < count; i++ )
            {
                GameObject obj = Instantiate(this.sprCursor.gameObject);
                sprCursorArray[i] = obj.GetComponent<UISprite>();
                sprCursorArray[i].alpha = startAlpha;
                trnsCursorArray[i] = sprCursorArray[i].transform;
                // Passing false keeps the clone's local position, rotation and scale relative to
                // cursorParent.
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
            // With startAlpha 0.2, an alphaRate of 0.3 gives 0.5 and a rate of 0 restores the base
            // of 0.2.
            sprCursorArray[idx].alpha = startAlpha + alphaRate;
        }

        /// <summary>
        /// 標的アイコン色設定
        /// </summary>
        public void SetColor(int idx, float r, float g, float b)
        {
            // The new Color has alpha 1, so a partial alpha must be set again with SetAlpha after
            // this call.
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
