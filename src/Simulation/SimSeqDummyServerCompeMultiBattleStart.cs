/*
 * Answers the battle start request locally: cmdEntry passes Done a default
 * SimJsonCompeMultiBattleStart, so msHost is empty and msPort is 0.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerCompeMultiBattleStart : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCompeMultiBattleStart request_;

		public SimSeqDummyServerCompeMultiBattleStart(SimSeqHttpRequestCompeMultiBattleStart request)
		{
			request_ = request;
		}

		protected override void cmdEntry(){
			var json=new SimJsonCompeMultiBattleStart();
			Done(json);
		}
	}
}
