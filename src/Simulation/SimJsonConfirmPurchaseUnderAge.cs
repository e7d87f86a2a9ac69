/*
 * Plain data holder for an under-age purchase confirmation; every string field starts empty.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonConfirmPurchaseUnderAge
	{
		public int res;
		public string msg = String.Empty;
		public int stat;
		public string item_id = String.Empty;
		public string uniq_id = String.Empty;
	}

}
