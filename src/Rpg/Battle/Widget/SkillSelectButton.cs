/*
 * Button showing an icon, a label and a number, plus a subRoot panel that can be toggled and whose
 * Animation can be replayed.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class SkillSelectButton : RpgIfButton
	{
		[SerializeField]
		UISprite dispIcon;

		[SerializeField]
		UILabel dispLabel;

		[SerializeField]
		GameObject subRoot;

		[SerializeField]
		UINumber dispNumber;


		public string Label
		{
			get { return dispLabel.text; }
			set { dispLabel.text = value; }
		}

		public int Number
		{
			get { return dispNumber.number; }
			set { dispNumber.number = value; }
		}

		public bool IsDispSub
		{
			get { return subRoot.activeSelf; }
			set { subRoot.SetActive(value); }
		}


        Animation animCount;

		void Awake()
		{
            // Cached once here; PlayCountAnim does nothing when subRoot has no Animation.
            animCount = subRoot.GetComponent<Animation>();
		}

        public void OpenGimmick(bool isOpen)
        {
            IsDispSub = isOpen;
        }

        public void SetIcon(int iconId)
        {
            // Zero-padded to two digits, so iconId 7 gives "spr_skill_icon_07" and 12 gives
            // "spr_skill_icon_12".
            dispIcon.spriteName = string.Format( "spr_skill_icon_{0:D2}", iconId );
        }
        
        public void PlayCountAnim()
        {
            if( animCount != null )
            {
                animCount.Rewind();
                animCount.Play();
            }
        }
	}
}
