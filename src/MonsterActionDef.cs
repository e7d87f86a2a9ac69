/// <summary>
/// Integer codes for monsters, held in several independent sets: action IDs, action functions,
/// subactions, judge types, judge conditions, judge place, judge check and monster property. Values
/// repeat across the sets, so 1 means ATTACK01, DOWNATTACK, WEAKPOINT, JUDGE_GUARD,
/// CONDITION_ACTIVE and more. As plain ints, the compiler does not stop one set's value being
/// passed where another's is expected.
/// </summary>
public class MonsterActionDef {
	/// <summary>
	/// Ordinary actions are 0 for idle and 1 to 50 for numbered attacks, where ATTACKnn equals nn.
	/// </summary>
	public	const	int	MONSTER_ACTION_IDLE				= 0;
	public	const	int	MONSTER_ACTION_ATTACK01			= 1;
	public	const	int	MONSTER_ACTION_ATTACK02			= 2;
	public	const	int	MONSTER_ACTION_ATTACK03			= 3;
	public	const	int	MONSTER_ACTION_ATTACK04			= 4;
	public	const	int	MONSTER_ACTION_ATTACK05			= 5;
	public	const	int	MONSTER_ACTION_ATTACK06			= 6;
	public	const	int	MONSTER_ACTION_ATTACK07			= 7;
	public	const	int	MONSTER_ACTION_ATTACK08			= 8;
	public	const	int	MONSTER_ACTION_ATTACK09			= 9;
	public	const	int	MONSTER_ACTION_ATTACK10			= 10;
	public	const	int	MONSTER_ACTION_ATTACK11			= 11;
	public	const	int	MONSTER_ACTION_ATTACK12			= 12;
	public	const	int	MONSTER_ACTION_ATTACK13			= 13;
	public	const	int	MONSTER_ACTION_ATTACK14			= 14;
	public	const	int	MONSTER_ACTION_ATTACK15			= 15;
	public	const	int	MONSTER_ACTION_ATTACK16			= 16;
	public	const	int	MONSTER_ACTION_ATTACK17			= 17;
	public	const	int	MONSTER_ACTION_ATTACK18			= 18;
	public	const	int	MONSTER_ACTION_ATTACK19			= 19;
	public	const	int	MONSTER_ACTION_ATTACK20			= 20;
	public	const	int	MONSTER_ACTION_ATTACK21			= 21;
	public	const	int	MONSTER_ACTION_ATTACK22			= 22;
	public	const	int	MONSTER_ACTION_ATTACK23			= 23;
	public	const	int	MONSTER_ACTION_ATTACK24			= 24;
	public	const	int	MONSTER_ACTION_ATTACK25			= 25;
	public	const	int	MONSTER_ACTION_ATTACK26			= 26;
	public	const	int	MONSTER_ACTION_ATTACK27			= 27;
	public	const	int	MONSTER_ACTION_ATTACK28			= 28;
	public	const	int	MONSTER_ACTION_ATTACK29			= 29;
	public	const	int	MONSTER_ACTION_ATTACK30			= 30;
	public	const	int	MONSTER_ACTION_ATTACK31			= 31;
	public	const	int	MONSTER_ACTION_ATTACK32			= 32;
	public	const	int	MONSTER_ACTION_ATTACK33			= 33;
	public	const	int	MONSTER_ACTION_ATTACK34			= 34;
	public	const	int	MONSTER_ACTION_ATTACK35			= 35;
	public	const	int	MONSTER_ACTION_ATTACK36			= 36;
	public	const	int	MONSTER_ACTION_ATTACK37			= 37;
	public	const	int	MONSTER_ACTION_ATTACK38			= 38;
	public	const	int	MONSTER_ACTION_ATTACK39			= 39;
	public	const	int	MONSTER_ACTION_ATTACK40			= 40;
	public	const	int	MONSTER_ACTION_ATTACK41			= 41;
	public	const	int	MONSTER_ACTION_ATTACK42			= 42;
	public	const	int	MONSTER_ACTION_ATTACK43			= 43;
	public	const	int	MONSTER_ACTION_ATTACK44			= 44;
	public	const	int	MONSTER_ACTION_ATTACK45			= 45;
	public	const	int	MONSTER_ACTION_ATTACK46			= 46;
	public	const	int	MONSTER_ACTION_ATTACK47			= 47;
	public	const	int	MONSTER_ACTION_ATTACK48			= 48;
	public	const	int	MONSTER_ACTION_ATTACK49			= 49;
	public	const	int	MONSTER_ACTION_ATTACK50			= 50;

