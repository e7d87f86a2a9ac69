/*
 * Builds sprite keys for title records from their category and their rarity, with the rarity
 * zero-padded to two digits.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimDegreeUtil
	{

		/// <summary>
		/// 称号のタイトルスプライトキー
		/// </summary>
		public static string GetSpriteTitle (SimJsonDegreeData jsonData)
		{
			string category = string.Empty;
			// Categories 0 and 1, and any value not listed, all map to "hunt".
			switch (jsonData.category) {
			case 0:
			default:
				category = "hunt";
				break;
			case 1:
				category = "hunt";
				break;
			case 2:
				category = "battle";
				break;
			case 3:
				category = "guild";
				break;
			case 4:
				category = "others";
				break;
			}
			// Example: category 2 with rarity 3 gives "spr_title_battle_03".
			return "spr_title_" + category + "_{0:D2}".FormatString (jsonData.rarity);
		}

		/// <summary>
		/// 称号のプレートスプライトキー
		/// </summary>
		public static string GetSpritePlate (SimJsonDegreeData jsonData)
		{
			return "spr_title_name_plate_{0:D2}".FormatString (jsonData.rarity);
		}
	}
}
