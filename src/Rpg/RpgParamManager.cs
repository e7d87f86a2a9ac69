/*
 * Singleton holding the game's parameter tables and match flags. Each static property forwards to
 * a field on the singleton instance, so the instance must exist before any of them is used. The
 * Get…Param helpers scan their array linearly with Array.Find. They return the type's default
 * value (null for classes) when no entry has the requested id, and the first match when ids
 * repeat.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg {
/// <summary>
/// ゲームパラメータ管理
/// </summary>
public class RpgParamManager : SysSingletonBase<RpgParamManager> {

	/// <summary>
	/// These static flags and the packet belong to the class itself, not to the singleton instance.
	/// </summary>
	public static bool isHost;
	public static bool isMulti;

	public static uint myUserSpid;

    public static RpgSpPacketGameBegin packetGameBegin;


    /// <summary>
    /// 操作ユニット
    /// </summary>
    public static int operatorUnitId{
		get{ return instance.operatorUnitId_; }
		set{ instance.operatorUnitId_ = value; }}
	private int operatorUnitId_;
	
	/// <summary>
	/// ゲームルール
	/// </summary>
	public static RpgRuleType ruleType{
		get{ return instance._ruleType; }
		set{ instance._ruleType = value; }}
	[SerializeField] public RpgRuleType _ruleType;

	/// <summary>
	/// モーションパラメータ
	/// </summary>
	public static RpgUnitMotionParam[] motionParams{
		get{ return instance._motionParams; }
		set{ instance._motionParams = value; }}
	[SerializeField] public RpgUnitMotionParam[] _motionParams;

	/// <summary>
	/// モーションパラメータ検索
	/// </summary>
	/// <param name="motionSetId">モーションセットＩｄ</param>
	public static RpgUnitMotionParam GetMotionParam( int motionSetId )
	{
		return Array.Find( instance._motionParams, p => p.motionSetId == motionSetId );
	}

	/// <summary>
	/// 基本パラメータ
	/// </summary>
	public static RpgUnitBaseParam[] baseParams{
		get{ return instance._baseParams; }
		set{ instance._baseParams = value; }}
	[SerializeField] public RpgUnitBaseParam[] _baseParams;

	/// <summary>
	/// 基本パラメータ検索
	/// </summary>
	/// <param name="unitId">ユニットＩｄ</param>
	public static RpgUnitBaseParam GetBaseParam( int unitId )
	{
		return Array.Find( baseParams, p => p.unitId == unitId );
	}

	/// <summary>
	/// 攻撃パラメータ
	/// </summary>
	public static RpgUnitBiattackParamArray[] biattackParams{
		get{ return instance._biattackParams; }
		set{ instance._biattackParams = value; }}
	[SerializeField] public RpgUnitBiattackParamArray[] _biattackParams;

	/// <summary>
	/// 攻撃パラメータ検索
	/// </summary>
	public static RpgUnitBiattackParamArray GetBiattackParam( int biattackId )
	{
		return Array.Find( SysSingletonBase<RpgParamManager>.instance._biattackParams, p => p.biattackId == biattackId );
	}

	/// <summary>
	/// 武器パラメータ
	/// </summary>
	public static RpgWeaponParam[] weaponParams{
		get{ return instance._weaponParams; }
		set{ instance._weaponParams = value; }}
	[SerializeField] public RpgWeaponParam[] _weaponParams;

	/// <summary>
	/// 武器パラメータ検索
	/// </summary>
	/// <param name="weaponId">武器Ｉｄ</param>
	public static RpgWeaponParam GetWeaponParam( int weaponId )
	{
		return Array.Find( SysSingletonBase<RpgParamManager>.instance._weaponParams, p => p.weaponId == weaponId );
	}

	/// <summary>
	/// AI攻撃パラメータ
	/// </summary>
	[SerializeField] public RpgUnitAiAttackParam[] _aiParams;

    // コンボ中の数：復活槍を使用する為追加
    public static int chainCombo
    {
        get { return instance.chainCombo_; }
        set { instance.chainCombo_ = value; }
    }
    private int chainCombo_;

    /// <summary>
    /// The combo count is divided by 10 with integer division before scaling, so the bonus rises 5%
    /// per full ten hits and is capped. For example, 37 hits give 3 * 0.05 = 0.15 and an effect of
    /// 1.15, 100 or more hits reach the 1.5 cap, and negative counts give 1.0.
    /// </summary>
    public static float chainComboEffect { get { return Mathf.Clamp(chainCombo / 10 * 0.05f, 0.0f, 0.5f) + 1.0f; } }
}; // class RpgParamManager
}  // namespace Rpg
