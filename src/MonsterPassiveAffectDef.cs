/// <summary>
/// Integer codes for monster passive effects, numbered 0 through 53 with no gaps, with NONE at 0
/// and MAX at 54, one past the last. They cover damage-down effects by hunter weapon, gear kind and
/// element, status tolerance changes, and named monster states.
/// </summary>
public class MonsterPassiveAffectDef{
	public	const	int	MONSTER_PASSIVE_AFFECT_NONE									= 0;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_POWER_DOWN					= 1;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_ELEMENT_DOWN					= 2;
	/// <summary>
	/// Weapon damage-down codes are 3 to 8 and then 10, with GEAR_BURST_DAMAGE_DOWN at 9 between
	/// CANNON and ROD.
	/// </summary>
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_SWORD_DAMAGE_DOWN				= 3;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_LANCE_DAMAGE_DOWN				= 4;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_HUMMER_DAMAGE_DOWN			= 5;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_DAGGER_DAMAGE_DOWN			= 6;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_BOW_DAMAGE_DOWN				= 7;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_CANNON_DAMAGE_DOWN			= 8;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_BURST_DAMAGE_DOWN				= 9;
	public	const	int	MONSTER_PASSIVE_AFFECT_HUNTER_ROD_DAMAGE_DOWN				= 10;
	public	const	int	MONSTER_PASSIVE_AFFECT_CRITICAL_DOWN						= 11;
	/// <summary>
	/// Gear kind codes run 12 to 16 and element codes 17 to 21, while GEAR_GENESIS_DAMAGE_DOWN sits
	/// apart at 40.
	/// </summary>
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_BIRD_BEAST_DAMAGE_DOWN			= 12;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_INSECT_DAMAGE_DOWN				= 13;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_AQUATIC_DAMAGE_DOWN				= 14;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_DIVINE_BEAST_DAMAGE_DOWN		= 15;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_DRAGON_DAMAGE_DOWN				= 16;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_FIRE_DAMAGE_DOWN				= 17;

	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_WATER_DAMAGE_DOWN				= 18;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_WOOD_DAMAGE_DOWN				= 19;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_LIGHT_DAMAGE_DOWN				= 20;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_DARK_DAMAGE_DOWN				= 21;
	/// <summary>
	/// Tolerance-up codes 22 to 30 and tolerance-down codes 45 to 53 list the same nine statuses in
	/// the same order, so down = up + 23; for example, SHOCK is 30 up and 53 down.
	/// </summary>
	public	const	int	MONSTER_PASSIVE_AFFECT_POISON_TOLERANCE_UP					= 22;
	public	const	int	MONSTER_PASSIVE_AFFECT_BLIND_TOLERANCE_UP					= 23;
	public	const	int	MONSTER_PASSIVE_AFFECT_WEAK_TOLERANCE_UP					= 24;
	public	const	int	MONSTER_PASSIVE_AFFECT_STUN_TOLERANCE_UP					= 25;
	public	const	int	MONSTER_PASSIVE_AFFECT_SLEEP_TOLERANCE_UP					= 26;
	public	const	int	MONSTER_PASSIVE_AFFECT_FLAMES_TOLERANCE_UP					= 27;
	public	const	int	MONSTER_PASSIVE_AFFECT_FREEZE_TOLERANCE_UP					= 28;
	public	const	int	MONSTER_PASSIVE_AFFECT_BIND_TOLERANCE_UP					= 29;
	public	const	int	MONSTER_PASSIVE_AFFECT_SHOCK_TOLERANCE_UP					= 30;
	public	const	int	MONSTER_PASSIVE_AFFECT_POWER_UP								= 31;
	public	const	int	MONSTER_PASSIVE_AFFECT_POWER_UP_RATE						= 32;
	public	const	int	MONSTER_PASSIVE_AFFECT_FLAMES								= 33;
	public	const	int	MONSTER_PASSIVE_AFFECT_FREEZE								= 34;
	public	const	int	MONSTER_PASSIVE_AFFECT_BIND									= 35;
	public	const	int	MONSTER_PASSIVE_AFFECT_PETRIFY								= 36;
	public	const	int	MONSTER_PASSIVE_AFFECT_BERSERK								= 37;
	public	const	int	MONSTER_PASSIVE_AFFECT_ZOMBIE								= 38;
	public	const	int	MONSTER_PASSIVE_AFFECT_SUPPRESSION							= 39;
	public	const	int	MONSTER_PASSIVE_AFFECT_GEAR_GENESIS_DAMAGE_DOWN				= 40;
	public	const	int	MONSTER_PASSIVE_AFFECT_SPELL_DAMAGE_DOWN					= 41;
	public	const	int	MONSTER_PASSIVE_AFFECT_ALL_DAMAGE_DOWN						= 42;
	public	const	int	MONSTER_PASSIVE_AFFECT_ALL_FAULT_UP							= 43;

	/// <summary>
	/// ANGRY_DOWN at 44 sits between ALL_FAULT_UP and the tolerance-down block.
	/// </summary>
	public  const   int MONSTER_PASSIVE_AFFECT_ANGRY_DOWN                               = 44;

	public	const	int	MONSTER_PASSIVE_AFFECT_POISON_TOLERANCE_DOWN				= 45;
	public	const	int	MONSTER_PASSIVE_AFFECT_BLIND_TOLERANCE_DOWN					= 46;
	public	const	int	MONSTER_PASSIVE_AFFECT_WEAK_TOLERANCE_DOWN					= 47;
	public	const	int	MONSTER_PASSIVE_AFFECT_STUN_TOLERANCE_DOWN					= 48;
	public	const	int	MONSTER_PASSIVE_AFFECT_SLEEP_TOLERANCE_DOWN					= 49;
	public	const	int	MONSTER_PASSIVE_AFFECT_FLAMES_TOLERANCE_DOWN				= 50;
	public	const	int	MONSTER_PASSIVE_AFFECT_FREEZE_TOLERANCE_DOWN				= 51;
	public	const	int	MONSTER_PASSIVE_AFFECT_BIND_TOLERANCE_DOWN					= 52;
	public	const	int	MONSTER_PASSIVE_AFFECT_SHOCK_TOLERANCE_DOWN					= 53;



	/// <summary>
	/// Equals the count of codes 0 to 53, and it stays one past the last code only if it is raised
	/// with each new code.
	/// </summary>
	public	const	int	MONSTER_PASSIVE_AFFECT_MAX									= 54;
}
