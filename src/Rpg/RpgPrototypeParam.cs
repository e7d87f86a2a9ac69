/*
 * Singleton of tunable battle constants. Each value is a serialized field on the instance, and the
 * static accessors below read it through the singleton, giving the rest of the code English names
 * for the Japanese-named fields.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg {
public class RpgPrototypeParam : SysSingletonBase<RpgPrototypeParam> {
	//-----------------------------------
	// 戦闘にかかわる各種パラメータ
	//

	[SerializeField] public float 弱点攻撃のダメージ倍率			  = 6f;
	/// <summary>
	/// Indexed by charge grade 0 to 3 through GetHoldingAttackMultiply, so grade 2 gives 4 times
	/// damage; a grade outside the array's bounds throws IndexOutOfRangeException.
	/// </summary>
	[SerializeField] public float[] 溜め攻撃のダメージ倍率		  = {1, 2, 4, 7};
	[SerializeField] public float ガードのダメージ倍率				  = 0.2f;
	/// <summary>
	/// Length in seconds of the window in which a guard counts as a just guard, read through
	/// justGuardAcceptTime.
	/// </summary>
	[SerializeField] public float ジャストガードの判定時間_秒		  = 0.2f;
	[SerializeField] public float バーストゲージ加算値_通常攻撃      = 0.03f;
	[SerializeField] public float バーストゲージ加算値_カウンター攻撃  = 0.12f;
	[SerializeField] public float バーストゲージ加算値_コンボ攻撃     = 0.15f;
	[SerializeField] public float バーストゲージ加算値_ガード         = 0.01f;
	[SerializeField] public float 気絶ゲージ加算値_通常攻撃	      = 0.01f;
	[SerializeField] public float 気絶ゲージ加算値_コンボ攻撃		  = 0.04f;
	/// <summary>
	/// Lower and upper ends of the gear-burst damage range, exposed as gearBurstDamageMin and
	/// gearBurstDamageMax.
	/// </summary>
	[SerializeField] public int ギアバーストダメージ_最小値		      = 4000;
	[SerializeField] public int ギアバーストダメージ_最大値		      = 5000;

	// 戦闘に参加するキャラId
	[SerializeField] public int 雑魚バトル_モンスターユニットID	      = 10;
	[SerializeField] public int ボスバトル_モンスターユニットID	      = 11;

	// 戦闘シーンのモンスターサイズ
	[SerializeField] public float 雑魚モンスターサイズ	                 = 0.45f;
	[SerializeField] public float ボスモンスターサイズ	                 = 0.55f;

	//
	// 各種パラメータアクセサ
	//
	public static float weakpointAttackMultiply{ get{ return instance.弱点攻撃のダメージ倍率; } }
	public static float GetHoldingAttackMultiply( int grade ){ return instance.溜め攻撃のダメージ倍率[grade]; }
	public static float guardAttackMultiply{ get{ return instance.ガードのダメージ倍率; } }
	public static float justGuardAcceptTime{ get{ return instance.ジャストガードの判定時間_秒; } }
	public static float burstGaugeAtAttack{ get{ return instance.バーストゲージ加算値_通常攻撃; } }
	public static float burstGaugeAtCounter{ get{ return instance.バーストゲージ加算値_カウンター攻撃; } }
	public static float burstGaugeAtCombo{ get{ return instance.バーストゲージ加算値_コンボ攻撃; } }
	public static float burstGaugeAtGuard{ get{ return instance.バーストゲージ加算値_ガード; } }
	public static float struggleGaugeAtAttack{ get{ return instance.気絶ゲージ加算値_通常攻撃; } }
	public static float struggleGaugeAtCombo{ get{ return instance.気絶ゲージ加算値_コンボ攻撃; } }

	// ギアバーストのダメージ範囲
	public static int gearBurstDamageMin{ get{ return instance.ギアバーストダメージ_最小値; } }
	public static int gearBurstDamageMax{ get{ return instance.ギアバーストダメージ_最大値; } }

	// 戦闘に参加するキャラIdのアクセサ
	public static int zakoUnitId{ get{ return instance.雑魚バトル_モンスターユニットID; } }
	public static int bossUnitId{ get{ return instance.ボスバトル_モンスターユニットID; } }

	// モンスターのサイズアクセサ
	public static float zakoScale{ get{ return instance.雑魚モンスターサイズ; } }
	public static float bossScale{ get{ return instance.ボスモンスターサイズ; } }

}; // class RpgPrototypeParam
}  // namespace Rpg
