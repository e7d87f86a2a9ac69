/*
 * Server sequence for the quest list request. Its entry step hands Done a newly constructed
 * SimJsonQuestListBase with default fields: res 0, empty strings and no world entries.
 */
namespace Simulation {
	///
	/// ダミーサーバのシーケンス.
	///
	public class SimSeqDummyServerQuestListBase : DRAROTEC.SimSeqHttpDummyServerBase {
		///
		/// コンストラクタ.
		///
		public SimSeqDummyServerQuestListBase(SimSeqHttpRequestQuestListBase request) {
			request_ = request;
		}

		///
		/// エントリ部分.
		///
		override protected void cmdEntry()
		{
			SimJsonQuestListBase response = new SimJsonQuestListBase();
			
			Done(response);
		}
		
		private SimSeqHttpRequestQuestListBase request_ = null;
	}
}
