/*
 * Answers the battle result request locally: cmdEntry passes Done a default
 * SimJsonCompeMultiBattleResult whose header is 0/empty and whose nested results are fresh
 * objects.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerCompeMultiBattleResult : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCompeMultiBattleResult request_;

		public SimSeqDummyServerCompeMultiBattleResult(SimSeqHttpRequestCompeMultiBattleResult request)
		{
			request_ = request;
		}

		protected override void cmdEntry(){
			var json=new SimJsonCompeMultiBattleResult();
			Done(json);
		}
	}
}
