/*
 * Sets up the two ranking round tab buttons.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIPvpRankingTab : MonoBehaviour
	{

        // inspector
        [SerializeField]
        private SimUIButton _buttonNow;
        [SerializeField]
        private SimUIButton _buttonLast;

        // property
        public SimUIButton buttonNow { get { return _buttonNow; } }
        public SimUIButton buttonLast { get { return _buttonLast; } }
        
        // public method
        public void Setup(SimPvpRankingRound round = SimPvpRankingRound.Now)
        {
            // The tab for the round already shown is disabled and the other is enabled; button
            // numbers 0 and 1 identify the Now and Last tabs.
            buttonNow.isEnable = !(round == SimPvpRankingRound.Now);
            buttonNow.buttonNo = 0;
            buttonLast.isEnable = !(round == SimPvpRankingRound.Last);
            buttonLast.buttonNo = 1;
        }
    }
}
