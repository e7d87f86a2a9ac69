/*
 * Stands in for the shop purchase server. On entry it finishes at once with a new SimJsonShopBuy,
 * so every number is 0 and every string is empty.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqDummyServerShopBuy : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestShopBuy request_;
		
		public SimSeqDummyServerShopBuy(SimSeqHttpRequestShopBuy request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonShopBuy jsonData = new SimJsonShopBuy();
			Done(jsonData);
		}
	}
}
