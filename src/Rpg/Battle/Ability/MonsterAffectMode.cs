using UnityEngine;

using Rpg.Battle;
using Rpg.Battle.Ability;

namespace Rpg.Battle.Ability
{
    //--
    //-- 状態異常　モード系
    //--
    public class MonsterAffectMode : IMonsterAbilityAffect
    {
        //=============================================
        // Function
        //=============================================
        //-- constructor
        public MonsterAffectMode()
        {

        }

        //-- リセット
        public void Reset()
        {

        }

        //-- 状態異常
        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue,
                           MonsterAbilityBehaviour ability)
        {

        }

        //-- モードによる状態異常
        private void AffectMode(BattleMaster battleMaster, Hunter hunter, Monster monster, Monster.ModeFactor factor,
                               int roulette, int affectRate, int affectValue, int optionValue, float affectTime)
        {

        }
    }
}
