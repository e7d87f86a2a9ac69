/*
 * Walks the surviving hunters forward off the stage when moving to the next phase, then waits half
 * a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// フェイズ移行演出用 シーケンスクラス
        /// </summary>
        public class MoveStageSequence : MicroThread
        {
            public MoveStageSequence(BattleMaster battleMaster)
            {
                task = Build(battleMaster);
            }

            /// <summary>
            /// フェイズ移行中シーケンス
            /// </summary>
            /// <param name="battleMaster"></param>
            private IEnumerator Build(BattleMaster battleMaster)
            {
                // ハンターが前に進んで退場する演出
                int leaderId = -1;
                // Hunters are handled in rank order. The first alive hunter starts at once and the
                // rest start 0.3 seconds later. leaderId only marks that the first alive hunter
                // has been found.
                foreach (Hunter hunter in battleMaster.HunterRankList) {
                    if (hunter.Status.IsAlive) {
                        // 先頭ハンター以降は先頭ハンター移動時と重複しないように
                        // タイミングをずらして移動
                        float delayTime = 0.3f;
                        if (leaderId < 0) {
                            delayTime = 0.0f;
                            leaderId = hunter.Id;
                        }
                        Transform root = hunter.View.transform;
                        // Each hunter moves five units along z from its current position.
                        hunter.MoveRound(battleMaster, root.position, root.position + new Vector3(0.0f, 0.0f, 5.0f), delayTime);
                    }
                }
                float startTime = Time.time;
                // The sequence ends after 0.5 seconds of Time.time and does not wait for the moves
                // to finish.
                while ((Time.time - startTime) < 0.5f) {
                    yield return null;
                }
            }

        }
    }
}
