/*
 * Starts the tutorial scenario for a quest as a sequence step, or finishes straight away when the
 * quest is not a tutorial.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
    /// <summary>
    /// バトルシナリオシーケンスクラス
    /// </summary>
    public class TutorialScenarioSequence : SysSequenceBase
    {
        // ========================================
        BattleMaster battleMaster_ = null;
        int questId_ = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TutorialScenarioSequence(BattleMaster battleMaster, int questId) : base()
        {
            battleMaster_ = battleMaster;
			questId_ = questId;
        }

        /// <summary>
        /// 開始コマンド
        /// </summary>
        protected override void cmdEntry()
        {
            int scenarioId = TutorialUtil.GetScenarioId(questId_);
            // GetScenarioId returns -1 for a non-tutorial quest, so Done runs with no scenario.
            // Quest 3 gives 900003.
            if( scenarioId >= 0 )
            {
                //SimSeqScenario.cs SimScenarioManager.cs SimScenarioExecuter.cs SimScenarioProcedure.cs
                var seqScenario = new SimSeqScenario( scenarioId );
                // The procedure is top-level because isSubroutine defaults to false, so destroying
                // it clears every tutorial flag and resumes the battle.
                seqScenario.AddProcedure( new TutorialScenarioProcedure( seqScenario.executer , battleMaster_ ) );
				seqScenario.executer.bgmDontRestore = true; 
                
				WaitSequence(seqScenario);
			}
            Done();
        }
    }
} // namespace Rpg.Battle
