/*
 * Answers the equip list request locally: cmdEntry passes Done a new SimJsonEquipList with default
 * values, meaning zero codes and an empty message and array.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerEquipList : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestEquipList request_;
		public SimSeqDummyServerEquipList(SimSeqHttpRequestEquipList request) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var __json = new SimJsonEquipList();
			
			Done(__json);
		}
	}
}
