using UnityEngine;

namespace Simulation
{
    ///****************************************************************
    /// <summary>
    /// 共通リストアイテム
    /// </summary>
    public class SimUICommonListIcon : MonoBehaviour
    {
        /// <summary>
        /// All four references are assigned in the inspector; Setup and buttonIcon dereference them
        /// without a null check.
        /// </summary>
        [SerializeField] private UILabel _labelText = null;
        [SerializeField] private UILabel _labelSubText = null;
        [SerializeField] private SimUICommonIcon _commonIcon = null;
        [SerializeField] private SimUIButton _button = null;

        ///****************************************************************
        /// <summary>
        /// ボタンのプロパティ
        /// </summary>
        public SimUIButton button { get { return _button; } }

        ///****************************************************************
        /// <summary>
        /// ボタンのプロパティ
        /// </summary>
        public SimUIButton buttonIcon { get { return _commonIcon.button; } }

        ///****************************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void Setup(int gearId, string text, string subText, int level = 0)
        {
            // The icon is set up with no owned count (nowNum -1) and no required count (needNum
            // 0), so it shows the gear alone and no progress figure.
            _commonIcon.Setup(gearId, level, isUndefinedBreakThrough:false, nowNum:-1, needNum:0);
            _labelText.text = text;
            _labelSubText.text = subText;
        }
    }
}
