using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle
{
    [RequireComponent(typeof(Animation))]
    public class MonsterMissView : MonoBehaviour, BattleDamageEffect.IReusable
    {
        /// <summary>
        /// The finished.
        /// </summary>
        public Action onFinished;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int SerialId { get; set; }


        /// <summary>
        /// The root.
        /// </summary>
        [SerializeField]
        protected GameObject root;

        /// <summary>
        /// The effect.
        /// </summary>
        [SerializeField]
        protected UISprite effect;

        #region PrivateField
        /// <summary>
        /// The anim.
        /// </summary>
        protected Animation anim;
        #endregion

        /// <summary>
        /// Gets the cached trans.
        /// </summary>
        /// <value>The cached trans.</value>
        public Transform CachedTrans { get; private set; }


        /// <summary>
        /// Is Show flag.
        /// </summary>
        protected bool isShow;


        /// <summary>
        /// Awake this instance.
        /// </summary>
        private void Awake()
        {
            CachedTrans = transform;

            anim = GetComponent<Animation>();

            // The view starts hidden without raising onFinished, because isShow is still false.
            HideSelf();
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // When the animation ends, the view hides itself and hands itself back through
            // onFinished.
            if (isShow && !anim.isPlaying)
            {
                Hide();
            }
        }

        /// <summary>
        /// コードから表示.
        /// </summary>
        /// <param name="xofs">Xofs.</param>
        /// <param name="yofs">Yofs.</param>
        /// <param name="scale">Scale.</param>
        /// <param name="color">Color.</param>
        public void Show(float xofs, float yofs, float scale, Color color)
        {
            isShow = true;
            root.SetActive(true);


            CachedTrans.localPosition = new Vector3(xofs, yofs, 0.0f);
            CachedTrans.localScale = new Vector3(scale, scale, 1.0f);

            effect.color = color;

            // アニメ開始
            anim.Rewind();
            // Play follows Rewind, so a reused view starts from the first frame.
            anim.Play();
        }

        /// <summary>
        /// 非表示.
        /// </summary>
        public void Hide()
        {
            // The guard makes Hide run only once for each Show, so onFinished is not raised twice.
            if (isShow)
            {
                isShow = false;

                HideSelf();

                //非表示にしてからじゃないとだめ.再起動する.
                if (onFinished != null) onFinished();
            }
        }

        protected virtual void HideSelf()
        {
            root.SetActive(false);
        }
    }
}
