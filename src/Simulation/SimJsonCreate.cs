// アカウント作成リクエストクラス


namespace Simulation
{
	/// <summary>
	/// Account creation result: status fields plus account and uuid strings.
	/// </summary>
	public class SimJsonCreate
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		public string account = string.Empty;
		public string uuid = string.Empty;
	}
}
