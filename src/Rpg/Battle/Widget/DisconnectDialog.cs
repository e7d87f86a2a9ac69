/*
 * Opens the DisconnectDialog prefab centred on the System panel and, if the cast succeeds, wires
 * its confirm handlers.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class DisconnectDialog : ConfirmDialog
	{

		public static DisconnectDialog Open()
		{
			DisconnectDialog dialog = Dialog.Open("DisconnectDialog", DRAROTEC.SysUIPanelId.System, DRAROTEC.SysUIAnchorType.Center) as DisconnectDialog;
			if (dialog != null)
			{
				dialog.SetupHandler();
			}
			return dialog;
		}

	}
}
