/*
 * A tabbed dialog that shows either the friend message or the guild member message of a tower
 * quest. Start keeps it at zero scale until Setup stores both messages, plays the open animation,
 * and then loops: a tab press switches the text, and OK plays the close animation and sets isDone.
 */
using System.Collections;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// タワー探索の遺志チェックダイアログ
	/// </summary>
	public class SimUITowerQuestFriendDialog : MonoBehaviour
	{
		enum TabType
		{
			Friend = 0,
			GuildMember,
			Num,
		}

		bool setup_;
		TabType currentTab_;

		[SerializeField]
		private SimUIButton _buttonOK = null;

		[SerializeField]
		private SimUIButton[] _buttonTabs = null;

		[SerializeField]
		private UILabel _labelText = null;

		[SerializeField]
		private SimUIScrollView _uiScrollView = null;

		[SerializeField]
		private Animation _animation = null;

		/// <summary>
		/// One slot per tab, indexed by TabType.
		/// </summary>
		string[] messages_ = new string[2];


		public bool isDone
		{
			get;
			private set;
		}


		public void Setup( SimJsonTowerQuestData jsonData )
		{
			messages_[(int)TabType.Friend] = jsonData.friend;
			messages_[(int)TabType.GuildMember] = jsonData.guildMember;

			setupTab_( currentTab_ );

			setup_ = true;
		}
		void setupTab_( TabType tab_ )
		{
			for( int i=0; i<(int)TabType.Num; i++ )
			{
				// The selected tab's button is disabled and the rest are enabled: with GuildMember
				// selected, button 0 is on and button 1 is off.
				_buttonTabs[i].isEnable = ( i != (int)tab_ );
			}

			_labelText.text = messages_[(int)tab_];
		}


		IEnumerator Start()
		{
			transform.localScale = Vector3.zero;

			while( !setup_ )
			{
				yield return null;
			}
			transform.localScale = Vector3.one;

			var animeComponent = ActiveAnimation.Play( _animation, "common_window_01", AnimationOrTween.Direction.Forward );
			while( animeComponent.isPlaying )
			{
				yield return null;
			}

			int response = 0;
			int buttonNo = -1;
			System.Action removeCallback = () =>
				{
					_buttonOK.onPressOn = null;
					for( int i=0; i<_buttonTabs.Length; i++ )
					{
						_buttonTabs[i].onPressOn = null;
					}
				};
			System.Action addCallback = () =>
				{
					// Each handler clears all handlers, so only one press counts per loop; the
					// loop hooks them again at the start of every round.
					_buttonOK.onPressOn = _ =>
						{
							response = 1;
							removeCallback();
						};
					for( int i=0; i<_buttonTabs.Length; i++ )
					{
						// A copy of i, so each tab's handler keeps its own index.
						int j = i;
						_buttonTabs[i].onPressOn = _ =>
							{
								response = 2;
								buttonNo = j;
								removeCallback();
							};
					}
				};
			while( true )
			{
				response = 0;
				buttonNo = -1;

				addCallback();
				while( response == 0 )
				{
					yield return null;
				}
				switch( response )
				{
				case 1:
					animeComponent = ActiveAnimation.Play( _animation, "common_window_01", AnimationOrTween.Direction.Reverse );
					while( animeComponent.isPlaying )
					{
						yield return null;
					}
					isDone = true;
					yield break;

				case 2:
					break;

				default:
					yield break;
				}

				// Only a tab press gets here; the pressed tab becomes the current one and the loop
				// waits again.
				currentTab_ = (TabType)buttonNo;
				setupTab_( currentTab_ );
			}
		}
	}
}
