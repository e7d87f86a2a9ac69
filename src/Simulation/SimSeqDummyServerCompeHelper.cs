/*
 * Answers the helper request locally by passing Done a default SimJsonCompeHelper, so res and stat
 * are 0, msg is empty and helper is an empty array.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerCompeHelper : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestCompeHelper request_;

		public SimSeqDummyServerCompeHelper( SimSeqHttpRequestCompeHelper request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonCompeHelper json = new SimJsonCompeHelper();

			Done( json );
		}
	}
}
