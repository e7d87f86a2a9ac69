/*
 * Stands in for the server on the chapter scenario list request: cmdEntry finishes at once with a
 * new SimJsonChapterScenarioList, so res and stat are 0 and scenario is empty.
 */
namespace Simulation
{
	/// <summary>
	/// ダミーチャプターシナリオ一覧シーケンス
	/// </summary>
	public class SimSeqDummyServerChapterScenarioList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestChapterScenarioList request_ = null;
		public SimSeqDummyServerChapterScenarioList(SimSeqHttpRequestChapterScenarioList request) { request_ = request; }

		/// <summary>
		/// ダミーチャプターシナリオ一覧コマンド
		/// </summary>
		protected override void cmdEntry()
		{
			var json = new SimJsonChapterScenarioList();
			
			Done( json );
		}
	} // SimSeqDummyServerChapterScenarioList
} // Simulation
