/*
 * Plain response data with no serializer in this file. The defaults are not all zero: keepAlive
 * starts true, policyVersion starts at 1, and every string starts empty.
 */
namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonVersionCheck {
		public int res;
		public string msg = string.Empty;
		public int stat;
		public string assetVersion = string.Empty;
		public string dlServer = string.Empty;
		public string simServer = string.Empty;
		public int result;
		public string shopURL = string.Empty;
		public string message = string.Empty;
		public string hash = string.Empty;
		public string name = string.Empty;
		public bool keepAlive = true;
		public int checkCode;
		public int policyVersion = 1;
		public string policyURL = string.Empty;
		public bool hideInvite;
	}
}
