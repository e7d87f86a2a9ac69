namespace DRAROTEC
{
	/// <summary>
	/// アカウント
	/// The account in use. Accounts are kept per server name in the global save data
	/// (AddAccountList); until one is set, accountId and uuid are those saved for the current
	/// server (SysBuildSetting.serverName), empty if there is none.
	/// </summary>
	public static class SysAccount
	{
		const string KeyPrefix = "AccountList_";

		static string accountId_;
		static string uuid_;

		public static string accountId
		{
			get { return accountId_ ?? getAccount_( SysBuildSetting.serverName ).accountId; }
			set { accountId_ = value; }
		}

		public static string uuid
		{
			get { return uuid_ ?? getAccount_( SysBuildSetting.serverName ).uuid; }
			set { uuid_ = value; }
		}

		/// <summary>
		/// ログ用のユーザーID
		/// </summary>
		public static string debugUserId
		{
			get { return accountId; }
		}

		/// <summary>
		/// ログ用のサーバーURL（スキーム無し）
		/// </summary>
		public static string debugShortServerUrl
		{
			get {
				string url = SysBuildSetting.simServer;
				int index = url.IndexOf( "://" );
				return index < 0 ? url : url.Substring( index + 3 );
			}
		}

		/// <summary>
		/// サーバー毎のアカウントを登録する（保存は SysGlobalSaveData.Save）
		/// </summary>
		public static void AddAccountList( string serverName, SysAccountData data )
		{
			SysGlobalSaveData.SetString( KeyPrefix + serverName, ( data.accountId ?? string.Empty ) + "\n" + ( data.uuid ?? string.Empty ) );
		}

		static SysAccountData getAccount_( string serverName )
		{
			string text = SysGlobalSaveData.GetString( KeyPrefix + serverName, string.Empty );
			int index = text.IndexOf( '\n' );
			if( index < 0 ){
				return new SysAccountData { accountId = string.Empty, uuid = string.Empty };
			}
			return new SysAccountData { accountId = text.Substring( 0, index ), uuid = text.Substring( index + 1 ) };
		}
	}
}
