using UnityEngine;

using Rpg.Battle.Data;
using Rpg.Battle.Ability;

namespace Rpg.Battle
{
    //--
    //--　モンスターアビリティ
    //--
    public class MonsterAbilityBehaviour
    {
        //=============================================
        // Function
        //=============================================
        //-- コンストラクタ
        public MonsterAbilityBehaviour()
        {

        }

        //-- アビリティをリセット
        public void Reset()
        {

        }
    }
}
