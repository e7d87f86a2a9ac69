// CROProJoinState取得レスポンスクラス


namespace Simulation
{
	/// <summary>
	/// Response carrying only the result code, status and message fields.
	/// </summary>
	public class SimJsonCroProJoinState
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}
