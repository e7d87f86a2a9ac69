/*
 * Keeps the session's units in a dictionary keyed by unit id, plus separate player and enemy
 * lists, all reached through static members on the singleton instance. Each frame it updates every
 * unit, then applies and clears the queued attack results. testUnitInitialize_ fills the
 * collections from the base parameters, so it must run after OnSingletonAwake has created them.
 * testUnitSetupComponent_ then works on the units already registered.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg {

//【ユニットマネージャ】
public class RpgUnitManager : SysSingletonBase <RpgUnitManager> {

///--------------------------------------------------------------------------------
///インターフェース
static public RpgUnit	GetUnit( int unitId )
{
	RpgUnit unit;
	// An id with no unit returns null rather than throwing.
	if ( !instance.units_.TryGetValue(unitId, out unit) ) return null;
	return unit;
}

/// <summary>
/// Each read copies the list into a new array, so callers can't change the lists, but every access
/// allocates.
/// </summary>
static public RpgUnit[]	players		{ get { return instance.players_.ToArray(); } }
static public RpgUnit[]	enemies		{ get { return instance.enemies_.ToArray(); } }
static public List<RpgAttackResult> attackResults	{ get{return instance.attackResults_;} }

static public string Dump()
{
	string dump = string.Empty;
	dump += "=== Player\n";
	foreach( var unit in players ) {
		dump += unit.Dump() + "\n\n";
	}
	dump += "=== Enemy\n";
	foreach( var unit in enemies ) {
		dump += unit.Dump() + "\n\n";
	}
	return dump;
}

///--------------------------------------------------------------------------------
///protected
protected override void OnSingletonAwake()
{
	units_		= new Dictionary <int,RpgUnit> ();
	players_	= new List <RpgUnit> ();
	enemies_	= new List <RpgUnit> ();
}

protected override void OnSingletonDestroy()
{
	// Units are destroyed through the two lists; the id dictionary itself is left as it is.
	foreach( var unit in players_ ) unit.Destroy();
	foreach( var unit in enemies_ )	unit.Destroy();
}

///--------------------------------------------------------------------------------
///内部処理

///リストキー用ユニットID
private Dictionary <int,RpgUnit>	units_;
///プレイヤーリスト
private List <RpgUnit>	players_;

///エネミーリスト
private List <RpgUnit>	enemies_;

///攻撃結果リスト
private List<RpgAttackResult> attackResults_ = new List<RpgAttackResult>();

void Update()
{
	// Units update before attack results are applied, so results queued during these updates take
	// effect in this same call.
	foreach( var unit in units_ ) {
		unit.Value.Update();
	}

	//攻撃結果を処理する
	foreach( var result in attackResults_ ) {
		RpgAttackApply.Apply( result );
	}
	// Clearing after the loop means each queued result is applied exactly once.
	attackResults_.Clear();
}

///テストユニット初期化
public void	testUnitInitialize_()
{
	foreach( var param in RpgParamManager.baseParams )
	{
		if ( param.type == RpgUnitType.Enemy ) {
			// Only the enemy whose id matches the test enemy id chosen in difficulty selection is
			// created; every player entry is created.
			if ( param.unitId != RpgSeqSelectDifficulty.testEnemyUnitId ) continue;
			var unit = new RpgUnit();
			unit.Initialize( param.unitId );
			unit.stateMachine.ChangeState( RpgUnitStateType.Mock );
			unit.conditionControl.AddTrigger( new RpgUnitConditionTriggerAngryProto(unit) );	//怒り
			unit.conditionControl.AddTrigger( new RpgUnitConditionTriggerStruggle(unit) );	//もがく
			// Dictionary.Add throws if two parameter entries share a unit id.
			units_.Add   ( unit.unitId, unit );
			enemies_.Add ( unit );
		}
		else if ( param.type == RpgUnitType.Player ) {
			var unit = new RpgUnit();
			unit.Initialize( param.unitId );
			unit.stateMachine.ChangeState( RpgUnitStateType.Mock );
			units_.Add   ( unit.unitId, unit );
			players_.Add ( unit );
		}
	}
}

///テストユニットコンポーネントセットアップ
public void	testUnitSetupComponent_()
{
	// Reaches only units already in the dictionary, so it belongs after testUnitInitialize_.
	foreach( var unit in units_ ) {
		unit.Value.SetupComponent();
	}
}

} //class
} //namespace
