/*
 * Tracks how many lockons point at a unit and shows a lockon effect on the targeted body region.
 * Initialize builds one entry per interaction on the unit's component, pairing its region with its
 * lockon transform. Update, called by RpgUnit each frame, compares the visible lockon count and
 * the unit's targetRegion with what is shown, and spawns or destroys effect instances to match.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// ロックオンマーカ.
	/// </summary>
	public class RpgUnitLockonMarker
	{
		class MarkerInfo
		{
			public Transform transform;
			public RpgUnitRegion region;
			public GameObject effect;
		}

		RpgUnit unit_;

		/// <summary>
		/// Both counts are set from outside; isLockOn sums them, but only numLockOn_ drives the
		/// visible marker.
		/// </summary>
		int numLockOn_;
		int numInvisibleLockOn_;

		bool isMarkerDisplay_;
		RpgUnitRegion markerRegion_;

		List<MarkerInfo> infos_ = new List<MarkerInfo>();

		/// <summary>
		/// 持ち主のユニット.
		/// </summary>
		public RpgUnit unit { get { return unit_; } }

		/// <summary>
		/// ロックオン中かどうか.
		/// </summary>
		public bool isLockOn 
		{
			get { return numLockOn_ + numInvisibleLockOn_ > 0; }
		}

		/// <summary>
		/// ロックオン数.
		/// </summary>
		public int numLockOn
		{
			get { return numLockOn_; }
			set { numLockOn_ = value; }
		}

		/// <summary>
		/// 不可視状態でのロックオン数.
		/// </summary>
		public int numInvisibleLockOn
		{
			get { return numInvisibleLockOn_; }
			set { numInvisibleLockOn_ = value; }
		}

		public Transform GetCurrentTransform()
		{
			// Returns null when no entry has the region currently shown.
			MarkerInfo info = infos_.Find(p => p.region == markerRegion_);
			if (info == null) return null;

			return info.transform;
		}

		public void Initialize(RpgUnit unit)
		{
			unit_ = unit;

			foreach (RpgInteraction interact in unit.component.interactions)
			{
				MarkerInfo markerInfo = new MarkerInfo();
				markerInfo.region = interact.region;
				markerInfo.transform = interact.trsLockonTarget;
				infos_.Add(markerInfo);
			}
		}

		/// <summary>
		/// メインプログラムから更新.
		/// </summary>
		public void Update()
		{
			// 表示していない
			if (!isMarkerDisplay_)
			{
				if (numLockOn_ > 0)
				{
					// The marker appears on the first frame numLockOn_ is positive, at the unit's
					// current targetRegion.
					showMarker_(unit.param.targetRegion);
					isMarkerDisplay_ = true;
					markerRegion_ = unit.param.targetRegion;
				}
			}
			// 表示している場合
			else if (isMarkerDisplay_)
			{
				// ロックオン０
				if (numLockOn_ == 0)
				{
					hideMarker_();
					isMarkerDisplay_ = false;

					markerRegion_ = RpgUnitRegion.Invalid;
				}
				// マーカーの位置が違う
				else if (markerRegion_ != unit.param.targetRegion)
				{
					// When the target region changes, the marker moves: all effects are removed,
					// then one is spawned on the new region.
					hideMarker_();
					markerRegion_ = unit.param.targetRegion;
					showMarker_(markerRegion_);
				}
			}
		}

		/// <summary>
		/// 指定した部位のTransformを取得します.
		/// </summary>
		/// <returns>The transform.</returns>
		/// <param name="region">Region.</param>
		public Transform GetTransform(RpgUnitRegion region)
		{
			foreach (MarkerInfo info in infos_)
			{
				if (info.region == region)
				{
					return info.transform;
				}
			}

			// An unknown region logs an error and falls back to the model's root transform, so
			// callers never get null.
			SysDebug.LogError("Region not found: unitId={0}, region={1}", unit_.unitId, region);

			return unit_.component.transform;
		}

		/// <summary>
		/// マーカーを表示します.
		/// </summary>
		/// <param name="region">Region.</param>
		void showMarker_(RpgUnitRegion region)
		{
			foreach (MarkerInfo info in infos_)
			{
				if (info.region != region) continue;

				// An effect is created once per entry, so a repeated show on the same region
				// reuses it.
				if (info.effect == null)
				{
					GameObject effect = RpgResourceManager.GetPrefab(RpgResourceType.LockonEffect, RpgResourceLockonEffect.Lockon).InstantiateAsChild(info.transform);
					info.effect = effect;
				}
			}
		}
		
		/// <summary>
		/// マーカーを非表示にします.
		/// </summary>
		void hideMarker_()
		{
			foreach (MarkerInfo info in infos_)
			{
				if (info.effect != null)
				{
					GameObject.Destroy(info.effect);
					info.effect = null;
				}
			}
		} 
	}
}
