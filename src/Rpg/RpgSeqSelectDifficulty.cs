/*
 * Shows a two-item difficulty menu through immediate-mode GUI and waits until one is picked. The
 * chosen index becomes the static testDifficulty. Easy selects the zako enemy unit id and any
 * other choice selects the boss id; the login sequence later reads testEnemyUnitId.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgSeqSelectDifficulty : DRAROTEC.SysSequenceBase
    {
        public static RpgTestDifficultyType testDifficulty;
        public static int testEnemyUnitId;
        /// <summary>
        /// -1 until a menu item is chosen; after that it holds the item's index and the menu stops
        /// drawing.
        /// </summary>
        private int result_ = -1;

        public RpgSeqSelectDifficulty() : base() { }

        protected override void OnDestroy() { base.OnDestroy(); }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            switch (phase) {
            case 0:
                if (result_ < 0) { return; }
                testDifficulty = (RpgTestDifficultyType)result_;
                if (testDifficulty == RpgTestDifficultyType.Easy) {
                    testEnemyUnitId = RpgPrototypeParam.zakoUnitId;
                } else {
                    testEnemyUnitId = RpgPrototypeParam.bossUnitId;
                }
                Done();
                break;
            }
        }
        public override void OnGUI() {
            if (result_ >= 0) { return; }
            int sel = guiSelectItems_(new string[] { "かんたん", "ふつう" });
            if (sel >= 0) {
                result_ = sel;
            }
        }
        /// <summary>
        /// Draws the items as a one-column grid pushed half a screen to the right, 35% of the
        /// screen wide and 10% of its height per item. Returns the clicked index, or -1 when
        /// nothing was clicked in this call or the list is empty.
        /// </summary>
        private int guiSelectItems_(string[] items)
        {
            if (items == null || items.Length == 0) { return -1; }
            float width = Screen.width;
            float height = Screen.height;
            float num = (float)items.Length;
            GUILayout.BeginHorizontal();
            GUILayout.Space(width * 0.5f);
            int result = GUILayout.SelectionGrid(-1, items, 1, GUILayout.Width(width * 0.35f), GUILayout.Height(height * 0.1f * num));
            GUILayout.EndHorizontal();
            return result;
        }
        #endregion
    }
}
