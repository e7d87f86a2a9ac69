/*
 * Plays an action as a sequential motion: entry sets the monster's capability to Attack and starts
 * the clip chain, each update advances it, and once the final clip stops the monster returns to
 * "OnIdle".
 */
namespace Rpg.Battle.State
{
    public class SpawnPawnState:MonsterStateBase
    {
        public void OnSpawnPawnEnter(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            MonsterStatus monsterStatus = monster.Status;
            monsterStatus.NowCapability = MonsterStatus.Capability.Attack;

            this.InitSequentialMotion(battleMaster, monster, actionParam);
        }

        public void OnSpawnPawn(BattleMaster battleMaster, Monster monster, Simulation.SimJsonMonsterActionParamData actionParam)
        {
            bool isActive = this.PlaySequentialMotion(battleMaster, monster, actionParam);
            if (isActive == false)
            {
                monster.SetState(battleMaster, "OnIdle");
            }
        }
    }
}
