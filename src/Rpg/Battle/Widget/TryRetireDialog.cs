/*
 * Opens the retire confirmation popup anchored top right on the dialog panel and wires its close
 * button; returns null if the opened dialog is not a TryRetireDialog.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle.Widget
{
    public class TryRetireDialog : ConfirmDialog
    {
        [SerializeField] UILabel dispMessage;

        #region ポップアップ

        /// <summary>
        /// ポップアップを開く.
        /// </summary>
        public static TryRetireDialog Open()
        {
            var instance =
                Dialog.Open("TryRetireDialog", SysUIPanelId.Dialog, SysUIAnchorType.TopRight) as TryRetireDialog;
            if (instance != null)
            {
                //閉じるボタンの設定.
                instance.SetupHandler();
            }
            return instance;
        }

        #endregion
    }
}
