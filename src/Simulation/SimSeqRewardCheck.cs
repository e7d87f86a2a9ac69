/*
 * Finishes at once: in phase 0 it calls Done with no other work, so the sequence completes on its
 * first step.
 */
namespace Simulation
{
	//======================================================
	/**
	 */
	public class SimSeqRewardCheck : DRAROTEC.SysSequenceBase
	{
		//------------------------------------------------------
		/** Constructor.
		*/
		public SimSeqRewardCheck()
		{
		}

		//------------------------------------------------------
		/**
		*/
		protected override void OnDestroy()
		{
		}

		//------------------------------------------------------
		/**
		*/
		protected override void cmdEntry()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				Done();
				break;
			}
		}
	}
}
