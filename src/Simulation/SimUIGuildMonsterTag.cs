/*
 * Shows a guild monster's role tag as a sprite and a text label chosen by a
 * SimGuildMonsterPosition, applied at Start from the serialized value or later through Setup.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildMonsterTag : MonoBehaviour
	{
		[SerializeField]UIWidget _widgetPosition;
		[SerializeField]UILabel _labelPosition;

		[SerializeField]// 公開
		private SimGuildMonsterPosition _position = SimGuildMonsterPosition.General;


		private static readonly Color[] color = { new Color32(0, 249, 249, 255), new Color32(0, 249, 167, 255), new Color32(249, 242, 0, 255), };
		

		public void Setup(SimGuildMonsterPosition position)
		{
			_position = position;

			// If the widget is not a sprite, only the label changes.
			UISprite sprite = _widgetPosition as UISprite;
			if (sprite != null) {
				// Sprite names are one-based with two digits: enum value 0 gives slc_role_01, and
				// value 2 gives slc_role_03.
				sprite.spriteName = "slc_role_{0:d2}".FormatString((int)position + 1);
			}
			_labelPosition.text = getText_(_position);
		}

		private void Start()
		{
			Setup(_position);
		}

		private string getText_(SimGuildMonsterPosition position)
		{
			switch (_position) {
			case SimGuildMonsterPosition.Soldier:		return DRAROTEC.SysTextData.GetText("breed_soldier");
			case SimGuildMonsterPosition.Guard:			return DRAROTEC.SysTextData.GetText("breed_guard");
			case SimGuildMonsterPosition.General:		return DRAROTEC.SysTextData.GetText("breed_general");
			// Positions without a text key leave the label empty.
			default:									return string.Empty;
			}
		}
	}
}
