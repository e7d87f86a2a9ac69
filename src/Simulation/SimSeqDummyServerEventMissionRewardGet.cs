/*
 * Answers the event mission reward request locally: cmdEntry passes Done a new
 * SimJsonEventMissionRewardGet whose fields hold their defaults, including an empty nested mission
 * list.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerEventMissionRewardGet : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestEventMissionRewardGet request_;
		public SimSeqDummyServerEventMissionRewardGet(SimSeqHttpRequestEventMissionRewardGet request) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var __json = new SimJsonEventMissionRewardGet();
			
			Done(__json);
		}
	}
}
