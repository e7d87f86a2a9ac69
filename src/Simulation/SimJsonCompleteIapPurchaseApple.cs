/*
 * Plain data holder for an Apple purchase-completion response; msg starts empty and cp_result as a
 * new object.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompleteIapPurchaseApple
	{
		public int res;
		public string msg = String.Empty;
		public int stat;
		public SimJsonCpPurchaseResult cp_result = new SimJsonCpPurchaseResult();
		public int cp_destination;
	}

}
