/*
 * Opens the rebirth dialog centred on the Above panel through the default Open and wires its
 * handlers.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class RebirthDialog : ConfirmDialog
	{
		[SerializeField]
		UILabel dispCpNum = null;

		/// <summary>
		/// Write-only: shows the count as text and is ignored when the label is missing.
		/// </summary>
		public int RemainContinueNum
		{
			set
			{
				if (dispCpNum != null)
				{
					dispCpNum.text = value.ToString();
				}
			}
		}

		public static RebirthDialog Open()
		{
			RebirthDialog dialog = Dialog.Open("RebirthDialog") as RebirthDialog;
			if(dialog != null)
			{
				dialog.SetupHandler();
			}
			return dialog;
		}
	}
}
