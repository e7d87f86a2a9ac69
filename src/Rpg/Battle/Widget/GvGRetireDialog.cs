/*
 * Opens the GvG retire confirmation at the top right of the Dialog panel and, if the cast
 * succeeds, wires its confirm handlers.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class GvGRetireDialog : ConfirmDialog
	{
		[SerializeField]
		UILabel dispMessage = null;

		public static GvGRetireDialog Open()
		{
			GvGRetireDialog dialog = Dialog.Open("GvGRetireDialog", DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.TopRight) as GvGRetireDialog;
			if (dialog != null)
			{
				dialog.SetupHandler();
			}
			return dialog;
		}
	}
}
