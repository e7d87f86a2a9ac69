/*
 * cmdEntry answers the battle parameter request with a new SimJsonPvPBattleParameter left at its
 * defaults (res, stat and cp 0, empty msg) and passes it to Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerPvPBattleParameter : SimSeqHttpDummyServerBase 
	{
		SimSeqHttpRequestPvPBattleParameter request_;

		public SimSeqDummyServerPvPBattleParameter( SimSeqHttpRequestPvPBattleParameter request )
		{
			request_ = request;
		}
		
		protected override void cmdEntry()
		{
			var data = new SimJsonPvPBattleParameter();
			Done(data);
		}
		
	}
}
