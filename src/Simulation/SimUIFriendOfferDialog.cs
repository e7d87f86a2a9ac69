/*
 * An offer dialog with three selection buttons and a close button. Presses only set selectNo or
 * isClose, which the code that reads them checks.
 */
using DRAROTEC;
using UnityEngine;
using UnityEngine.Events;
namespace Simulation
{
	public class SimUIFriendOfferDialog : MonoBehaviour
	{
		[SerializeField] private SimUIButton[]	_buttonSelect;
		[SerializeField] private SimUIButton	_buttonClose;
		[SerializeField] private Animation		_anime;

		public Animation anim 					{ get { return this._anime; } }
		public int 		selectNo				{ get; set; }
		public bool		isClose					{ get; set; }

		public enum buttonStatus
		{
			FriendOffer = 0,	// フレンド申請
			GuildScout,		// ギルド招待
			BlackList,		// ブラックリスト
			Num
		};
		
		public void Setup( SimResultFriendWindow.HunterStatus status )
		{
			isClose				= false;
			selectNo			= -1;
			// Button order matches buttonStatus: 0 is friend offer, 1 is guild scout and 2 is
			// blacklist. Each button is disabled when that status already holds.
			_buttonSelect[0].isEnable	= !status.frind;
			_buttonSelect[1].isEnable	= !status.guild;
			_buttonSelect[2].isEnable	= !status.black;
		}

		public void BeginAcceptButtonPress()
		{
			int no = 0;
			// Buttons are numbered by array position, so selectNo equals the buttonStatus value;
			// -1 means nothing has been chosen yet.
			foreach( var b in _buttonSelect )
			{
				// イベント登録
				b.onPressOn	+= onPressButton;
				b.buttonNo	= no;
				no++;
			}
			_buttonClose.onPressOn	+= onPressClose;
			isClose    				= false;
			selectNo				= -1;
		}
		public void EndAcceptButtonPress()
		{
			foreach( var b in _buttonSelect )
			{
				b.onPressOn	-= onPressButton;
			}
			_buttonClose.onPressOn	-= onPressClose;
		}
		private void onPressButton( int buttonNo )
		{
			selectNo	= buttonNo;
		}
		private void onPressClose( int buttonNo )
		{
			isClose	 = true;
		}
	}
}
