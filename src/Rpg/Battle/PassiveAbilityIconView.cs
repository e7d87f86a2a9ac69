/*
 * Shows one passive ability effect as a sprite icon with a text label, both set from outside
 * through the two properties; the label can only be written.
 */
using UnityEngine;

namespace Rpg.Battle
{
	/// <summary>
	/// 特性効果アイコン
	/// </summary>
	public class PassiveAbilityIconView : MonoBehaviour
	{
		[SerializeField]
		private UISprite dispIcon = null;

		[SerializeField]
		private UILabel dispLabel = null;

		public string IconName { get { return dispIcon.spriteName; } set { dispIcon.spriteName = value; } }

		public string Label { set { dispLabel.text = value; } }
	}
}
