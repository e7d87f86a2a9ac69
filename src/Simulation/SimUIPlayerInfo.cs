/*
 * Writes a player's friend code and login time into two labels. Setup converts the login time with
 * ToString and routes both values through write-only properties.
 */
namespace Simulation {
	using UnityEngine;

	public class SimUIPlayerInfo : MonoBehaviour 
	{
		[SerializeField]
		private UILabel _labelUserId;
		
		[SerializeField]
		private UILabel _labelLoginTime; 
		
		
		
		
		
		/// <summary>
		///ユーザーIDの設定
		/// </summary>
		public string userId
		{
			set 
			{
				// An unassigned label makes the setter do nothing instead of throwing.
				if( _labelUserId != null )
				{
					_labelUserId.text = value; 
				}
			}
		}
		
		/// <summary>
		/// ログイン時間の設定
		/// </summary>
		public string loginTime
		{
			set 
			{
				if( _labelLoginTime != null )
				{
					_labelLoginTime.text = value; 
				}
			}
		}
		
		
		
		
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonPlayerData playerData )
		{
			 userId = playerData.friendcode;
			 loginTime = playerData.loginTime.ToString();
			
		}
	}
}
