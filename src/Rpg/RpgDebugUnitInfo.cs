/*
 * Registers a debug display named "Unit Status" that shows the text of RpgUnitManager.Dump() in
 * one horizontal row; nothing appears until Initialize has run.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
    /// <summary>
    /// ユニット情報
    /// </summary>
    public class RpgDebugUnitInfo
    {
        public RpgDebugUnitInfo()
        {
        }

        /// <summary>
        /// システム開始時の初期化処理
        /// </summary>
        public void Initialize()
        {
            SysDebugDisplayManager.AddDebugDisplay("Unit Status", () =>
            {
                onGUI_();
            });
        }

        /// <summary>
        /// 画面表示
        /// </summary>
        private void onGUI_()
        {
            GUILayout.BeginHorizontal();

            GUILayout.Label(RpgUnitManager.Dump());

            GUILayout.EndHorizontal();
        }
    }
}
