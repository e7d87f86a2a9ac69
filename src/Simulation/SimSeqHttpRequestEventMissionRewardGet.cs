/*
 * Claims an event mission reward for missionId. The form field is posted only after the property
 * has been assigned, and the response is parsed into jsonResult. The dummy-server path runs a
 * canned sequence that receives this request object, then takes its result. The status getters
 * return -1, or an empty message, until a result exists.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestEventMissionRewardGet : SimSeqHttpRequestBase
	{
		private int __missionId;
		/// <summary>
		/// Records whether missionId was assigned, so zero is not confused with "unset".
		/// </summary>
		private bool __missionId__set = false;

		private SimJsonEventMissionRewardGet __jsonResult = null;

		private SysCommandRequest request_ = null;


		public SimSeqHttpRequestEventMissionRewardGet()
		{
		}
		public int missionId
		{
			get { return __missionId; }
			// Any assignment marks the field as set, including assigning 0.
			set { __missionId = value; __missionId__set = true; }
		}
		public SimJsonEventMissionRewardGet jsonResult {
			get { return __jsonResult; }
		}
		protected override string url {
			get { return @"/socialsv/game/mission/EventMissionRewardGet.do"; }
		}
		protected override void setupField_(SysHttpRequest httpRequest) {
			// An unassigned id sends no missionId field; an assigned zero is posted as "0".
			if (__missionId__set) {
				httpRequest.AddField("missionId", __missionId.ToString());
			}
		}
		protected override object Deserialize(string __jsonText) {
			// The parsed object is kept for jsonResult and also returned.
			__jsonResult = SimJsonEventMissionRewardGetSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		protected override void cmdDummyServer() {
			switch (phase) {
			case 0:
				// The dummy sequence receives this request object, so it can read missionId.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerEventMissionRewardGet(this)));
				++phase;
				break;

			case 1:
				// The as cast gives null for a result of another type, and the getters below then
				// report -1.
				__jsonResult = lastRequest.result as SimJsonEventMissionRewardGet;
				Done(__jsonResult);
				break;
			}
		}
		/// <summary>
		/// -1 means no response is held.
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
