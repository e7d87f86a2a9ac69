/*
 * Sets a mode button's icon sprite and label text from numeric ids.
 */
using UnityEngine;

using Simulation;

namespace Rpg.Battle.Widget
{
	public class ModeChangeButton : RpgIfButton
	{
		[SerializeField] UISprite dispIcon = null;
		[SerializeField] UILabel exLabel = null;


		void Awake()
		{
		}

		public void SetIcon(int iconId)
		{
			// iconId 5 selects spr_cannon_icon_05.
			dispIcon.spriteName = string.Format("spr_cannon_icon_{0:D2}", iconId);
		}

		public void SetLabel(int labelId)
		{
			// labelId is appended without padding to form the text key.
			exLabel.text = DRAROTEC.SysTextData.GetText("battle_cannon_mode_change" + labelId);
		}
	}
}
