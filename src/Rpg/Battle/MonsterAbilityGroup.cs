/*
 * Names a group of monster abilities and resets them together; the array passed in is kept as
 * given, not copied.
 */
using UnityEngine;

using Rpg.Battle.Data;

namespace Rpg.Battle
{
    //--
    //--　アビリティグループ
    //--　
    //--　arg: group name
    //--　arg: ability array
    //--
    public class MonsterAbilityGroup
    {
        //=========================================
        // プロパティ取得
        //=========================================
        public string                  Name          { get; private set; }
        /// <summary>
        /// This is the same array instance the constructor received, so changes the caller makes to
        /// its elements show up here.
        /// </summary>
        public MonsterAbilityBehaviour[] Abilities   { get; private set; }

        //=========================================
        // コンストラクタ
        //=========================================
        public MonsterAbilityGroup(string name, MonsterAbilityBehaviour[] abilities)
        {
            Name      = name;
            Abilities = abilities;
        }

        //=========================================
        // リセット
        //=========================================
        public void Reset()
        {
            //-- アビリティをリセット
            foreach (var ability in Abilities)
            {
                // Resets each ability in array order; Abilities must not be null, or the foreach
                // throws.
                ability.Reset();
            }
        }
    }
}
