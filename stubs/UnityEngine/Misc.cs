// Part of the UnityEngine stand-in (the engine can't be had here): layers, colour parsing and gizmos.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mask_;
		public int value { get { return mask_; } set { mask_ = value; } }
		public static implicit operator int(LayerMask mask) { return mask.mask_; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { mask_ = mask }; }

		// The project's layer table (its settings) is not here: the built-in layers keep their numbers, and each
		// other name gets the next free user layer the first time it is asked for.
		static readonly List<string> layers_ = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = layers_.IndexOf(layerName);
			if (i >= 0) return i;
			if (layers_.Count >= 32) return -1;
			layers_.Add(layerName);
			return layers_.Count - 1;
		}
	}

	public static class ColorUtility
	{
		// "#RGB", "#RRGGBB", "#RGBA" or "#RRGGBBAA".
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = Color.black;
			if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#') return false;
			string hex = htmlString.Substring(1);
			if (hex.Length == 3 || hex.Length == 4)
			{
				var wide = new System.Text.StringBuilder();
				foreach (char c in hex) wide.Append(c).Append(c);
				hex = wide.ToString();
			}
			uint v;
			if (hex.Length != 6 && hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
			if (hex.Length == 6) v = (v << 8) | 0xff;
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
