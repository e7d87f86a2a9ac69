/*
 * Stands in for the server on a change-main-monster request: cmdEntry finishes at once with a new
 * SimJsonChangeMainMonster, leaving res and stat at 0 and msg empty.
 */
namespace Simulation
{
	/// <summary>
	/// ダミーメインモンスター変更葉シーケンス
	/// </summary>
	public class SimSeqDummyServerChangeMainMonster : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestChangeMainMonster request_ = null;
		public SimSeqDummyServerChangeMainMonster(SimSeqHttpRequestChangeMainMonster request) { request_ = request; }

		/// <summary>
		/// ダミーメインモンスター変更葉コマンド
		/// </summary>
		protected override void cmdEntry()
		{
			var json = new SimJsonChangeMainMonster();
			
			Done( json );
		}
	} // SimSeqDummyServerChangeMainMonster
} // Simulation
