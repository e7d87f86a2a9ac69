/*
 * Places hunter views on the success screen: PlaceHunter moves a view under the placeholder at
 * index, ignoring out-of-range indexes, scales it by hunterScale, lowers it by hunterScale times
 * heightOffset (15 × -8 = -120 with the field defaults), turns it 90° about Y, puts it on this
 * object's layer and sets its outline width.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Rpg.Battle
{
	public class ResultSuccessPositionView : MonoBehaviour {

		[SerializeField] Transform[] placeHolders;

		[SerializeField] float hunterScale = 15f;

		[SerializeField] float heightOffset = -8f;

		[SerializeField] float outlineWidth = 0.0002f;

		public void PlaceHunter(int index, HunterView view)
		{
			if (0 <= index && index < placeHolders.Length)
			{
				var parent = placeHolders [index];
				var child = view.CachedTrans;
				child.parent        = parent;
				child.localPosition = Vector3.up * hunterScale * heightOffset;
				child.localRotation = Quaternion.AngleAxis(90f, Vector3.up);
				child.localScale    = Vector3.one * hunterScale;
				NGUITools.SetChildLayer (child, gameObject.layer);
				view.SetOutlineWidth (outlineWidth);
			}
		}		

	}
}
