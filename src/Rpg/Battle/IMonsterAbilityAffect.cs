using UnityEngine;

namespace Rpg.Battle
{
    //--
    //-- アビリティ効果タイプのインターフェース
    //--
    public interface IMonsterAbilityAffect
    {
        //==================================
        // リセット
        //==================================
        void Reset();

        //==================================
        // 効果の発動
        //==================================
        void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue,
                    MonsterAbilityBehaviour ability);
    }
}
