/*
 * Answers the battle parameter request locally: cmdEntry passes a default
 * SimJsonCompeMultiBattleParameter to Done, so res and stat are 0 and all arrays are empty.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerCompeMultiBattleParameter : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCompeMultiBattleParameter request_;

		public SimSeqDummyServerCompeMultiBattleParameter(SimSeqHttpRequestCompeMultiBattleParameter request)
		{
			request_ = request;
		}

		protected override void cmdEntry(){
			var json=new SimJsonCompeMultiBattleParameter();
			Done(json);
		}
	}
}
