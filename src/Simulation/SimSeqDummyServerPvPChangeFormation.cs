/*
 * cmdEntry answers the formation change request with a new SimJsonPvPChangeFormation left at its
 * defaults (res and stat 0, empty msg and formation array) and passes it to Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerPvPChangeFormation : SimSeqHttpDummyServerBase 
	{
		SimSeqHttpRequestPvPChangeFormation request_;

		public SimSeqDummyServerPvPChangeFormation( SimSeqHttpRequestPvPChangeFormation request )
		{
			request_ = request;
		}
		
		protected override void cmdEntry()
		{
			var data = new SimJsonPvPChangeFormation();
			Done(data);
		}
		
	}
}
