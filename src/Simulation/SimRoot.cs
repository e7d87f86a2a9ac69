/*
 * Starts the simulation's top-level sequence from Update: phase 0 chooses a sequence, phase 1
 * waits each frame for its request to finish, then destroys it and stays idle in phase 2.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimRoot : MonoBehaviour
	{
		private int			phase_;
		private SysSequenceBase	root_;

		void OnDestroy()
		{
			if (root_ != null)
			{
				root_.Destroy();
				root_ = null;
			}
		}

		void Update()
		{
			switch(phase_)
			{
				case 0:
					phase_	= 0;
					Time.timeScale = 1.0f;

					if(SimParamManager.jsonLoginData!=null) {
						// A nextTutorialId of 1 chooses SimSeqFirstBattle; any other value, or
						// missing login data, chooses SimSeqRoot.
						if(SimParamManager.jsonLoginData.nextTutorialId == 1 ) {
							root_ = new SimSeqFirstBattle();
						}
						else {
							root_ = new SimSeqRoot();
						}
					}
					else {
						root_ = new SimSeqRoot();
					}
				goto case 1;

				case 1:
					phase_	= 1;
					if( root_.request.isDone == false )
					{
						return;
					}
					root_.Destroy();
					root_ = null;
				goto case 2;
				
				case 2:
					phase_	= 2;
				break;
			}
		}
	}
}
