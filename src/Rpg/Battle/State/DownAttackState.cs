/*
 * Picks one follow-up action at random, weighted, while a monster is down and queues it as a
 * command. Actions are registered with AddAction, and OnDownEnter re-arms the choice each time the
 * monster goes down. OnDown makes the pick at most once per down, and only where
 * Status.IsResponsible is true.
 */
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rpg.Battle.State
{
    public class DownAttackState
    {
        private List<Tuple<int, int>> actionList = new List<Tuple<int, int>>();
        private int[] rates;
        private bool isDirty;

        public void AddAction( int actionType, int actionRate )
        {
            actionList.Add( new Tuple<int, int>( actionType, actionRate ) );
        }

        public void OnDownEnter(BattleMaster battleMaster, Monster monster )
        {
            var status = monster.Status;
            status.NowCapability = MonsterStatus.Capability.TargetArmor;

            // Re-arms OnDown so that each new down makes one pick.
            isDirty = false;
        }

        public void OnDown(BattleMaster battleMaster, Monster monster )
        {
            if ( isDirty == false && monster.Status.IsResponsible == true )
            {
                isDirty = true;

                // The weight array is rebuilt only when it is null or shorter than the list. For
                // example, (A, 30) and (B, 70) give weights {30, 70}.
                if ( rates == null || rates.Length < actionList.Count )
                {
                    rates = actionList.Select( p => p.Value2 ).ToArray();
                }

                int index = battleMaster.Judgment.SelectWithRoulette( rates );

                var cmd = battleMaster.Enqueue<MonsterDownAttack>();
                cmd.Id = monster.Id;
                // A negative index from the roulette leads to action 0 instead of an out-of-range
                // list lookup.
                cmd.Action = (index >= 0) ? actionList[index].Value1 : 0;
            }
        }
    }
}
