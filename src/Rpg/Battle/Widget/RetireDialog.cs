/*
 * Opens the retire confirmation at the top right of the Dialog panel, wires its handlers and picks
 * one of two localized messages based on isKeepItem.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class RetireDialog : ConfirmDialog
	{
		[SerializeField]
		UILabel dispMessage = null;

		public static RetireDialog Open(bool isKeepItem)
		{
			RetireDialog dialog = Dialog.Open("RetireDialog", DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.TopRight) as RetireDialog;
			if (dialog != null)
			{
				dialog.SetupHandler();
				// dispMessage is not null-checked here, so the prefab must assign it.
				dialog.dispMessage.text = isKeepItem ? DRAROTEC.SysTextData.GetText("battle_msg_retire_seal_quest") : DRAROTEC.SysTextData.GetText("battle_msg_retire");
			}
			return dialog;
		}
	}
}
