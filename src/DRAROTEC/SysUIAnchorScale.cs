/*
 * Keeps this transform's local scale at SysCameraClip.VerticalScale, writing only when the value
 * changes; Start applies it before the first frame.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>UIのスケール調整用.</summary>
	public class SysUIAnchorScale : MonoBehaviour
	{
		private float scale_;

		private Transform cachedTransform_;

		private void Awake()
		{
			cachedTransform_ = transform;
		}

		private void Start()
		{
			Update();
		}

		private void Update()
		{
			float set = SysCameraClip.VerticalScale;
			if (scale_ != set)
			{
				cachedTransform_.SetLocalScale(set);
				scale_ = set;
			}
		}
	}
}
