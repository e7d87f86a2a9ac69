/*
 * Shows the failure result. After two seconds it creates the failure view and plays its sound,
 * then holds for up to four seconds.
 */
using UnityEngine;
using System.Collections;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// 冒険失敗演出用 シーケンスクラス
        /// </summary>
        public class ResultFailureSequence : MicroThread
        {
            public ResultFailureSequence(BattleMaster battleMaster)
            {
                task = Build(battleMaster);
            }

            private IEnumerator Build(BattleMaster battleMaster)
            {
                float startTime = Time.time;
                // 一定時間経過後
                while (Time.time - startTime < 2.0f) {
                    yield return null;
                }

                ResultFailureView.Create();

                // 戦闘失敗SE
                DRAROTEC.SysAudioPlayer.PlaySE("se_battle_failure01");

                // ボタンを押すまでしばらく固定する
                float endTime = Time.time + 4.0f;
                while (Time.time < endTime) {
                    // Input.anyKey is true while any key or mouse button is held, so a press ends
                    // the hold early.
                    if (Input.anyKey) break;
                    yield return null;
                }
            }
        }
    }
}
