/*
 * Shows the multiplayer room lock state and key, and stores both in user save data so Load can
 * restore them later.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIQuestMenuRoomKey : MonoBehaviour
	{
		#region // visual member

		[SerializeField] SimUIButton _button;
		[SerializeField] SimUIButton _buttonLock;
		[SerializeField] UILabel _labelKey;
		[SerializeField] GameObject _goLock;
		[SerializeField] GameObject _goUnlock;
		[SerializeField] Animation _anime;

		#endregion


		#region // accessor

		public Animation anime { get { return _anime; } }
		public SimUIButton button { get { return _button; } }
		public SimUIButton buttonLock { get { return _buttonLock; } }

		#endregion


		#region // function

		public void Setup( bool isLocked, int key = -1 )
		{
			_goLock.SetActive( isLocked );
			_goUnlock.SetActive( !isLocked );

			// A non-negative key shows as four zero-padded digits, for example 7 as 0007; a
			// negative one shows ----.
			_labelKey.text = ( key >= 0 ) ? key.ToString( "0000" ) : "----";
			_labelKey.color = isLocked ? Color.white : Color.gray;

			// Every Setup call also writes and flushes the save data.
			Save( isLocked, key );
		}

		public static void Load( out bool isLocked, out int key )
		{
			// Without saved values this gives unlocked with key -1, matching Setup's default key.
			isLocked = ( SysUserSaveData.GetInt( "Multi_isLocked", 0 ) != 0 ) ? true : false;
			key = SysUserSaveData.GetInt( "Multi_key2", -1 );
		}

		public static void Save( bool isLocked, int key )
		{
			SysUserSaveData.SetInt( "Multi_isLocked", isLocked ? 1 : 0 );
			SysUserSaveData.SetInt( "Multi_key2", key );
			SysUserSaveData.Save();
		}	
		
		#endregion
	}
}
