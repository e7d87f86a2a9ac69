/*
 * Numbers every battle effect kind with explicit int values from 1 to 302, without gaps and
 * without a member for 0, so default(AffectId) names no effect. Because each value is written out,
 * a new member needs a fresh number such as 303; renumbering would change what any stored or sent
 * number means. Many ids come in families: a state and its Cancel id, an Aura and its BreakAura
 * id, Up and Down buffs, and element groups listed in the order fire, water, wood, light, dark.
 * Ids 223 to 264 form one unbroken BreakPassive block.
 */
namespace Rpg.Battle.Data
{

/// <summary>
/// 効果ID
/// </summary>
public enum AffectId
{
	/// <summary>ダメージ</summary>
	Damage = 1,
	/// <summary>回復</summary>
	Heal = 2,
	/// <summary>無敵</summary>
	Invincible = 3,
	/// <summary>毒</summary>
	Poison = 4,
	/// <summary>盲目</summary>
	Blind = 5,
	/// <summary>虚弱</summary>
	Weak = 6,
	/// <summary>封印</summary>
	Seal = 7,
	/// <summary>恐怖</summary>
	Fear = 8,
	/// <summary>装甲</summary>
	Armor = 9,
	/// <summary>朦朧</summary>
	Stun = 10,
	/// <summary>睡眠</summary>
	Sleep = 11,
	/// <summary>火炎</summary>
	Flames = 12,
	/// <summary>凍結</summary>
	Freeze = 13,
	/// <summary>束縛</summary>
	Bind = 14,
	/// <summary>石化</summary>
	Petrify = 15,
	/// <summary>震</summary>
	Quake = 16,
	/// <summary>熱冷波動</summary>
	Heat = 17,
	/// <summary>寒冷波動</summary>
	Cold = 18,
	/// <summary>混乱</summary>
	Confusion = 19,
	/// <summary>痺れ</summary>
	Shock = 20,
	/// <summary>激昂</summary>
	Angry = 21,
	/// <summary>もがき</summary>
	Struggle = 22,
	/// <summary>味方と攻撃力アップ</summary>
	PowerUp = 23,
	/// <summary>味方と攻撃力ダウン</summary>
	PowerDown = 24,
	/// <summary>味方と物理防御力アップ</summary>
	DefenceUp = 25,
	/// <summary>味方と物理防御力ダウン</summary>
	DefenceDown = 26,
	/// <summary>味方と素早さアップ</summary>
	SpeedUp = 27,
	/// <summary>味方と素早さダウン</summary>
	SpeedDown = 28,
	/// <summary>味方と会心度アップ</summary>
	CriticalUp = 29,
	/// <summary>味方と会心度ダウン</summary>
	CriticalDown = 30,
	/// <summary>味方と朦朧蓄積率アップ</summary>
	AddStunRateUp = 31,
	/// <summary>味方と朦朧蓄積率ダウン</summary>
	AddStunRateDown = 32,
	/// <summary>味方と攻撃力（火）アップ</summary>
	FirePowerUp = 33,
	/// <summary>味方と攻撃力（火）ダウン</summary>
	FirePowerDown = 34,
	/// <summary>味方と攻撃力（水）アップ</summary>
	WaterPowerUp = 35,
	/// <summary>味方と攻撃力（水）ダウン</summary>
	WaterPowerDown = 36,
	/// <summary>味方と攻撃力（木）アップ</summary>
	WoodPowerUp = 37,
	/// <summary>味方と攻撃力（木）ダウン</summary>
	WoodPowerDown = 38,
	/// <summary>味方と攻撃力（光）アップ</summary>
	LightPowerUp = 39,
	/// <summary>味方と攻撃力（光）ダウン</summary>
	LightPowerDown = 40,
	/// <summary>味方と攻撃力（闇）アップ</summary>
	DarkPowerUp = 41,
	/// <summary>味方と攻撃力（闇）ダウン</summary>
	DarkPowerDown = 42,
	/// <summary>味方と火属性耐性上昇</summary>
	FireToleranceUp = 43,
	/// <summary>味方と火属性耐性低下</summary>
	FireToleranceDown = 44,
	/// <summary>味方と水属性耐性上昇</summary>
	WaterToleranceUp = 45,
	/// <summary>味方と水属性耐性低下</summary>
	WaterToleranceDown = 46,
	/// <summary>味方と木属性耐性上昇</summary>
	WoodToleranceUp = 47,
	/// <summary>味方と木属性耐性低下</summary>
	WoodToleranceDown = 48,
	/// <summary>味方と光属性耐性上昇</summary>
	LightToleranceUp = 49,
	/// <summary>味方と光属性耐性低下</summary>
	LightToleranceDown = 50,
	/// <summary>味方と闇属性耐性上昇</summary>
	DarkToleranceUp = 51,
	/// <summary>味方と闇属性耐性低下</summary>
	DarkToleranceDown = 52,
	/// <summary>味方と毒状態耐性上昇</summary>
	PoisonToleranceUp = 53,
	/// <summary>味方と毒状態耐性低下</summary>
	PoisonToleranceDown = 54,
	/// <summary>味方と盲目状態耐性上昇</summary>
	BlindToleranceUp = 55,
	/// <summary>味方と盲目状態耐性低下</summary>
	BlindToleranceDown = 56,
	/// <summary>味方と激昂状態耐性上昇</summary>
	AngryToleranceUp = 57,
	/// <summary>味方と激昂状態耐性低下</summary>
	AngryToleranceDown = 58,
	/// <summary>味方と封印状態耐性上昇</summary>
	ShrinkToleranceUp = 59,
	/// <summary>味方と封印状態耐性低下</summary>
	ShrinkToleranceDown = 60,
	/// <summary>味方ともがき状態耐性上昇</summary>
	StruggleToleranceUp = 61,
	/// <summary>味方ともがき状態耐性低下</summary>
	StruggleToleranceDown = 62,
	/// <summary>味方と朦朧状態耐性上昇</summary>
	StunToleranceUp = 63,
	/// <summary>味方と朦朧状態耐性低下</summary>
	StunToleranceDown = 64,
	/// <summary>味方と睡眠状態耐性上昇</summary>
	SleepToleranceUp = 65,
	/// <summary>味方と睡眠状態耐性低下</summary>
	SleepToleranceDown = 66,
	/// <summary>味方と火炎状態耐性上昇</summary>
	FlamesToleranceUp = 67,
	/// <summary>味方と火炎状態耐性低下</summary>
	FlamesToleranceDown = 68,
	/// <summary>味方と凍結状態耐性上昇</summary>
	FreezeToleranceUp = 69,
	/// <summary>味方と凍結状態耐性低下</summary>
	FreezeToleranceDown = 70,
	/// <summary>味方と束縛状態耐性上昇</summary>
	BindToleranceUp = 71,
	/// <summary>味方と束縛状態耐性低下</summary>
	BindToleranceDown = 72,
	/// <summary>味方と痺れ状態耐性上昇</summary>
	ShockToleranceUp = 73,
	/// <summary>味方と痺れ状態耐性低下</summary>
	ShockToleranceDown = 74,
	/// <summary>石化解除（石化オーラ貫通）</summary>
	CancelPetrify = 75,
	/// <summary>味方と装甲オーラ</summary>
	AuraBarrier = 76,
	/// <summary>味方と攻撃力オーラ</summary>
	AuraDamage = 77,
	/// <summary>味方と熱オーラ</summary>
	AuraHeat = 78,
	/// <summary>味方と冷オーラ</summary>
	AuraCold = 79,
	/// <summary>装甲オーラ無効</summary>
	BreakAuraBarrier = 80,
	/// <summary>攻撃力オーラ無効</summary>
	BreakAuraDamage = 81,
	/// <summary>熱オーラ無効</summary>
	BreakAuraHeat = 82,
	/// <summary>冷オーラ無効</summary>
	BreakAuraCold = 83,
	/// <summary>属性返し（火）</summary>
	AlterFire = 84,
	/// <summary>属性返し（水）</summary>
	AlterWater = 85,
	/// <summary>属性返し（木）</summary>
	AlterWood = 86,
	/// <summary>ＨＰ吸収</summary>
	AbsorbHP = 87,
	/// <summary>全状態異常解除</summary>
	ConditionClearAll = 88,
	/// <summary>全バフ解除</summary>
	BuffUpClearAll = 89,
	/// <summary>全デバフ解除</summary>
	BuffDownClearAll = 90,
	/// <summary>もがき脱出</summary>
	StruggleOut = 91,
	/// <summary>状態異常ダメージ減</summary>
	ConditionShield = 92,
	/// <summary>虚弱状態耐性上昇</summary>
	WeakToleranceUp = 93,
	/// <summary>虚弱状態耐性低下</summary>
	WeakToleranceDown = 94,
	/// <summary>ギアバースト上昇</summary>
	GearUp = 95,
	/// <summary>毒状態延長</summary>
	ExtendPoison = 96,
	/// <summary>盲目状態延長</summary>
	ExtendBlind = 97,
	/// <summary>睡眠状態延長</summary>
	ExtendSleep = 98,
	/// <summary>属性返し（光）</summary>
	AlterLight = 99,
	/// <summary>属性返し（闇）</summary>
	AlterDark = 100,
	/// <summary>味方と回復量アップオーラ</summary>
	AuraHeal = 101,
	/// <summary>味方と攻撃力アップオーラ</summary>
	AuraPowerUp = 102,
	/// <summary>味方とコンボ力ダウンオーラ</summary>
	AuraAntiCombo = 103,
	/// <summary>味方とギアバーストダメージダウンオーラ</summary>
	AuraAntiGearBurst = 104,
	/// <summary>回復量アップオーラ無効</summary>
	BreakAuraHeal = 105,
	/// <summary>攻撃力アップオーラ無効</summary>
	BreakAuraPowerUp = 106,
	/// <summary>コンボ力ダウンオーラ無効</summary>
	BreakAuraAntiCombo = 107,
	/// <summary>ギアバーストダメージダウンオーラ無効</summary>
	BreakAuraAntiGearBurst = 108,
	/// <summary>属性返し効果を解除</summary>
	CancelAlterAttr = 109,
	/// <summary>コンボ力アップ</summary>
	ComboUp = 110,
	/// <summary>激昂状態を解除</summary>
	CancelConditionAngry = 111,
	/// <summary>再生値状態</summary>
	ConditionRegeneVal = 112,
	/// <summary>再生率状態</summary>
	ConditionRegeneRate = 113,
	/// <summary>燃焼状態</summary>
	ConditionBurn = 114,
	/// <summary>凍傷状態</summary>
	ConditionFrostbite = 115,
	/// <summary>絡繰状態</summary>
	ConditionTangle = 116,
	/// <summary>無限オーラ</summary>
	AuraInfinity = 117,
	/// <summary>無限オーラ無効</summary>
	BreakAuraInfinity = 118,
	/// <summary>熱冷波動耐性付与</summary>
	ConditionAntiHeat = 119,
	/// <summary>寒冷波動耐性付与</summary>
	ConditionAntiCold = 120,
	/// <summary>ダメージ倍率増減</summary>
	DamageRate = 121,
	/// <summary>
	/// Id 122, placed between DamageRate 121 and the gear burst gauge ids 123 and 124.
	/// </summary>
	SetHpRate = 122,
	/// <summary>ギアバースト増減</summary>
	GearBurstGaugeValUp = 123,
	/// <summary>ギアバースト増減率</summary>
	GearBurstGaugeRateUp = 124,
	/// <summary>グループ攻撃力オーラ倍率増減</summary>
	AuraDamageUp = 125,
	/// <summary>グループギアバーストダメージオーラ増減</summary>
	AuraGearBurstDamageUp = 126,
	/// <summary>味方と装甲オーラ(HP最大値依存)</summary>
	AuraBarrierByMaxHP = 127,
	/// <summary>味方と攻撃力オーラ(HP最大値依存)</summary>
	AuraDamageByMaxHP = 128,
	/// <summary>味方と回復量アップオーラ(HP最大値依存)</summary>
	AuraHealByMaxHP = 129,
	/// <summary>味方と攻撃力アップオーラ(HP最大値依存)</summary>
	AuraPowerUpByMaxHP = 130,
	/// <summary>味方とコンボ力ダウンオーラ(HP最大値依存)</summary>
	AuraAntiComboByMaxHP = 131,
	/// <summary>味方とギアバーストダメージダウンオーラ(HP最大値依存)</summary>
	AuraAntiGearBurstByMaxHP = 132,
	/// <summary>全パワーバフ増減</summary>
	BuffAllPowerUp = 133,
	/// <summary>全パワーデバフ増減</summary>
	BuffAllPowerDown = 134,
	/// <summary>全耐性バフ増減</summary>
	BuffAllToleranceUp = 135,
	/// <summary>全耐性デバフ増減</summary>
	BuffAllToleranceDown = 136,
	/// <summary>エンチャント増減：/physical/</summary>
	EnchantPowerUp = 137,
	/// <summary>エンチャント増減：/physical/</summary>
	EnchantDefenceUp = 138,
	/// <summary>エンチャント増減：/fire/</summary>
	EnchantFirePowerUp = 139,
	/// <summary>エンチャント増減：/water/</summary>
	EnchantWaterPowerUp = 140,
	/// <summary>エンチャント増減：/wood/</summary>
	EnchantWoodPowerUp = 141,
	/// <summary>エンチャント増減：/light/</summary>
	EnchantLightPowerUp = 142,
	/// <summary>エンチャント増減：/dark/</summary>
	EnchantDarkPowerUp = 143,
	/// <summary>エンチャント増減：/fire/</summary>
	EnchantFireToleranceUp = 144,
	/// <summary>エンチャント増減：/water/</summary>
	EnchantWaterToleranceUp = 145,
    /// <summary>エンチャント増減：/wood/</summary>
    EnchantWoodToleranceUp = 146,
    /// <summary>エンチャント増減：/light/</summary>
    EnchantLightToleranceUp = 147,
    /// <summary>エンチャント増減：/dark/</summary>
    EnchantDarkToleranceUp = 148,
    /// <summary>エンチャント増減：/allpower/</summary>
    EnchantAllPowerUp = 149,
    /// <summary>エンチャント増減：/allTolerance/</summary>
    EnchantAllToleranceUp = 150,
    /// <summary>エンチャント増減：/bird beast/</summary>
    EnchantExtraDamageForBirdBeast = 151,
    /// <summary>エンチャント増減：/insect/</summary>
    EnchantExtraDamageForInsect = 152,
    /// <summary>エンチャント増減：/aquatic/</summary>
    EnchantExtraDamageForAquatic = 153,
    /// <summary>エンチャント増減：/divine beast/</summary>
    EnchantExtraDamageForDivineBeast = 154,
    /// <summary>エンチャント増減：/dragon/</summary>
    EnchantExtraDamageForDragon = 155,
	/// <summary>毒状態を解除する</summary>
	CancelPoison = 156,
	/// <summary>盲目状態を解除する</summary>
	CancelBlind = 157,
	/// <summary>虚弱状態を解除する</summary>
	CancelWeak = 158,
	/// <summary>封印状態を解除する</summary>
	CancelSeal = 159,
	/// <summary>恐怖状態を解除する</summary>
	CancelFear = 160,
	/// <summary>朦朧状態を解除する</summary>
	CancelStun = 161,
	/// <summary>睡眠状態を解除する</summary>
	CancelSleep = 162,
	/// <summary>火炎状態を解除する</summary>
	CancelFlames = 163,
	/// <summary>凍結状態を解除する</summary>
	CancelFreeze = 164,
	/// <summary>束縛状態を解除する</summary>
	CancelBind = 165,
	/// <summary>震状態を解除する</summary>
	CancelQuake = 166,
	/// <summary>混乱状態を解除する</summary>
	CancelConfusion = 167,
	/// <summary>痺れ状態を解除する</summary>
	CancelShock = 168,
	/// <summary>狂乱状態</summary>
	Berserk = 169,
	/// <summary>狂乱状態を解除する</summary>
	CancelBerserk = 170,
	/// <summary>グール状態</summary>
	Zombie = 171,
	/// <summary>グール状態を解除する</summary>
	CancelZombie = 172,
	/// <summary>味方の残りHP割合が低いときアクセルオーラ</summary>
	AuraUnderLimit = 173,
	/// <summary>味方の残りHP割合が低いときアクセルオーラ無効</summary>
	BreakAuraUnderLimit = 174,
	/// <summary>味方の残りHP割合が高いときアクセルオーラ</summary>
	AuraOverLimit = 175,
	/// <summary>味方の残りHP割合が高いときアクセルオーラ無効</summary>
	BreakAuraOverLimit = 176,
	/// <summary>集団攻撃力アップ</summary>
	MultiBuffPowerUp = 177,
	/// <summary>集団物理防御力アップ</summary>
	MultiBuffDefenceUp = 178,
	/// <summary>集団素早さアップ</summary>
	MultiBuffSpeedUp = 179,
	/// <summary>集団会心度アップ</summary>
	MultiBuffCriticalUp = 180,
	/// <summary>集団朦朧蓄積率アップ</summary>
	MultiBuffAddStunRateUp = 181,
	/// <summary>集団攻撃力（火）アップ</summary>
	MultiBuffFirePowerUp = 182,
	/// <summary>集団攻撃力（水）アップ</summary>
	MultiBuffWaterPowerUp = 183,
	/// <summary>集団攻撃力（木）アップ</summary>
	MultiBuffWoodPowerUp = 184,
	/// <summary>集団攻撃力（光）アップ</summary>
	MultiBuffLightPowerUp = 185,
	/// <summary>集団攻撃力（闇）アップ</summary>
	MultiBuffDarkPowerUp = 186,
	/// <summary>抑制</summary>
	Suppression = 187,
	/// <summary>抑制解除</summary>
	CancelSuppression = 188,
    /// <summary>不調</summary>
	Sick = 189,
    /// <summary>不調解除</summary>
	CancelSick = 190,
    /// <summary>エンチャント増減：/genesis/</summary>
	EnchantExtraDamageForGenesis = 191,
	/// <summary>縛</summary>
	DamageShield = 192,
    /// <summary>縛無効</summary>
	BreakDamageShield = 193,
    /// <summary>呪い</summary>
	Curse = 194,
    /// <summary>呪い解除</summary>
	CancelCurse = 195,
    /// <summary>寿命</summary>
	LifeSpan = 196,
    /// <summary>寿命解除</summary>
	CancelLifeSpan = 197,
    /// <summary>減衰</summary>
	Absorb = 198,
    /// <summary>減衰解除</summary>
	CancelAbsorb = 199,
    /// <summary>恐力</summary>
	Panic = 200,
    /// <summary>恐力解除</summary>
	CancelPanic = 201,
    /// <summary>窒息</summary>
	Suffocation = 202,
    /// <summary>窒息解除</summary>
	CancelSuffocation = 203,
    /// <summary>泥</summary>
	Slush = 204,
    /// <summary>泥解除</summary>
	CancelSlush = 205,
    /// <summary>闇属性防御オーラ</summary>
	AuraDark = 206,
    /// <summary>闇属性防御オーラ無効</summary>
	BreakAuraDark = 207,
    /// <summary>重圧オーラ</summary>
	AuraGravity = 208,
    /// <summary>重圧オーラ無効</summary>
	BreakAuraGravity = 209,
    /// <summary>ルンドラ阻害オーラ</summary>
	AuraAntiRuneDrive = 210,
    /// <summary>ルンドラ阻害オーラ無効</summary>
	BreakAuraAntiRuneDrive = 211,
    /// <summary>闇属性</summary>
	Dark = 212,
    /// <summary>闇属性無効</summary>
	AntiDark = 213,
    /// <summary>腐朽</summary>
	Rot = 214,
    /// <summary>腐朽解除</summary>
	CancelRot = 215,
    /// <summary>不治</summary>
	Fever = 216,
    /// <summary>不治解除</summary>
	CancelFever = 217,
    /// <summary>至極</summary>
	Contrariness = 218,
    /// <summary>至極解除</summary>
	CancelContrariness = 219,
    /// <summary>出血</summary>
	Bleed = 220,
    /// <summary>出血解除</summary>
	CancelBleed = 221,
    /// <summary>復活</summary>
	Resurrection = 222,
	/// <summary>
	/// Id 223, the first BreakPassive id; the block runs without gaps to 264.
	/// </summary>
	BreakPassiveHunterLanceDamageDown = 223,
	/// <summary>
	/// Id 224, the only gear burst entry in the block.
	/// </summary>
	BreakPassiveGearBurstDamageDown = 224,
	/// <summary>
	/// Id 225; divine beast, bird beast and dragon at 225 to 227 match Enchant ids 154, 151 and
	/// 155.
	/// </summary>
	BreakPassiveGearDivineBeastDamageDown = 225,
	/// <summary>
	/// Id 226, the same creature kind as EnchantExtraDamageForBirdBeast 151.
	/// </summary>
	BreakPassiveGearBirdBeastDamageDown = 226,
	/// <summary>
	/// Id 227, the same creature kind as EnchantExtraDamageForDragon 155.
	/// </summary>
	BreakPassiveGearDragonDamageDown = 227,
	/// <summary>
	/// Id 228, a Hunter entry with no weapon kind, like 229 below.
	/// </summary>
	BreakPassiveHunterPowerDown = 228,
	/// <summary>
	/// Id 229, the other Hunter entry with no weapon kind.
	/// </summary>
	BreakPassiveHunterElementDown = 229,
	/// <summary>
	/// Id 230, first of the consecutive sword, bow and cannon entries.
	/// </summary>
	BreakPassiveHunterSwordDamageDown = 230,
	/// <summary>
	/// Id 231, between the sword and cannon entries.
	/// </summary>
	BreakPassiveHunterBowDamageDown = 231,
	/// <summary>
	/// Id 232, ending the weapon run that began at 230.
	/// </summary>
	BreakPassiveHunterCannonDamageDown = 232,
	/// <summary>
	/// Id 233, the only critical entry in the block, placed between weapon ids.
	/// </summary>
	BreakPassiveCriticalDown = 233,
	/// <summary>
	/// Id 234; weapon entries resume here and run through 236.
	/// </summary>
	BreakPassiveHunterHummerDamageDown = 234,
	/// <summary>
	/// Id 235, second entry of the 234 to 236 weapon run.
	/// </summary>
	BreakPassiveHunterDaggerDamageDown = 235,
	/// <summary>
	/// Id 236, the last Hunter weapon entry in the block.
	/// </summary>
	BreakPassiveHunterRodDamageDown = 236,
	/// <summary>
	/// Id 237; insect and aquatic pair with Enchant ids 152 and 153.
	/// </summary>
	BreakPassiveGearInsectDamageDown = 237,
	/// <summary>
	/// Id 238, the same creature kind as EnchantExtraDamageForAquatic 153.
	/// </summary>
	BreakPassiveGearAquaticDamageDown = 238,
	/// <summary>
	/// Id 239; fire through dark run from 239 to 243 in the element order used elsewhere in this
	/// enum.
	/// </summary>
	BreakPassiveGearFireDamageDown = 239,
	/// <summary>
	/// Id 240, water, second in the element run.
	/// </summary>
	BreakPassiveGearWaterDamageDown = 240,
	/// <summary>
	/// Id 241, wood, third in the element run.
	/// </summary>
	BreakPassiveGearWoodDamageDown = 241,
	/// <summary>
	/// Id 242, light, fourth in the element run.
	/// </summary>
	BreakPassiveGearLightDamageDown = 242,
	/// <summary>
	/// Id 243, dark, closing the element run.
	/// </summary>
	BreakPassiveGearDarkDamageDown = 243,
	/// <summary>
	/// Id 244; tolerance entries 244 to 252 list poison, blind, weak, stun, sleep, flames, freeze,
	/// bind and shock, and this one matches PoisonToleranceUp 53.
	/// </summary>
	BreakPassivePoisonToleranceUp = 244,
	/// <summary>
	/// Id 245, blind; compare BlindToleranceUp 55.
	/// </summary>
	BreakPassiveBlindToleranceUp = 245,
	/// <summary>
	/// Id 246, weak; compare WeakToleranceUp 93, which sits outside the 53 to 74 tolerance run.
	/// </summary>
	BreakPassiveWeakToleranceUp = 246,
	/// <summary>
	/// Id 247, stun; compare StunToleranceUp 63.
	/// </summary>
	BreakPassiveStunToleranceUp = 247,
	/// <summary>
	/// Id 248, sleep; compare SleepToleranceUp 65.
	/// </summary>
	BreakPassiveSleepToleranceUp = 248,
	/// <summary>
	/// Id 249, flames; compare FlamesToleranceUp 67.
	/// </summary>
	BreakPassiveFlamesToleranceUp = 249,
	/// <summary>
	/// Id 250, freeze; compare FreezeToleranceUp 69.
	/// </summary>
	BreakPassiveFreezeToleranceUp = 250,
	/// <summary>
	/// Id 251, bind; compare BindToleranceUp 71.
	/// </summary>
	BreakPassiveBindToleranceUp = 251,
	/// <summary>
	/// Id 252, shock; compare ShockToleranceUp 73, ending the tolerance run.
	/// </summary>
	BreakPassiveShockToleranceUp = 252,
	/// <summary>
	/// Id 253, paired with the rate variant 254 that follows.
	/// </summary>
	BreakPassivePowerUp = 253,
	/// <summary>
	/// Id 254, the rate form of 253.
	/// </summary>
	BreakPassivePowerUpRate = 254,
	/// <summary>
	/// Id 255; flames, freeze, bind, petrify, berserk, zombie and suppression run from 255 to 261
	/// without a gap, and this one matches the Flames state 12.
	/// </summary>
	BreakPassiveFlames = 255,
	/// <summary>
	/// Id 256; compare the Freeze state 13.
	/// </summary>
	BreakPassiveFreeze = 256,
    /// <summary>束縛無効（常時）</summary>
	BreakPassiveBind = 257,
	/// <summary>
	/// Id 258; compare the Petrify state 15.
	/// </summary>
	BreakPassivePetrify = 258,
	/// <summary>
	/// Id 259; compare Berserk 169.
	/// </summary>
	BreakPassiveBerserk = 259,
	/// <summary>
	/// Id 260; compare Zombie 171.
	/// </summary>
	BreakPassiveZombie = 260,
	/// <summary>
	/// Id 261; compare Suppression 187.
	/// </summary>
	BreakPassiveSuppression = 261,
	/// <summary>
	/// Id 262; genesis matches EnchantExtraDamageForGenesis 191 and is listed apart from the
	/// creature kinds at 225 to 227 and 237 to 238.
	/// </summary>
	BreakPassiveGearGenesisDamageDown = 262,
	/// <summary>
	/// Id 263, the only spell entry; the block ends at 264 just below.
	/// </summary>
	BreakPassiveSpellDamageDown = 263,
    /// <summary>与ダメージ減（常時）</summary>
	BreakPassiveAllDamageDown = 264,
    /// <summary>即死</summary>
	Death = 265,
	/// <summary>
	/// Id 266, directly after Death 265.
	/// </summary>
	AllShield = 266,
	/// <summary>
	/// Id 267; the wind ids follow the dark layout, with AuraWind 267, AntiWind 268, BreakAuraWind
	/// 269 and Wind 270 against AuraDark 206, BreakAuraDark 207, Dark 212 and AntiDark 213.
	/// </summary>
	AuraWind = 267,
	/// <summary>
	/// Id 268; the Anti id comes before the plain Wind id 270, whereas AntiDark 213 comes after
	/// Dark 212.
	/// </summary>
	AntiWind = 268,
	/// <summary>
	/// Id 269, the Break id for AuraWind 267.
	/// </summary>
	BreakAuraWind = 269,
	/// <summary>
	/// Id 270, the plain wind entry.
	/// </summary>
	Wind = 270,
	/// <summary>
	/// Id 271; no Cancel id is defined for it.
	/// </summary>
	Bubble = 271,
	/// <summary>
	/// Id 272; no Cancel or Break id is defined for it.
	/// </summary>
	Glare = 272,
	/// <summary>
	/// Id 273; absorb auras run from fire to dark at 273 to 277, and each element's ConditionAnti
	/// id is its Aura id plus 5 and its BreakAura id is its Aura id plus 10.
	/// </summary>
	AuraFireAbsorb = 273,
	/// <summary>
	/// Id 274, water; its ConditionAnti id is 279 and its BreakAura id is 284.
	/// </summary>
	AuraWaterAbsorb = 274,
	/// <summary>
	/// Id 275, wood; 275 + 5 = 280 gives ConditionAntiWoodAbsorb and 275 + 10 = 285 gives
	/// BreakAuraWoodAbsorb.
	/// </summary>
	AuraWoodAbsorb = 275,
	/// <summary>
	/// Id 276, light; pairs with 281 and 286.
	/// </summary>
	AuraLightAbsorb = 276,
	/// <summary>
	/// Id 277, dark; pairs with 282 and 287, ending the aura run.
	/// </summary>
	AuraDarkAbsorb = 277,
	/// <summary>
	/// Id 278, five above AuraFireAbsorb 273.
	/// </summary>
	ConditionAntiFireAbsorb = 278,
	/// <summary>
	/// Id 279, five above AuraWaterAbsorb 274.
	/// </summary>
	ConditionAntiWaterAbsorb = 279,
	/// <summary>
	/// Id 280, five above AuraWoodAbsorb 275.
	/// </summary>
	ConditionAntiWoodAbsorb = 280,
	/// <summary>
	/// Id 281, five above AuraLightAbsorb 276.
	/// </summary>
	ConditionAntiLightAbsorb = 281,
	/// <summary>
	/// Id 282, five above AuraDarkAbsorb 277.
	/// </summary>
	ConditionAntiDarkAbsorb = 282,
	/// <summary>
	/// Id 283, ten above AuraFireAbsorb 273.
	/// </summary>
	BreakAuraFireAbsorb = 283,
	/// <summary>
	/// Id 284, ten above AuraWaterAbsorb 274.
	/// </summary>
	BreakAuraWaterAbsorb = 284,
	/// <summary>
	/// Id 285, ten above AuraWoodAbsorb 275.
	/// </summary>
	BreakAuraWoodAbsorb = 285,
	/// <summary>
	/// Id 286, ten above AuraLightAbsorb 276.
	/// </summary>
	BreakAuraLightAbsorb = 286,
	/// <summary>
	/// Id 287, ten above AuraDarkAbsorb 277.
	/// </summary>
	BreakAuraDarkAbsorb = 287,
	/// <summary>
	/// Id 288, first of three entries at 288 to 290 that have no Cancel ids.
	/// </summary>
	Charm = 288,
	/// <summary>
	/// Id 289, second entry of the 288 to 290 run.
	/// </summary>
	Slip = 289,
	/// <summary>
	/// Id 290, ending the 288 to 290 run.
	/// </summary>
	Shackle = 290,
	/// <summary>
	/// Id 291; extend entries 291 to 297 cover flames, freeze, bind, shock, stun, struggle and
	/// weak, apart from ExtendPoison, ExtendBlind and ExtendSleep at 96 to 98, which lack the
	/// Condition word.
	/// </summary>
	ExtendConditionFlames = 291,
	/// <summary>
	/// Id 292, freeze; the plain Freeze state is 13.
	/// </summary>
	ExtendConditionFreeze = 292,
	/// <summary>
	/// Id 293, bind; the plain Bind state is 14.
	/// </summary>
	ExtendConditionBind = 293,
	/// <summary>
	/// Id 294, shock; the plain Shock state is 20.
	/// </summary>
	ExtendConditionShock = 294,
	/// <summary>
	/// Id 295, stun; the plain Stun state is 10.
	/// </summary>
	ExtendConditionStun = 295,
    /// <summary>抵抗（もがき状態延長）</summary>
	ExtendConditionStruggle = 296,
	/// <summary>
	/// Id 297, weak, ending the extend run; the plain Weak state is 6.
	/// </summary>
	ExtendConditionWeak = 297,
    /// <summary>棘</summary>
	Bladespill = 298,
    /// <summary>光オーラ</summary>
	AuraLight = 299,
    /// <summary>光オーラ無効</summary>
	BreakAuraLight = 300,
    /// <summary>付与：光</summary>
	ConditionLight = 301,
    /// <summary>付与：光を防ぐ</summary>
	ConditionAntiLight = 302,
}
}
