/*
 * Activation switches the monster's alternate attribute to Light and refreshes the icon from
 * monster.Attribute. Deactivation puts the alternate attribute back to None. The icon then shows
 * monster.Attribute only when IsAttributeChanged holds, and the None attribute in every other
 * case.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAlterLight : MonsterBase
	{
		//--------------------------------------------
		public MonsterAlterLight() : base( Monster.ConditionFactor.AlterLight, false, "CONDITION_ALTER_LIGHT" ) {}
		
		//--------------------------------------------
		protected override void OnInactivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			monster.AlterAttribute = (int)Data.MonsterData.Attribute.None;

			// 属性状態に応じてアイコン更新
			monster.View.ShowAttrIcon( monster.IsAttributeChanged ? monster.Attribute : (int)Data.MonsterData.Attribute.None );
		}

		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			monster.AlterAttribute = (int)Data.MonsterData.Attribute.Light;

			monster.View.ShowAttrIcon( monster.Attribute );
		}
	}
}
