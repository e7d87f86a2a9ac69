/*
 * Stands in for the server on a client-achieve request: cmdEntry finishes at once with a new
 * SimJsonClientAchieve, so res and stat are 0 and msg is empty.
 */
namespace Simulation
{
	/// <summary>
	/// ダミー達成状態をクリアにする葉シーケンス
	/// </summary>
	public class SimSeqDummyServerClientAchieve : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestClientAchieve request_ = null;
		public SimSeqDummyServerClientAchieve(SimSeqHttpRequestClientAchieve request) { request_ = request; }

		/// <summary>
		/// ダミー達成状態をクリアにする葉コマンド
		/// </summary>
		protected override void cmdEntry()
		{
			var json = new SimJsonClientAchieve();
			
			Done( json );
		}
	} // SimSeqDummyServerClientAchieve
} // Simulation
