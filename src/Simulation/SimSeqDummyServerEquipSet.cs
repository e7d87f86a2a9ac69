/*
 * Answers the equip set request locally: cmdEntry passes Done a new SimJsonEquipSet with zero
 * codes, an empty message and a zero next tutorial id.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerEquipSet : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestEquipSet request_;
		public SimSeqDummyServerEquipSet(SimSeqHttpRequestEquipSet request) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var __json = new SimJsonEquipSet();
			
			Done(__json);
		}
	}
}
