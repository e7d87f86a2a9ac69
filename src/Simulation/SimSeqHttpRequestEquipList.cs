/*
 * Sends the equip list request, which carries no form fields. It parses the reply into
 * SimJsonEquipList and exposes it through jsonResult. In dummy-server mode it takes the default
 * response from SimSeqDummyServerEquipList instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestEquipList : SimSeqHttpRequestBase
	{

		private SimJsonEquipList __jsonResult = null;

		private SysCommandRequest request_ = null;


		public SimSeqHttpRequestEquipList()
		{
		}
		public SimJsonEquipList jsonResult {
			get { return __jsonResult; }
		}
		protected override string url {
			get { return @"/socialsv/game/tutorial/EquipList.do"; }
		}
		protected override void setupField_(SysHttpRequest httpRequest) {
		}
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonEquipListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		protected override void cmdDummyServer() {
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerEquipList(this)));
				++phase;
				break;

			case 1:
				// Once the dummy sequence finishes, its result is cast back, and a result of any
				// other type leaves jsonResult null.
				__jsonResult = lastRequest.result as SimJsonEquipList;
				Done(__jsonResult);
				break;
			}
		}
		protected override int GetResCode() {
			// Before any reply arrives, the code and status getters report -1 and the message
			// getter returns an empty string.
			if (__jsonResult == null) return -1;
			return __jsonResult.res;
		}
		protected override string GetErrorMessage() {
			if (__jsonResult == null) return string.Empty;
			return __jsonResult.msg;
		}
		protected override int GetResStatus() {
			if (__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
