using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC{
public static class SysTransformExtension{
	/// <summary>
	/// Back to the parent's origin: local position zero, no rotation, scale one.
	/// </summary>
	public static void Initialize( this Transform trs ) {
		trs.localPosition = Vector3.zero;
		trs.localRotation = Quaternion.identity;
		trs.localScale    = Vector3.one;
	}
	public static void SetLocalPosition( this Transform trs, Vector3 localPosition ) {
		trs.localPosition = localPosition;
	}
	// With two values z is kept.
	public static void SetLocalPosition( this Transform trs, float x, float y ) {
		trs.localPosition = new Vector3( x, y, trs.localPosition.z );
	}
	public static void SetLocalPosition( this Transform trs, float x, float y, float z ) {
		trs.localPosition = new Vector3( x, y, z );
	}
	public static void SetLocalPositionX( this Transform trs, float x ) {
		Vector3 pos = trs.localPosition; pos.x = x; trs.localPosition = pos;
	}
	public static void SetLocalPositionY( this Transform trs, float y ) {
		Vector3 pos = trs.localPosition; pos.y = y; trs.localPosition = pos;
	}
	public static void SetLocalPositionZ( this Transform trs, float z ) {
		Vector3 pos = trs.localPosition; pos.z = z; trs.localPosition = pos;
	}
	public static void AddLocalPosition( this Transform trs, Vector3 add ) {
		trs.localPosition += add;
	}
	public static void AddLocalPositionY( this Transform trs, float y ) {
		Vector3 pos = trs.localPosition; pos.y += y; trs.localPosition = pos;
	}
	public static void SetLocalScale( this Transform trs, Vector3 localScale ) {
		trs.localScale = localScale;
	}
	// One value scales all three axes alike.
	public static void SetLocalScale( this Transform trs, float scale ) {
		trs.localScale = new Vector3( scale, scale, scale );
	}
	// With two values z is kept.
	public static void SetLocalScale( this Transform trs, float x, float y ) {
		trs.localScale = new Vector3( x, y, trs.localScale.z );
	}
	public static void SetLocalScale( this Transform trs, float x, float y, float z ) {
		trs.localScale = new Vector3( x, y, z );
	}
	public static void SetEulerAngles( this Transform trs, float x, float y, float z ) {
		trs.eulerAngles = new Vector3( x, y, z );
	}
	public static void SetLocalEulerAngleY( this Transform trs, float y ) {
		Vector3 angles = trs.localEulerAngles; angles.y = y; trs.localEulerAngles = angles;
	}
	/// <summary>
	/// The first transform named name below trs (trs itself included), or null.
	/// With includeInactive false, inactive children are not searched.
	/// </summary>
	public static Transform FindRecursive( this Transform trs, string name, bool includeInactive = false ) {
		foreach( Transform child in trs.GetComponentsInChildren<Transform>( includeInactive ) ) {
			if( child.name == name ) {
				return child;
			}
		}
		return null;
	}
	/// <summary>
	/// Every transform named name below trs (trs itself included).
	/// </summary>
	public static Transform[] FindRecursives( this Transform trs, string name, bool includeInactive = false ) {
		List<Transform> found = new List<Transform>();
		foreach( Transform child in trs.GetComponentsInChildren<Transform>( includeInactive ) ) {
			if( child.name == name ) {
				found.Add( child );
			}
		}
		return found.ToArray();
	}
}
}// namespace DRAROTEC
