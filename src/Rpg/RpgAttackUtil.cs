/*
 * Builds an attack state parameter for a unit by picking a biattack and its targets at random.
 * CreateRandomAttack chooses a button through GetRandomButtonNo when none is given, finds the
 * matching biattack, targets the opposing side and narrows single-range attacks to one unit.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Rpg
{
	public class RpgAttackUtil
	{
		static System.Func<RpgUnit, int> tp;
		public static RpgUnitStateAttackParam CreateRandomAttack( RpgUnit attackUnit, int buttonNo = 0, int grade = 0 )
		{
			// buttonNo 0 means choose at random. Null is returned when no button or biattack is
			// found, when the unit is neither player nor enemy, or when the opposing list is
			// empty.
			if( buttonNo == 0 ) {
				buttonNo = GetRandomButtonNo( attackUnit );
				if( SysDebug.Verify( buttonNo != 0,
					"buttonNo not found. unitId {0}",
					attackUnit.unitId ) == false ) {
					return null;
				}
			}
			RpgUnitBiattackParam param = System.Array.Find<RpgUnitBiattackParam>(
				attackUnit.param.biattackParamArray.biattacks,
				( RpgUnitBiattackParam p ) => { return p.buttonNo == buttonNo; } );
			if( SysDebug.VerifyNotNull( param,
				"buttonNo {0} not found. unitId {1}",
				buttonNo,
				attackUnit.unitId ) == false ) {
				return null;
			}

			// レンジ選択.
			RpgUnit[] targetUnits = null;
			switch( attackUnit.param.type ) {
			case RpgUnitType.Enemy:
				targetUnits = RpgUnitManager.players;
				break;
			case RpgUnitType.Player:
				targetUnits = RpgUnitManager.enemies;
				break;
			default:
				SysDebug.LogError( "Invalid Unit Type" );
				return null;
			}
			// 攻撃対象がいない場合はreturn.
			if( targetUnits.Length == 0 ) {
				return null;
			}

			// レンジが１体ならターゲットを絞る.
			if( param.range == RpgUnitAttackRange.Single ) {
				RpgUnit targetUnit = null;
				float num = 0.0f;
				foreach( RpgUnit unit in targetUnits ) {
					if( ( unit.param.capable & RpgActivityCapable.NonTarget ) != 0 ) {
						// NonTarget状態のユニットは対象にならない.
						continue;
					}
					// The k-th eligible unit replaces the pick with probability 1/k, so each is
					// equally likely. NonTarget units are skipped. The last attacked unit is kept
					// only when it is the sole eligible unit, and with none left the target list
					// is empty.
					if( unit.unitId != attackUnit.param.lastAttackUnitId ) {
						num += 1.0f;
						if( UnityEngine.Random.value <= 1.0f / num ) {
							targetUnit = unit;
						}
					} else {
						if( targetUnit == null ) {
							targetUnit = unit;
						}
					}
				}
				if( targetUnit == null ) {
					targetUnits = new RpgUnit[0];
				} else {
					targetUnits = new RpgUnit[]{ targetUnit };
				}
			}

			return new RpgUnitStateAttackParam() {
				targetUnitIds = targetUnits.Select<RpgUnit, int>( ( RpgUnit p ) => { return p.unitId; } ).ToArray(),
				attackNo = param.attackNo,
				grade = grade
			};
		}

		public static int GetRandomButtonNo( RpgUnit attackUnit )
		{
			int buttonNo = 0;
			float num = 0.0f;

			RpgUnitBiattackParamArray bapArray = attackUnit.param.biattackParamArray;
			foreach( RpgUnitBiattackParam p in bapArray.biattacks ) {
				if( p.buttonNo <= 0 ) {
					continue;
				}
				num += 1.0f;
				// The same 1/k pick runs over positive button numbers, so buttons 1, 2 and 3 are
				// each chosen with chance 1/3. The method returns 0 when there is no positive
				// button.
				if( UnityEngine.Random.value < 1.0f / num ) {
					buttonNo = p.buttonNo;
				}
			}

			return buttonNo;
		}
	}
}