	/// <summary>
	/// Special actions start at 1001, with no named constant from 51 to 1000, and run to 1008
	/// without gaps.
	/// </summary>
	public	const	int	MONSTER_ACTION_CAPTURE			= 1001;
	public	const	int	MONSTER_ACTION_CHILDGUARD		= 1002;
	public	const	int	MONSTER_ACTION_THROW_HUNTER		= 1003;
	public	const	int	MONSTER_ACTION_ALTER_ATTR		= 1004;
	public	const	int	MONSTER_ACTION_SPAWN_PAWN		= 1005;
	public	const	int	MONSTER_ACTION_THRUST_THUNDER	= 1006;
	public	const	int	MONSTER_ACTION_CAPTURE_SUCKER	= 1007;
	public	const	int	MONSTER_ACTION_SWALLOW_HUNTER	= 1008;

	/// <summary>
	/// From 1001 to 1008, each FUNC code has the same suffix and value as the special action above
	/// it; for example, both CAPTURE_SUCKER constants are 1007. FUNC_NONE at 0 and FUNC_DOWNATTACK
	/// at 1 have no such twin and share their numbers with IDLE and ATTACK01.
	/// </summary>
	public	const	int	MONSTER_ACTION_FUNC_NONE				= 0;
	public	const	int	MONSTER_ACTION_FUNC_DOWNATTACK			= 1;
	public	const	int	MONSTER_ACTION_FUNC_CAPTURE				= 1001;
	public	const	int	MONSTER_ACTION_FUNC_CHILDGUARD			= 1002;
	public	const	int	MONSTER_ACTION_FUNC_THROW_HUNTER		= 1003;
	public	const	int	MONSTER_ACTION_FUNC_ALTER_ATTR			= 1004;
	public	const	int	MONSTER_ACTION_FUNC_SPAWN_PAWN			= 1005;
	public	const	int	MONSTER_ACTION_FUNC_THRUST_THUNDER		= 1006;
	public	const	int	MONSTER_ACTION_FUNC_CAPTURE_SUCKER		= 1007;
	public	const	int	MONSTER_ACTION_FUNC_SWALLOW_HUNTER		= 1008;

	/// <summary>
	/// Subactions run 0 to 4, with 0 as NONE.
	/// </summary>
	public	const	int	MONSTER_SUBACTION_NONE					= 0;
	public	const	int	MONSTER_SUBACTION_WEAKPOINT				= 1;
	public	const	int	MONSTER_SUBACTION_TRAPPING				= 2;
	public	const	int	MONSTER_SUBACTION_COUNTER				= 3;
	public	const	int	MONSTER_SUBACTION_WEAKPOINT_CHANCE		= 4;

	/// <summary>
	/// Judge types run 0 to 4; each guard kind has a plain and an _ALL variant, GUARD at 1 and 2
	/// and JUST_GUARD at 3 and 4.
	/// </summary>
	public	const	int	MONSTER_ACTION_JUDGE_NONE					= 0;
	public	const	int	MONSTER_ACTION_JUDGE_GUARD					= 1;
	public	const	int	MONSTER_ACTION_JUDGE_GUARD_ALL				= 2;
	public	const	int	MONSTER_ACTION_JUDGE_JUST_GUARD				= 3;
	public	const	int	MONSTER_ACTION_JUDGE_JUST_GUARD_ALL			= 4;

	/// <summary>
	/// Conditions start at 1 with no zero entry, as do the place, check and property codes below.
	/// </summary>
	public	const	int	MONSTER_ACTION_JUDGE_CONDITION_ACTIVE		= 1;
	public	const	int	MONSTER_ACTION_JUDGE_CONDITION_DEACTIVE		= 2;

	public	const	int	MONSTER_ACTION_JUDGE_PLACE_ONGROUND			= 1;

	public	const	int	MONSTER_ACTION_JUDGE_CHECK					= 1;

	public	const	int	MONSTER_PROPERTY_ANTI_GEARBURST			= 1;

}
