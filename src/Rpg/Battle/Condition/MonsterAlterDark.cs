/*
 * Sets the monster's alternate attribute to Dark while active and redraws the attribute icon from
 * monster.Attribute. When the condition ends, the alternate attribute returns to None. The icon
 * then shows the monster's own attribute if IsAttributeChanged is true, or no attribute otherwise.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAlterDark : MonsterBase
	{
		//--------------------------------------------
		public MonsterAlterDark() : base( Monster.ConditionFactor.AlterDark, false, "CONDITION_ALTER_DARK" ) {}
		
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
			monster.AlterAttribute = (int)Data.MonsterData.Attribute.Dark;
			monster.View.ShowAttrIcon( monster.Attribute );
		}
	}
}
