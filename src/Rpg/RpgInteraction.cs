/*
 * Touch target for a unit. At Start it caches its collider and the RpgUnitComponent found among
 * its parents. When pressed down while both the behaviour and the collider are enabled, it reports
 * itself to the RpgOperationRecognize singleton, which can then read its type, region and unit.
 */
using UnityEngine;

namespace Rpg {
public class RpgInteraction : UIWidgetContainer {
	[SerializeField] private RpgInteractionType _type;
	[SerializeField] private RpgUnitRegion _region;

	public RpgInteractionType type {get{ return _type;}}
	public RpgUnitRegion region {get{ return _region;}}
	/// <summary>
	/// Null until Start has found a parent RpgUnitComponent, and stays null if there is none.
	/// </summary>
	public RpgUnit unit {get{ return component_ != null ? component_.unit : null;}}

	// ロックオンターゲットのトランスフォーム
	public Transform trsLockonTarget {get{ return base.transform; } }

	void Start () {
		collider = GetComponent<Collider>();
		// 親にRpgUnitComponentを探す
		component_ = NGUITools.FindInParents<RpgUnitComponent>( gameObject );
	}

	void OnPress (bool isDown)
	{
		if ( isEnabled == true )
		{
			if ( isDown == true ) {
				SysSingletonBase<RpgOperationRecognize>.instance.onUnitPressDown( this );
			}
		}
	}

// ========================================
// private
//
private Collider collider;
private RpgUnitComponent component_;

/// <summary>
/// Reading requires both the behaviour and its collider to be enabled; setting switches both
/// together.
/// </summary>
private bool isEnabled
{
	get
	{
		if ( enabled == false ) return false;
		return collider && collider.enabled;
	}
	set
	{
		enabled = value;
		if ( collider != null ) collider.enabled = value;
	}
}
};	// class RpgInteraction
}	// namespace Rpg
