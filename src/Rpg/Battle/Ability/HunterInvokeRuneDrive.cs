/*
 * Queues rune drive commands when the ability's rate roll succeeds, and only for a hunter whose
 * status is responsible. A normal attack enqueues a single InvokeRuneDrive for each success.
 * During a special dagger attack, successes are buffered per hunter in a static dictionary and
 * sent in batches of four as InvokeRuneDriveMulti. ForceAffect drains whatever is still buffered,
 * so it must run for leftover values to be queued at all.
 */
using DRAROTEC;
using System.Linq;
using System.Collections.Generic;
using Rpg.Battle.Command;
using Rpg.Battle.State;

namespace Rpg.Battle.Ability
{
    public class HunterInvokeRuneDrive : IHunterAbilityAffect
    {
        public HunterInvokeRuneDrive()
        {
        }

        /// <summary>
        /// The buffer is shared across all instances and keyed by hunter Id, and Reset does not
        /// clear it. Only ForceAffect empties a hunter's list, and it leaves the key in place.
        /// </summary>
        static Dictionary<int, List<int>> multiRuneDriveDict = new Dictionary<int, List<int>>();

        public void Reset()
        {
        }

        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            if (hunter.Status.IsResponsible)
            {
                var baseData = ability.BaseData;
                int rate = baseData.affectRate;

                NeoDaggerAttackState curState = hunter.GetComponent<NeoDaggerAttackState>();

                // A special attack rolls twice; a missing NeoDaggerAttackState counts as a normal
                // attack with one roll.
                bool isSpAttack = curState != null ? curState.IsSpAttack : false;
                int count = isSpAttack ? 2 : 1;

                for (int i = 0; i < count; ++i)
                {
                    // A rate of exactly 100 skips the roulette call, so no roll is consumed.
                    if (rate == 100 || battleMaster.Judgment.DecideWithRoulette(rate))
                    {

                        if (isSpAttack)
                        {
                            if (multiRuneDriveDict.ContainsKey(hunter.Id))
                            {
                                var list = multiRuneDriveDict[hunter.Id];
                                list.Add(effectValue);
                                SysDebug.Log("add to multiRuneDrive now Count:" + list.Count);
                                // Each add is followed by this check, so the list never holds four
                                // or more entries between calls. For example, with three buffered,
                                // two successes enqueue the first four values, then start the list
                                // again with the fifth.
                                if (list.Count >= 4)
                                {
                                    SysDebug.Log("multiRuneDrive list.Count>="+ 4 +" so do runeDrive");
                                    int[] array = list.Take(4).ToArray();
                                    var invokeRuneDrive = battleMaster.Enqueue<InvokeRuneDriveMulti>();
                                    invokeRuneDrive.SetParam(hunter.Id, array);
                                    var nextList = list.Skip(4).ToList();
                                    multiRuneDriveDict[hunter.Id] = nextList;
                                }
                            }
                            else
                            {
                                // A hunter's first buffered value creates its list; with only one
                                // entry, no batch check is needed.
                                var list = new List<int>();
                                list.Add(effectValue);
                                multiRuneDriveDict.Add(hunter.Id, list);
                                SysDebug.Log("add to multiRuneDrive now Count:" + list.Count);
                            }
                        }
                        else
                        {
                            var invokeRuneDrive = battleMaster.Enqueue<InvokeRuneDrive>();
                            invokeRuneDrive.InvokerId = hunter.Id;
                            invokeRuneDrive.GearBurstId = effectValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the buffer in full groups of four, then any smaller remainder as a final batch, in
        /// buffered order. Since Affect keeps lists below four, usually only the remainder batch is
        /// sent; an empty list enqueues nothing.
        /// </summary>
        public static void ForceAffect(BattleMaster battleMaster, Hunter hunter)
        {
            if (!multiRuneDriveDict.ContainsKey(hunter.Id))
                return;
            var list = new List<int>();
            var queue = new Queue<int>(multiRuneDriveDict[hunter.Id]);
            while (queue.Count > 0)
            {
                list.Add(queue.Dequeue());
                if (list.Count == 4)
                {
                    int[] array = list.ToArray();
                    var invokeRuneDrive = battleMaster.Enqueue<InvokeRuneDriveMulti>();
                    invokeRuneDrive.SetParam(hunter.Id, array);
                    list = new List<int>();
                }
            }
            SysDebug.Log("ForceAffect multiRuneDrive Count:" + list.Count);
            if (list.Count > 0)
            {
                int[] array = list.ToArray();
                var invokeRuneDrive = battleMaster.Enqueue<InvokeRuneDriveMulti>();
                invokeRuneDrive.SetParam(hunter.Id, array);
            }

            // Clears the list in place rather than removing the key, so later Affect calls append
            // to the same list.
            multiRuneDriveDict[hunter.Id].Clear();
        }
    }
}
