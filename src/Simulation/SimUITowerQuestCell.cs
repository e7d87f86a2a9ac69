/*
 * Displays one tower quest entry: banner, frame, title, limit text, lock or open state and the
 * friend, info and reset buttons. The window reads the quest data and buttons through the
 * accessors and changes the lock and limit display after an unlock.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// タワー探索セルUI
	/// </summary>
	public class SimUITowerQuestCell : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelTitle = null;

		[SerializeField]
		private UILabel _labelLimit = null;

		[SerializeField]
		private GameObject _goLimit = null;

		[SerializeField]
		private SimUIButton _button = null;

		[SerializeField]
		private SimUITextureLoader _texBanner = null;

		[SerializeField]
		private SimUITextureLoader _texPlate = null;

		[SerializeField]
		private SimUIQuestLimitation _questLimitation = null;

		[SerializeField]
		private GameObject _goLock = null;
		
		[SerializeField]
		private GameObject _goLockInfo = null;

		[SerializeField]
		private SimUITextureLoader _texLock = null;

		[SerializeField]
		private UILabel _labelLock = null;

		[SerializeField]
		private UILabel _labelLock2 = null;

		[SerializeField]
		private GameObject _goOepn = null;

		[SerializeField]
		private GameObject _goOepnByKey = null;

		[SerializeField]
		private GameObject _goOepnByAuto = null;

		[SerializeField]
		private UILabel _labelOepn = null;

		[SerializeField]
		private SimUITextureLoader _texTowerFrame = null;

		[SerializeField]
		private SimUIButton _buttonFriend = null;

		[SerializeField]
		private SimUIButton _buttonInfo = null;

		[SerializeField]
		private SimUIButton _buttonReset = null;

		SimJsonTowerQuestData jsonData_;



		public SimUIButton button
		{
			get { return _button; }
		}

		public bool locked
		{
			// Null-checked, unlike Setup, which needs both lock objects to be assigned.
			set
			{
				if( _goLock != null )
				{
					_goLock.SetActive( value );
				}
				if( _goLockInfo != null )
				{
					_goLockInfo.SetActive( value );
				}
			}
		}
		
		public string limit
		{
			set
			{
				// Used after a key unlock: it shows the open marker in its key form with the given
				// text.
				_goOepn.SetActive( true );
				_goOepnByKey.SetActive( true );
				_goOepnByAuto.SetActive( false );
				_labelOepn.text = value;
			}
		}

		public SimJsonTowerQuestData jsonData
		{
			get { return jsonData_; }
		}

		public SimUIButton buttonFriend
		{
			get { return _buttonFriend; }
		}
		public SimUIButton buttonInfo
		{
			get { return _buttonInfo; }
		}
		public SimUIButton buttonReset
		{
			get { return _buttonReset; }
		}


		public void Setup( SimJsonTowerQuestData jsonData )
		{
			jsonData_ = jsonData;
			_texPlate.filename = GetFrameFilename( jsonData.frameId );
			_goLock.SetActive( jsonData.isLock );
			_goLockInfo.SetActive( jsonData.isLock );
			// Item texture and unlock text are set only while the quest is locked.
			if( jsonData.isLock )
			{
				_texLock.filename = GetItemFilename( jsonData.unlockItemId );
				_labelLock.text = SysTextData.GetText( "quest_event_key_message", SimItemUtil.GetItemName( jsonData.unlockItemId ) );
				_labelLock2.text = jsonData.unlockFreeDetail;
			}
			_goLimit.SetActive( !jsonData.limit.IsNullOrEmpty() );
			_labelLimit.text = jsonData.limit;
			// The open marker shows only for unlocked quests that have an unlock item.
			_goOepn.SetActive( !jsonData.isLock && jsonData.unlockItemId != 0  );
			_goOepnByKey.SetActive( jsonData.unlockByKey );
			_goOepnByAuto.SetActive( !jsonData.unlockByKey );
			_labelOepn.text = jsonData.unlockLimit;

			_labelTitle.text = jsonData.title;
			_texBanner.filename = GetBannerFilename( jsonData.bannerId );

			if( _questLimitation != null )
			{
				bool set = false;

				if( !jsonData.questData.qualify.IsNullOrEmpty() )
				{
					_questLimitation.Setup( jsonData.questData.qualify );
					set = true;
				}

				if( !set )
				{
					_questLimitation.Clear();
				}
			}

			// An unmet condition overrides the lock display: the lock is shown with the
			// qualification text, the item texture is hidden and both labels are moved to x = 0.
			if( !jsonData.isSatisfied )
			{
				_goLock.SetActive( true );
				_goLockInfo.SetActive( true );
				_texLock.gameObject.SetActive( false );
				_labelLock.text = SysTextData.GetText( "tower_cell_qualify" );
				_labelLock2.text = jsonData.qualify;
				_labelLock.gameObject.transform.localPosition = new Vector3( 0, _labelLock.gameObject.transform.localPosition.y, 0 );
				_labelLock2.gameObject.transform.localPosition = new Vector3( 0, _labelLock2.gameObject.transform.localPosition.y, 0 );
			}

			// The same condition the window uses to hook the info button.
			buttonInfo.isEnable = !jsonData.scenario.IsNullOrEmpty() || !jsonData.clearScenario.IsNullOrEmpty();
			buttonReset.isDisplay = jsonData.enableReset && jsonData.questData.questId != 0;
		}

		private string GetBannerFilename( int bannerId )
		{
			// d8 pads the id to eight digits, so 12 becomes 00000012; the frame name uses four
			// digits.
			return "Assets/DLC/2DTextures/Quest_Event_Banner/banner_quest_event_{0:d8}.png".FormatString( bannerId );
		}
		private string GetFrameFilename( int frameId )
		{
			return "Assets/DLC/2DTextures/Quest_Event_Banner/quest_frame_event_{0:d4}.png".FormatString( frameId );
		}
		private string GetItemFilename( int itemId )
		{
			return "Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png".FormatString( itemId );
		}
		private string GetTrail( int eventType )
		{
			// Event type 3 gives "gold" and any other value gives "platina".
			return eventType == 3 ? "gold" : "platina";
		}
	}
}
