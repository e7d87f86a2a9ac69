/*
 * Exposes three inspector-assigned parts of a result-screen cut-in, the item icon transform, the
 * item effect label and the cut-in animation, through read-only getters; it holds no logic, so
 * callers drive the icon, text and animation themselves.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエスト結果画面のゲストカットイン
    /// </summary>
    public class SimUISupportCutIn : MonoBehaviour
    {
        /// <summary>
        /// No setters exist, so these references are only assigned through serialization.
        /// </summary>
        [SerializeField]
        private Transform _transItemIcon;       // アイテムアイコン
        [SerializeField]
        private UILabel _labelItemEffect;       // アイテム効果
        [SerializeField]
        private Animation _animeCutIn;          // カットインアニメ
        
        /// <summary>
        /// アイテムアイコン
        /// </summary>
        public Transform transItemIcon
        {
            get { return _transItemIcon; }
        }

        /// <summary>
        /// アイテム効果
        /// </summary>
        public UILabel labelItemEffect
        {
            get { return _labelItemEffect; }
        }

        /// <summary>
        /// カットインアニメ
        /// </summary>
        public Animation animeCutIn
        {
            get { return _animeCutIn; }
        }
    }
}
