/*
 * Describes the monster-registration request. It sends exploreId and monsterIds, each only once
 * its setter has run, and parses the reply into a SimJsonExploreMonsterSet. It reports res, msg
 * and stat from that reply, or -1, an empty message and -1 before any reply exists. In simulation
 * the reply comes from SimSeqDummyServerExploreMonsterSet.
 */
namespace Simulation {
	/// <summary>探索に行かせるモンスターを登録する</summary>
	public class SimSeqHttpRequestExploreMonsterSet : SimSeqHttpRequestBase
	{
		protected override string url
		{
			get { return "/socialsv/game/explore/ExploreMonsterSet.do"; }
		}
	
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(this.__exploreId__set)
			{
				httpRequest.AddField("exploreId", this.__exploreId.ToString());
			}
			if(this.__monsterIds__set)
			{
				// monsterIds goes out as the string it was given, for example "11,12,13,14,15" for
				// five monsters. The code does not split, count or check it.
				httpRequest.AddField("monsterIds", this.__monsterIds.ToString());
			}
		}
	
		protected override object Deserialize(string __jsonText)
		{
			this.__jsonResult = SimJsonExploreMonsterSetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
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
	
		private string __monsterIds;
		/// <summary>
		/// Set to true by the monsterIds setter, even when the assigned value is null.
		/// </summary>
		private bool __monsterIds__set;
		/// <summary>モンスターID（カンマ区切りで5体設定する MAX値はサーバーで設定した値）</summary>
		public string monsterIds
		{
			set
			{
				this.__monsterIds = value;
				this.__monsterIds__set = true;
			}
			get{ return this.__monsterIds; }
		}
	
		private SimJsonExploreMonsterSet __jsonResult;
		public SimJsonExploreMonsterSet jsonResult
		{
			get{ return this.__jsonResult; }
		}
	
		private DRAROTEC.SysCommandRequest request_;
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerExploreMonsterSet(this))); ///< 通常はこちら
				phase++;
				break;
			case 1:
				// A null from the as cast leaves the getters on their -1 and empty-message
				// fallbacks.
				__jsonResult = lastRequest.result as SimJsonExploreMonsterSet;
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
