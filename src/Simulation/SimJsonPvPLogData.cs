/*
 * Field holder for one PvP log entry, whose id and time are 64-bit.
 */
namespace Simulation {
	///
	/// PvPLogDataを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonPvPLogData {
		public long id = 0;
		public int category = 0;
		public string text = string.Empty;
		public long time = 0;

	}
}
