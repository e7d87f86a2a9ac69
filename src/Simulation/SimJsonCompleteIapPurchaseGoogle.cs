/*
 * Plain data holder for a Google purchase-completion response; msg starts empty and cp_result as a
 * new object.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompleteIapPurchaseGoogle
	{
		public int res;
		public string msg = String.Empty;
		public int stat;
		public SimJsonCpPurchaseResult cp_result = new SimJsonCpPurchaseResult();
		public int cp_destination;
	}

}
