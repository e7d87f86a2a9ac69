/*
 * Shows a message board under root that hides itself. With a positive dispTime it is switched off
 * once that many seconds have passed since Show. Otherwise it stays up while anim plays and is
 * hidden on the first frame the clip has stopped. Create instantiates the named battle prefab on a
 * UI panel and returns its SignBoard.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;

namespace Rpg.Battle.Widget
{
    /// <summary>
    /// 看板.
    /// </summary>
    public class SignBoard : MonoBehaviour
    {
        [SerializeField] GameObject root;
        [SerializeField] Animation anim;
        [SerializeField] UILabel dispMessage;

        /// <summary>
        /// 表示時間（秒指定）.
        /// 時間指定の場合はアニメーションじゃなくて動的に ON/OFF する.
        /// 0以下の場合はアニメーションの再生.
        /// </summary>
        [SerializeField] float dispTime;
        /// <summary>
        /// Seconds since the last Show, counted only while root is active and dispTime is positive;
        /// with dispTime 2, root hides on the first frame the accumulated delta reaches 2.
        /// </summary>
        float passTime;

        /// <summary>
        /// 表示中かどうか.
        /// </summary>
        public bool IsShow
        {
            get
            {
                return (root != null) ? root.activeSelf : false;
            }
        }

        /// <summary>
        /// メッセージ本文.
        /// </summary>
        public string Message
        {
            get
            {
                return (dispMessage != null) ? dispMessage.text : null;
            }
            set
            {
                if (dispMessage != null)
                {
                    dispMessage.text = value;
                }
            }
        }

        void Awake()
        {
            if (root != null)
            {
                // Starts hidden, so Show is what first displays it.
                root.SetActive(false);
            }
        }

        void Update()
        {
            if (root == null)
            {
                return;
            }

            if (root.activeSelf)
            {
                if (dispTime > 0f)
                {
                    // 時間経過で非表示.
                    passTime += Time.deltaTime;
                    if (passTime >= dispTime)
                    {
                        root.SetActive(false);
                    }
                }
                else if (anim != null)
                {
                    // アニメーション終了で非表示.
                    root.SetActive(anim.isPlaying);
                }
            }
        }

        /// <summary>
        /// 表示.
        /// </summary>
        public void Show()
        {
            if (root != null)
            {
                root.SetActive(true);
                if (dispTime > 0f)
                {
                    // 時間経過で非表示.
                    passTime = 0f;
                }
                else if (anim != null)
                {
                    // アニメーションを持っている場合のみ再生.
                    anim.Rewind();
                    // Rewinding first restarts the clip from its beginning even if an earlier Show
                    // left it playing.
                    anim.Play();
                }
            }
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public void Dispose()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// 生成.
        /// </summary>
        public static SignBoard Create(string assetName, SysUIPanelId panelId = SysUIPanelId.Main, SysUIAnchorType anchorType = SysUIAnchorType.Center)
        {
            // assetName is only the file name inside the battle prefab folder; null comes back
            // when instantiation returns nothing.
            var path = string.Format("Assets/Battle Assets/Interfaces/Prefabs/{0}.prefab", assetName);
            var go = SysUIPanelManager.Instantiate2d(panelId, anchorType, BattleResources.GetPrefab(path));
            return (go != null) ? go.GetComponent<SignBoard>() : null;
        }
    }
}
