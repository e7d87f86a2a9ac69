/*
 * Sends the equip set request with an optional idx field, parses the reply into SimJsonEquipSet
 * and exposes it through jsonResult. In dummy-server mode it takes the default response built by
 * SimSeqDummyServerEquipSet instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestEquipSet : SimSeqHttpRequestBase
	{
		private int __idx;
		private bool __idx__set = false;

		private SimJsonEquipSet __jsonResult = null;

		private SysCommandRequest request_ = null;


		public SimSeqHttpRequestEquipSet()
		{
		}
		public int idx
		{
			get { return __idx; }
			// The flag records that idx was assigned. For example, idx = 0 still produces the
			// field idx=0, while an untouched idx is omitted.
			set { __idx = value; __idx__set = true; }
		}
		public SimJsonEquipSet jsonResult {
			get { return __jsonResult; }
		}
		protected override string url {
			get { return @"/socialsv/game/tutorial/EquipSet.do"; }
		}
		protected override void setupField_(SysHttpRequest httpRequest) {
			if (__idx__set) {
				httpRequest.AddField("idx", __idx.ToString());
			}
		}
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonEquipSetSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		protected override void cmdDummyServer() {
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerEquipSet(this)));
				++phase;
				break;

			case 1:
				__jsonResult = lastRequest.result as SimJsonEquipSet;
				Done(__jsonResult);
				break;
			}
		}
		/// <summary>
		/// Returns -1 until Deserialize or the dummy phase has stored a result.
		/// </summary>
		protected override int GetResCode() {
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
