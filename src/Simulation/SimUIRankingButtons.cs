/*
 * Holds the ranking jump button and the friend or guild member button, swapping each sprite name
 * when its type property changes. Start applies the first sprites because the setters skip values
 * equal to the current one.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIRankingButtons : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private UISprite _spriteButton;
		[SerializeField]
		private SimUIButton _buttonMember;
		[SerializeField]
		private UISprite _spriteButtonMember;

		private RankingButtonType buttonType_;
		private RankingMemberButtonType buttonMemberType_;

		public SimUIButton button { get { return _button; } }
		public RankingButtonType buttonType
		{
			get
			{
				return buttonType_;
			}
			set
			{
				// Assigning the current value does nothing, which is why Start also calls the
				// update.
				if (buttonType_ != value)
				{
					buttonType_ = value;
					updateSprite_();
				}
			}
		}

		public SimUIButton buttonMember { get { return _buttonMember; } }
		public RankingMemberButtonType buttonMemberType
		{
			get
			{
				return buttonMemberType_;
			}
			set
			{
				if(buttonMemberType_ != value)
				{
					buttonMemberType_ = value;
					updateSpriteMember_();
				}
			}
		}

		// ============================================================
		// protected -> private メソッド

		private void Start()
		{
			updateSprite_();
			updateSpriteMember_();
		}

		private void updateSprite_()
		{
			// Self shows the myself sprite; any other type shows the top sprite.
			_spriteButton.spriteName = (buttonType_ == RankingButtonType.Self ? "btn_main_ranking_myself" : "btn_main_ranking_top1");
		}

		private void updateSpriteMember_()
		{
			// Guild shows the guild sprite; any other type shows the friend sprite.
			_spriteButtonMember.spriteName = (buttonMemberType_ == RankingMemberButtonType.Guild ? "btn_main_ranking_guild" : "btn_main_ranking_friend");
		}
	}
}
