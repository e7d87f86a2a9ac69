/*
 * Maps UI panel ids to Unity layers offset by 27 and turns a layer into its single-bit mask.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>Layerユーティリティ.</summary>
	public class SysLayerUtil
	{
		/// <summary>パネルIDからLayerIDを取得.</summary>
		public static SysUILayerId LayerIdFromPanelId(SysUIPanelId panelId)
		{
			// Panel id 2 gives layer 29 and mask 1 << 29.
			return (SysUILayerId)(27 + (int)panelId);
		}

		/// <summary>LayerIDからLayerMaskを取得.</summary>
		public static SysUILayerMask LayerMaskFromLayerId(SysUILayerId layerId)
		{
			return (SysUILayerMask)(1 << (int)layerId);
		}

		/// <summary>パネルIDからLayerMaskを取得.</summary>
		public static SysUILayerMask LayerMaskFromPanelId(SysUIPanelId panelId)
		{
			return LayerMaskFromLayerId(LayerIdFromPanelId(panelId));
		}
	}
}
