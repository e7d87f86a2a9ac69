/*
 * Extension method that safely picks a monster action's hit info by index. It returns null instead
 * of reading past the array.
 */
using UnityEngine;
using Rpg.Battle;
using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Data {
	// 注意：
	// 上のusing句ではなく、この下に【何も書かないこと】！
	// この場所に記述されたusing句はエクスポートで出力されません

public static class OrderAttackDataExtensions
{
    public static SimJsonMonsterAttackHitInfo GetHitInfo(this SimJsonMonsterActionParamData actionParam, int index)
    {
        // An index equal to or beyond hitInfos.Length yields null. With three entries, index 3
        // returns null.
        return index < actionParam.hitInfos.Length ? actionParam.hitInfos[index] : null;
    }
}

}// SEND
