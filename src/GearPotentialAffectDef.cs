/// <summary>
/// Integer codes for gear potential effects, numbered 0 through 28 without gaps, with NONE at 0 and
/// MAX one past the last code. They are plain int constants rather than an enum, so any int
/// converts freely and callers must keep values inside 0 to MAX themselves.
/// </summary>
public class GearPotentialAffectDef{
	public	const	int	GEAR_POTENTIAL_AFFECT_NONE					= 0;
	public	const	int	GEAR_POTENTIAL_AFFECT_SHRINK_RATE			= 1;
	public	const	int	GEAR_POTENTIAL_AFFECT_GEAR_BURST_GAUGE			= 2;
	public	const	int	GEAR_POTENTIAL_AFFECT_DEFENCE					= 3;
	public	const	int	GEAR_POTENTIAL_AFFECT_DMGREDU					= 4;
	public	const	int	GEAR_POTENTIAL_AFFECT_STUN_GAUGE						= 5;
	public	const	int	GEAR_POTENTIAL_AFFECT_HEART							= 6;
	public	const	int	GEAR_POTENTIAL_AFFECT_COMBO_LIMIT_BREAK							= 7;
	public	const	int	GEAR_POTENTIAL_AFFECT_BURN_EXTEND_TIME							= 8;
	public	const	int	GEAR_POTENTIAL_AFFECT_FROSTBITE_EXTEND_TIME					= 9;
	public	const	int	GEAR_POTENTIAL_AFFECT_TANGLE_EXTEND_TIME						= 10;
	public	const	int	GEAR_POTENTIAL_AFFECT_JUST_GUARD_EXTEND_TIME					= 11;
	public	const	int	GEAR_POTENTIAL_AFFECT_DAMAGE_CAP					= 12;
	public	const	int	GEAR_POTENTIAL_AFFECT_ENCHANT						= 13;
	public	const	int	GEAR_POTENTIAL_AFFECT_HEAL							= 14;
	/// <summary>
	/// Status rates run 15 to 23 in the order poison, blind, stun, sleep, flames, freeze, bind,
	/// shock, weak. That differs from the tolerance order in MonsterPassiveAffectDef, so no fixed
	/// offset maps one set onto the other.
	/// </summary>
	public	const	int	GEAR_POTENTIAL_AFFECT_POISON_RATE					= 15;
	public	const	int	GEAR_POTENTIAL_AFFECT_BLIND_RATE						= 16;
	public	const	int	GEAR_POTENTIAL_AFFECT_STUN_RATE						= 17;
	public	const	int	GEAR_POTENTIAL_AFFECT_SLEEP_RATE						= 18;
	public	const	int	GEAR_POTENTIAL_AFFECT_FLAMES_RATE						= 19;
	public	const	int	GEAR_POTENTIAL_AFFECT_FREEZE_RATE						= 20;
	public	const	int	GEAR_POTENTIAL_AFFECT_BIND_RATE						= 21;
	public	const	int	GEAR_POTENTIAL_AFFECT_SHOCK_RATE						= 22;
	public	const	int	GEAR_POTENTIAL_AFFECT_WEAK_RATE						= 23;
	public	const	int	GEAR_POTENTIAL_AFFECT_ADD_ANGRY						= 24;
	public	const	int	GEAR_POTENTIAL_AFFECT_DAMAGE_CAP_SELF						= 25;
	public	const	int	GEAR_POTENTIAL_AFFECT_ENCHANT_ACTIVE						= 26;
	public	const	int	GEAR_POTENTIAL_AFFECT_ENCHANT_ACTIVE_RATE						= 27;
	public	const	int	GEAR_POTENTIAL_AFFECT_BULK_ATTACK_ENHANCE						= 28;
	/// <summary>
	/// Equals the count of codes 0 to 28, so a table sized by it holds one slot per code.
	/// </summary>
	public	const	int	GEAR_POTENTIAL_AFFECT_MAX							= 29;	
}
