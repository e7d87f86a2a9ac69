// SEQ_HTTP_REQUEST_SOURCE_GENERATOR

namespace Simulation
{
	public class SimSeqHttpRequestPvPBattleParameter : SimSeqHttpRequestBase
	{
		private int __helperUserId;
		/// <summary>
		/// Each setter records the value and raises a matching __set flag; within this class the
		/// flags are read only in setupField_.
		/// </summary>
		public int helperUserId {
			set {
				__helperUserId = value;
				__helperUserId__set = true;
			}
			get {
				return __helperUserId;
			}
		}
		bool __helperUserId__set;
		private int __deckNo;
		public int deckNo {
			set {
				__deckNo = value;
				__deckNo__set = true;
			}
			get {
				return __deckNo;
			}
		}
		bool __deckNo__set;
		private int __rivalUserId;
		public int rivalUserId {
			set {
				__rivalUserId = value;
				__rivalUserId__set = true;
			}
			get {
				return __rivalUserId;
			}
		}
		bool __rivalUserId__set;
		
		private SimJsonPvPBattleParameter __jsonResult;
		public SimJsonPvPBattleParameter jsonResult { get { return __jsonResult; } }
		
		DRAROTEC.SysCommandRequest request_;
		

		protected override string url { get { return "/socialsv/game/pvp/PvPBattleParameter.do"; } }

		/// <summary>
		/// Adds a form field for each assigned property, in the order helperUserId, deckNo,
		/// rivalUserId; setting deckNo = 0 still sends "0", while leaving it unset omits the field.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__helperUserId__set) {
				httpRequest.AddField("helperUserId", __helperUserId.ToString());
			}
			if (__deckNo__set) {
				httpRequest.AddField("deckNo", __deckNo.ToString());
			}
			if (__rivalUserId__set) {
				httpRequest.AddField("rivalUserId", __rivalUserId.ToString());
			}
		}

		/// <summary>
		/// Builds a SysJsonReader over the response text and stores the parsed
		/// SimJsonPvPBattleParameter for the status getters.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonPvPBattleParameterSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Two-step flow driven by phase: phase 0 starts SimSeqDummyServerPvPBattleParameter
			// with this request and waits, then phase 1 collects its result.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPBattleParameter(this)));
				++phase;
				break;
			case 1:
				// The as cast yields null if the result is of another type, which the getters then
				// report as -1 or an empty message.
				__jsonResult = lastRequest.result as SimJsonPvPBattleParameter;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// Before any result exists the code is -1 rather than a value from the response.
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
