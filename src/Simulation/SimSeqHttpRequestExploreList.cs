/*
 * Describes the explore-list request, which sends no fields. It parses the response into a
 * SimJsonExploreList and exposes that response's res, msg and stat. While no response is stored,
 * the getters fall back to -1, an empty message and -1.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧取得</summary>
	public class SimSeqHttpRequestExploreList : SimSeqHttpRequestBase
	{
		protected override string url
		{
			get { return "/socialsv/game/explore/ExploreList.do"; }
		}
	
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
	
		protected override object Deserialize(string __jsonText)
		{
			this.__jsonResult = SimJsonExploreListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return this.__jsonResult;
		}
	
		private SimJsonExploreList __jsonResult;
		public SimJsonExploreList jsonResult
		{
			get{ return this.__jsonResult; }
		}
	
		private DRAROTEC.SysCommandRequest request_;
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Phase 0 starts the dummy server and waits on it. Phase 1 collects its result, cast
			// with as, and finishes with it.
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerExploreList(this))); ///< 通常はこちら
				phase++;
				break;
			case 1:
				// If the dummy's result is not a SimJsonExploreList, this stores null and the
				// getters fall back to -1.
				__jsonResult = lastRequest.result as SimJsonExploreList;
				Done(__jsonResult);
				break;
			}
		}
	
		protected override int GetResCode()
		{
			if(this.__jsonResult == null)
			{
				return -1;
			}
			return this.__jsonResult.res;
		}
	
		protected override string GetErrorMessage()
		{
			if(this.__jsonResult == null)
			{
				return string.Empty;
			}
			return this.__jsonResult.msg;
		}
	
		protected override int GetResStatus()
		{
			if(this.__jsonResult == null)
			{
				return -1;
			}
			return this.__jsonResult.stat;
		}
	}
}
