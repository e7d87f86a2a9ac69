/*
 * Describes the explore-info request: its path, its optional exploreId field, how the response
 * text becomes a SimJsonExploreInfo, and the status getters over that result. In simulation,
 * cmdDummyServer runs SimSeqDummyServerExploreInfo and takes its result instead.
 */
namespace Simulation {
	/// <summary>探索情報</summary>
	public class SimSeqHttpRequestExploreInfo : SimSeqHttpRequestBase
	{
		protected override string url
		{
			get { return "/socialsv/game/explore/ExploreInfo.do"; }
		}
	
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// exploreId is sent only after its setter has run, so an id that was never set is left
			// out rather than sent as 0.
			if(this.__exploreId__set)
			{
				httpRequest.AddField("exploreId", this.__exploreId.ToString());
			}
		}
	
		protected override object Deserialize(string __jsonText)
		{
			// Keeps the parsed response so the status getters below can read it.
			this.__jsonResult = SimJsonExploreInfoSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return this.__jsonResult;
		}
	
		private int __exploreId;
		private bool __exploreId__set;
		/// <summary>エリアID</summary>
		public int exploreId
		{
			set
			{
				this.__exploreId = value;
				this.__exploreId__set = true;
			}
			get{ return this.__exploreId; }
		}
	
		private SimJsonExploreInfo __jsonResult;
		public SimJsonExploreInfo jsonResult
		{
			get{ return this.__jsonResult; }
		}
	
		private DRAROTEC.SysCommandRequest request_;
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Phase 0 starts the dummy server, waits on it and advances. Phase 1 collects the
			// dummy's result and finishes with it.
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerExploreInfo(this))); ///< 通常はこちら
				phase++;
				break;
			case 1:
				// The as cast gives null if the dummy's result is of another type. The getters
				// then report -1, an empty message and -1.
				__jsonResult = lastRequest.result as SimJsonExploreInfo;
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
