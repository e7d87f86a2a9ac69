namespace Simulation
{
	/// <summary>
	/// バナー情報
	/// </summary>
	public class SimJsonBanner
	{
		/// <summary>
		/// ファイル名
		/// </summary>
		public string filename = string.Empty;
		/// <summary>
		/// md5
		/// </summary>
		public string md5 = string.Empty;
		/// <summary>
		/// URL
		/// </summary>
		public string url = string.Empty;
	}
}
