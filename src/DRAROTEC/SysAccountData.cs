namespace DRAROTEC
{
	/// <summary>
	/// サーバー毎のアカウント情報
	/// </summary>
	public class SysAccountData
	{
		public string accountId;
		public string uuid;
	}
}
