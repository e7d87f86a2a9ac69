/*
 * Describes the explored-monster list request. It sends exploreId when set, parses the reply into
 * a SimJsonExploreMonsterList, and reports that reply's res, msg and stat, or -1, an empty message
 * and -1 before one exists. In simulation the reply comes from
 * SimSeqDummyServerExploreMonsterList.
 */
namespace Simulation {
	/// <summary>探索したことあるモンスター一覧</summary>
	public class SimSeqHttpRequestExploreMonsterList : SimSeqHttpRequestBase
	{
		protected override string url
		{
			get { return "/socialsv/game/explore/ExploreMonsterList.do"; }
		}
	
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// exploreId is sent only after the setter has been called; assigning 0 explicitly
			// still sends it.
			if(this.__exploreId__set)
			{
				httpRequest.AddField("exploreId", this.__exploreId.ToString());
			}
		}
	
		protected override object Deserialize(string __jsonText)
		{
			this.__jsonResult = SimJsonExploreMonsterListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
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
	
		private SimJsonExploreMonsterList __jsonResult;
		public SimJsonExploreMonsterList jsonResult
		{
			get{ return this.__jsonResult; }
		}
	
		private DRAROTEC.SysCommandRequest request_;
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				// Phase 0 launches the dummy server and advances. Phase 1 reads its result back
				// with an as cast and ends the request.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerExploreMonsterList(this))); ///< 通常はこちら
				phase++;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonExploreMonsterList;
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
