/*
 * Shows a potion button's icon, a count and a cooldown fill. It also has a sub area that can be
 * toggled and whose Animation replays on PlayCountAnim.
 */
using UnityEngine;

using Simulation;

namespace Rpg.Battle.Widget
{
	public class MagicPotionButton : RpgIfButton
	{
		[SerializeField] UISprite dispIcon = null;
		[SerializeField] GameObject subRoot = null;
		[SerializeField] UINumber dispNumber = null;
		[SerializeField] UISprite coolTime = null;

		Animation animCount;

		/// <summary>
		/// These properties pass straight through to their widgets without null checks, so the
		/// serialized fields must be assigned.
		/// </summary>
		public int Number
		{
			get { return dispNumber.number; }
			set { dispNumber.number = value; }
		}

		public float Progress
		{
			get { return coolTime.fillAmount; }
			set { coolTime.fillAmount = value; }
		}

		public bool IsDispSub
		{
			get { return subRoot.activeSelf; }
			set { subRoot.SetActive(value); }
		}

		void Awake()
		{
			// Cached once from subRoot. It may be null, which PlayCountAnim allows.
			animCount = subRoot.GetComponent<Animation>();
		}

		public void OpenGimmick(bool isOpen, int iconId)
		{
			IsDispSub = isOpen;
			// An iconId of 0 or below keeps the current sprite.
			if (iconId > 0)
			{
				SetIcon(iconId);
			}
		}

		public void SetIcon(int iconId)
		{
			// Padded to two digits: iconId 3 gives spr_magic_icon_03.
			dispIcon.spriteName = string.Format("spr_magic_icon_{0:D2}", iconId);
		}

		public void PlayCountAnim()
		{
			if (animCount != null)
			{
				animCount.Rewind();
				animCount.Play();
			}
		}
	}
}
