/*
 * Owns a monster's ability groups and resets them all at once; Groups hands out the internal array
 * itself rather than a copy.
 */
using UnityEngine;

using Rpg.Battle.Ability;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    //--
    //--　アビリティグループの管理
    //--　arg: monster profile
    //--
    public class MonsterAbilitySet
    {
        //=========================================
        // member
        //=========================================
        private MonsterAbilityGroup[] abilityGroups = null;

        //=========================================
        // プロパティ取得
        //=========================================
        public MonsterAbilityGroup[] Groups { get { return abilityGroups; } }

        //=========================================
        // コンストラクタ
        //=========================================
        public MonsterAbilitySet(MonsterProfile profile)
        {
            // The profile argument is not read here. The set starts as an empty array, so Groups
            // returns a zero-length array rather than null, and Reset does nothing.
            abilityGroups = new MonsterAbilityGroup[0];
        }

        //=========================================
        // リセット
        //=========================================
        public void Reset()
        {
            //-- アビリティをリセット
            foreach (var group in abilityGroups)
            {
                // Delegates to each group, which in turn resets every one of its abilities.
                group.Reset();
            }
        }
    }
}
