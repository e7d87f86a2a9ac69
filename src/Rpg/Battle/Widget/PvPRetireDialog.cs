/*
 * Opens the PvP retire confirmation at the top right of the Dialog panel and, if the cast
 * succeeds, wires its confirm handlers.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class PvPRetireDialog : ConfirmDialog
	{
		[SerializeField]
		UILabel dispMessage = null;

		public static PvPRetireDialog Open()
		{
			PvPRetireDialog dialog = Dialog.Open("PvPRetireDialog", DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.TopRight) as PvPRetireDialog;
			if (dialog != null)
			{
				dialog.SetupHandler();
			}
			return dialog;
		}
	}
}
