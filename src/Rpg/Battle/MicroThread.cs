/*
 * Base for sequences that keep a coroutine in task and run one step of it per Execute call.
 */
using System.Collections;
using System.Collections.Generic;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// マイクロスレッド処理クラス
        /// </summary>
        public class MicroThread
        {
            protected IEnumerator task;
            public MicroThread() { }

            public bool IsDone { get; private set; }
            /// <summary>
            /// Returns true while steps remain. A null or finished task sets IsDone, and later
            /// calls return false.
            /// </summary>
            public bool Execute()
            {
                if (IsDone) return false;
                IsDone = (task == null) || !task.MoveNext();
                return !IsDone;
            }
        }
    }
}
