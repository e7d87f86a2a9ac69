using DRAROTEC;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class SkillSelectView : MonoBehaviour
	{
		/// <summary>
		/// The root.
		/// </summary>
		[SerializeField]
		private GameObject root;

		/// <summary>
		/// The disp icon.
		/// </summary>
		[SerializeField] 
		private UISprite dispIcon;

		/// <summary>
		/// The disp label.
		/// </summary>
		[SerializeField] 
		private UILabel dispLabel;

		/// <summary>
		/// The balloon anim.
		/// </summary>
		[SerializeField]
		private Animation balloonAnim;

		/// <summary>
		/// 吹き出し
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="iconId">Icon identifier.</param>
		public void ShowBalloon( string label, int iconId, bool isAnim )
		{
			root.SetActive( true );
			
			dispLabel.text = label;
			// The icon id is padded to two digits, for example 7 becomes "spr_skill_icon_07". The
			// root is never hidden here.
			dispIcon.spriteName = string.Format( "spr_skill_icon_{0:D2}", iconId );

			if ( isAnim )
			{
				// Rewinding first makes a repeated call restart the balloon animation from the
				// start.
				balloonAnim.Rewind();
				balloonAnim.Play();
			}
		}
	}
}
