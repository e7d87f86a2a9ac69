// SEQ_HTTP_REQUEST_SOURCE_GENERATOR

namespace Simulation
{
	public class SimSeqHttpRequestPvPBattleHunter : SimSeqHttpRequestBase
	{
		private bool __isSearch;
		/// <summary>
		/// The setter also raises __isSearch__set, which decides whether the field is sent at all.
		/// </summary>
		public bool isSearch {
			set {
				__isSearch = value;
				__isSearch__set = true;
			}
			get {
				return __isSearch;
			}
		}
		bool __isSearch__set;
		
		private SimJsonPvPBattleHunter __jsonResult;
		public SimJsonPvPBattleHunter jsonResult { get { return __jsonResult; } }
		
		DRAROTEC.SysCommandRequest request_;
		

		protected override string url { get { return "/socialsv/game/pvp/PvPBattleHunter.do"; } }

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// Only an assigned value is sent, so isSearch = false still goes out as "False", while
			// an untouched property adds no field.
			if (__isSearch__set) {
				httpRequest.AddField("isSearch", __isSearch.ToString());
			}
		}

		/// <summary>
		/// Parses the response text and keeps the result in __jsonResult, where the status getters
		/// below read it.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonPvPBattleHunterSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server sequence for this request and waits on it; phase 1,
			// reached on a later call, takes its result.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPBattleHunter(this)));
				++phase;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonPvPBattleHunter;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 means there is no result yet, or the dummy result was of another type.
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.stat;
		}

		
	}
}
