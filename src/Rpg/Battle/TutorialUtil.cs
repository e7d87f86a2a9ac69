/*
 * Decides from the quest ID whether a quest is a tutorial and maps tutorial quests to scenario
 * IDs. The parameterless check reads the current battle's quest ID.
 */
using UnityEngine;

namespace Rpg.Battle
{
	public class TutorialUtil
	{
		public TutorialUtil()
		{
		}

        /// <summary>
        /// チュートリアルかどうか
        /// </summary>
        public static bool IsTutorial()
        {
            // フロー起動時はスキップ
            if (Simulation.SimParamManager.battleParameter == null)
            {
                // Without battle parameters or battle data there is no quest, so the battle is not
                // treated as a tutorial.
                return false;
            }

            if (Simulation.SimParamManager.battleParameter.battleData == null)
            {
                return false;
            }
            
            return IsTutorial(Simulation.SimParamManager.battleParameter.battleData.questId);
        }

        /// <summary>
        /// チュートリアルかどうか
        /// questId
        /// </summary>
        public static bool IsTutorial(int questId)
        {
            //questIdが１～９までならチュートリアル
            return questId >= 1 && questId <= 9;
        }

        /// <summary>
		/// チュートリアルシナリオID
		/// </summary>
        public static int GetScenarioId(int questId)
        {
            if (IsTutorial(questId))
            {
                // Example: quest 5 gives 900005, while quest 0 or 10 gives -1.
                return 900000 + questId;
            }
            else
            {
                return -1;
            }
		}
	}
}
