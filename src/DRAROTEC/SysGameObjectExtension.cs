/*
 * Unity GameObject helpers. The InstantiateAsChild overloads supply zero position, identity
 * rotation and unit scale, and all lead to the five-argument form. SetLayerRecursively assigns one
 * layer to a whole hierarchy.
 */
using System;
using UnityEngine;

namespace DRAROTEC{
public static class SysGameObjectExtension{
	public static GameObject InstantiateAsChild( this GameObject prefabObject, Transform trsParent ) {
		return InstantiateAsChild( prefabObject, trsParent, Vector3.zero, Quaternion.identity, Vector3.one );
	}
	public static GameObject InstantiateAsChild( this GameObject prefabObject, Transform trsParent, Vector3 localPosition ) {
		return InstantiateAsChild( prefabObject, trsParent, localPosition, Quaternion.identity, Vector3.one );
	}
	public static GameObject InstantiateAsChild( this GameObject prefabObject, Transform trsParent, Vector3 localPosition, Quaternion localRotation ) {
		return InstantiateAsChild( prefabObject, trsParent, localPosition, localRotation, Vector3.one );
	}
	public static GameObject InstantiateAsChild( this GameObject prefabObject, Transform trsParent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale ) {
		// The clone is made at the origin and only then parented. The local values set afterwards
		// fix its final placement relative to trsParent, whatever world offset parenting kept.
		GameObject listItemObject = UnityEngine.Object.Instantiate( prefabObject, Vector3.zero, Quaternion.identity ) as GameObject;
		listItemObject.transform.parent        = trsParent;
		listItemObject.transform.localPosition = localPosition;
		listItemObject.transform.localRotation = localRotation;
		listItemObject.transform.localScale    = localScale;
		return listItemObject;
	}
	public static void SetLayerRecursively(this GameObject go, int layer, bool includeInactive = false) {
		// GetComponentsInChildren includes the object's own Transform, so the root gets the layer
		// too. Inactive descendants are skipped unless includeInactive is true.
		foreach( Transform tran in go.GetComponentsInChildren<Transform>( includeInactive ) ) {
			tran.gameObject.layer = layer;
		}
	}
}
}// namespace DRAROTEC
