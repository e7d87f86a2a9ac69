/*
 * Serializable weapon data records. RpgWeaponParam holds a weapon's ids, type, attribution,
 * additive power and defence, per-attack parameters and model parts, all exposed read-only.
 * RpgWeaponModelParam pairs a weapon model id with a node name.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg {
//--------------------------------------------
/// <summary>
/// 武器パラメータ
/// </summary>
[Serializable]
public class RpgWeaponParam {
	[SerializeField] public int _weaponId;
	[SerializeField] public int _motionSetId;	// モーションセットＩＤ
	[SerializeField] public int _biattackId;
	[SerializeField] public RpgWeaponType _weaponType;
	[SerializeField] public RpgAttribution _attribution;
	[SerializeField] public int _powerAdditive;	// 付加威力
	[SerializeField] public int _defenceAdditive;	// 付加防御力
	[SerializeField] public RpgWeaponBiattackParam[] _biattackParams;
	[SerializeField] public RpgWeaponModelParam[] _modelParams;
	
	public int weaponId {get{ return _weaponId;}}
	public int motionSetId {get{ return _motionSetId;}}
	public int biattackId {get{ return _biattackId;}}
	public RpgWeaponType weaponType {get{ return _weaponType;}}
	public RpgAttribution attribution {get{ return _attribution;}}
	/// <summary>
	/// The additive values are stored as int and widened to float when read.
	/// </summary>
	public float powerAdditive {get{ return _powerAdditive;}}
	public float defenceAdditive {get{ return _defenceAdditive;}}

	public RpgWeaponBiattackParam GetWeaponBiattackParam( int attackNo )
	{
		// Linear search returning the first entry whose attackNo matches, or the default value
		// (null for a class) when none does.
		return Array.Find( _biattackParams, p => p.attackNo == attackNo );
	}
	public RpgWeaponModelParam[] modelParams {get{ return _modelParams;}}
};	// class RpgWeaponParam

//--------------------------------------------
/// <summary>
/// パーツ情報
/// </summary>
[Serializable]
public class RpgWeaponModelParam {
	[SerializeField] public int _weaponModelId;
	[SerializeField] public string _nodeName;
	
	public int weaponModelId {get{ return _weaponModelId;}}
	public string nodeName {get{ return _nodeName;}}
}; // class RpgWeaponModelParam

}  // namespace Rpg
