/*
 * Runs the battle: on its first step it puts every player and enemy unit into the Idle state, and
 * on each later step checks whether either side has been wiped out. Players are checked before
 * enemies, so if both sides reach zero life together the result is a loss.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgSeqBattle : DRAROTEC.SysSequenceBase
    {
        public RpgSeqBattle() : base() { }
        protected override void OnDestroy() { base.OnDestroy(); }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            switch (phase)
            {
            case 0:
                foreach(var p in RpgUnitManager.players) {
                    p.stateMachine.ChangeState(RpgUnitStateType.Idle);
                }
                foreach(var p in RpgUnitManager.enemies) {
                    p.stateMachine.ChangeState(RpgUnitStateType.Idle);
                }
				phase++; break;
            case 1:
                Supervise();
                break;
            }
        }
        /// <summary>
        /// Finishes with Lose when no player has life above zero, otherwise with Win when no enemy
        /// has. If neither happens it returns, and the check repeats on the next step. An empty
        /// player list counts as all dead.
        /// </summary>
        private void Supervise()
        {
            bool isLoop = false;
            foreach(var p in RpgUnitManager.players) {
                if(p.param.currentLife > 0) {
                    isLoop = true;
                }
            }
            if(isLoop == false) {
                Done(RpgBattleResult.Lose);
                return;
            }
            isLoop = false;
            foreach(var p in RpgUnitManager.enemies) {
                if(p.param.currentLife > 0) {
                    isLoop = true;
                }
            }
            if(isLoop == false) {
                Done(RpgBattleResult.Win);
                return;
            }
        }
        #endregion
    }
}
