/*
 * Stands in for the server on a competition continue request: cmdEntry finishes at once with a new
 * SimJsonCompeContinue, holding res 0, stat 0 and an empty msg.
 */
namespace Simulation
{
	/// <summary>
	/// ダミーコンティニューシーケンス
	/// </summary>
	public class SimSeqDummyServerCompeContinue : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCompeContinue request_ = null;
		public SimSeqDummyServerCompeContinue(SimSeqHttpRequestCompeContinue request) { request_ = request; }

		/// <summary>
		/// ダミーコンティニューコマンド
		/// </summary>
		protected override void cmdEntry()
		{
			var json = new SimJsonCompeContinue();
			
			Done( json );
		}
	} // SimSeqDummyServerCompeContinue
} // Simulation
