/*
 * Sequence that asks the Noah facade singleton to show its offer on its first entry, then finishes
 * with Done(1) on the next entry.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqNoahOffer : SysSequenceBase
	{
		public SimSeqNoahOffer () : base (new object[0]) {}

		protected override void cmdEntry ()
		{
			switch (phase) {
			case 0:
                SysSingletonBase<SysNoahFacade>.instance.Offer();
                ++phase;
                break;

            case 1:
                Done(1);
                break;
            }
		}
	}
}
