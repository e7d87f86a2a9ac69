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
            // The icon is set up with no count (num -1), so it shows the gear alone.
            _commonIcon.Setup(gearId, level, false, -1, 0);
            _labelText.text = text;
            _labelSubText.text = subText;
        }
    }
}
