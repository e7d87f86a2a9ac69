/*
 * Maps gacha capsule data to a numeric capsule color code. An effectRate of 4 or 6 always uses the
 * type-and-rarity mapping. Otherwise capsuleColor 2 gives 8, 1 gives 7, and any other value falls
 * back to the type-and-rarity mapping.
 */
namespace Simulation
{
	public class SimGachaUtil
	{
		public enum CapsuleType
		{
			Gear,
			GearSet,
			Item
		}

		public static int GetCapsuleColor (SimJsonGachaCapsuleData capsuleType)
		{
			if (capsuleType.effectRate == 4 || capsuleType.effectRate == 6) {
				return GetCapsuleColor (GetCapusuleType (capsuleType), capsuleType.rarity);
			}

			if (capsuleType.capsuleColor == 2) {
				return 8;
			} else if (capsuleType.capsuleColor == 1) {
				return 7;
			} else {
				return GetCapsuleColor (GetCapusuleType (capsuleType), capsuleType.rarity);
			}
		}

		/// <summary>
		/// Gear gives 0 up to rarity 2, 1 at rarity 3 and 2 above; gear sets always give 3; items
		/// give 4, 5 or 6 with the same thresholds.
		/// </summary>
		public static int GetCapsuleColor (CapsuleType type, int rarity)
		{
			int capsuleColor;
			switch (type) {
			case CapsuleType.Gear:
				if (rarity <= 2) {
					capsuleColor = 0;
				} else if (rarity <= 3) {
					capsuleColor = 1;
				} else {
					capsuleColor = 2;
				}
				break;
			case CapsuleType.GearSet:
				capsuleColor = 3;
				break;
			default:
				if (rarity <= 2) {
					capsuleColor = 4;
				} else if (rarity <= 3) {
					capsuleColor = 5;
				} else {
					capsuleColor = 6;
				}
				break;
			}

			return capsuleColor;
		}

		public static SimGachaUtil.CapsuleType GetCapusuleType (SimJsonGachaCapsuleData capsuleData)
		{
			// A nonempty set wins over the item's own type; a null set throws.
			if (capsuleData.set.Length > 0) {
				return SimGachaUtil.CapsuleType.GearSet;
			} else if (SimItemUtil.GetItemType (capsuleData.id) == SimItemType.Gear) {
				return SimGachaUtil.CapsuleType.Gear;
			}
			return SimGachaUtil.CapsuleType.Item;
		}

		public static int GetChapterNo (int lineupId)
		{
			// Integer division, so lineupId 1203 gives chapter 12.
			return lineupId / 100;
		}
	}
}
