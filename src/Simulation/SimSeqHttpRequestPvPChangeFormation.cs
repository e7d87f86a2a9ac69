// SEQ_HTTP_REQUEST_SOURCE_GENERATOR

namespace Simulation
{
	public class SimSeqHttpRequestPvPChangeFormation : SimSeqHttpRequestBase
	{
		private int __monsterId;
		/// <summary>
		/// Setting monsterId, position or positionOrder also marks it as set, so setupField_ can
		/// tell an assigned 0 from an untouched property.
		/// </summary>
		public int monsterId {
			set {
				__monsterId = value;
				__monsterId__set = true;
			}
			get {
				return __monsterId;
			}
		}
		bool __monsterId__set;
		private int __position;
		public int position {
			set {
				__position = value;
				__position__set = true;
			}
			get {
				return __position;
			}
		}
		bool __position__set;
		private int __positionOrder;
		public int positionOrder {
			set {
				__positionOrder = value;
				__positionOrder__set = true;
			}
			get {
				return __positionOrder;
			}
		}
		bool __positionOrder__set;
		
		private SimJsonPvPChangeFormation __jsonResult;
		public SimJsonPvPChangeFormation jsonResult { get { return __jsonResult; } }
		
		DRAROTEC.SysCommandRequest request_;
		

		protected override string url { get { return "/socialsv/game/pvp/PvPChangeFormation.do"; } }

		/// <summary>
		/// Sends only the assigned properties, in the order monsterId, position, positionOrder;
		/// with just position = 2 set, the request carries one field "position" = "2".
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__monsterId__set) {
				httpRequest.AddField("monsterId", __monsterId.ToString());
			}
			if (__position__set) {
				httpRequest.AddField("position", __position.ToString());
			}
			if (__positionOrder__set) {
				httpRequest.AddField("positionOrder", __positionOrder.ToString());
			}
		}

		/// <summary>
		/// Parses the response into a SimJsonPvPChangeFormation and keeps it in __jsonResult for
		/// the getters below.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonPvPChangeFormationSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 launches SimSeqDummyServerPvPChangeFormation for this request and waits on
			// it; phase 1 has to come after it because it reads lastRequest.result.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerPvPChangeFormation(this)));
				++phase;
				break;
			case 1:
				// A result of any other type becomes null here.
				__jsonResult = lastRequest.result as SimJsonPvPChangeFormation;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			// With no result the message is empty rather than null.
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
