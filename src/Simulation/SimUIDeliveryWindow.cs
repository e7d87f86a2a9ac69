/*
 * Backs a delivery confirmation window for gear or orbs. Setup resets the gain counters to "0",
 * hides the warning and fills the title, detail, warning and question texts for the chosen type.
 * SetDeliveryGearIcon shows icons for the rarer gear in the selection. SetDeliveryPackageText
 * writes a summary per category into two optional labels whose lines match row by row. The labels
 * and buttons are exposed so callers can set gains and reach the buttons.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIDeliveryWindow : MonoBehaviour
	{
		[SerializeField] private UILabel _gainGoldLabel;
		public UILabel gainGoldLabel {
			get{ return _gainGoldLabel; }
			set{ _gainGoldLabel = value; }
		}

		[SerializeField] private UILabel _gainHunterMedalLabel;
		public UILabel gainHunterMedalLabel {
			get{ return _gainHunterMedalLabel; }
			set{ _gainHunterMedalLabel = value; }
		}

		[SerializeField] private UILabel _gainRewardLabel;
		public UILabel gainRewardLabel {
			get{ return _gainRewardLabel; }
			set{ _gainRewardLabel = value; }
		}

		[SerializeField] private SimUIButton _okButton;
		public SimUIButton OkButton {
			get{ return _okButton; }
			set{ _okButton = value; }
		}

		[SerializeField] private SimUIButton _noButton;
		public SimUIButton NoButton {
			get{ return _noButton; }
			set{ _noButton = value; }
		}

		[SerializeField] private UILabel _warningLabel;
		public UILabel warningLabel {
			get{ return _warningLabel; }
			set{ _warningLabel = value; }
		}

		[SerializeField] private UILabel _titleLabel;
		[SerializeField] private UILabel _detailLabel;
		[SerializeField] private UILabel _questionLabel;

		[SerializeField] private GameObject _medalObject;
		[SerializeField] private GameObject _rewardObject;

		[SerializeField] private Transform[] _iconPos;

		[SerializeField] private UILabel _packageLabel;
		[SerializeField] private UILabel _packageNumLabel;

		[SerializeField] private Animation _anime;

		public Animation anime{ get{ return _anime; } }

		private GameObject[] goIcon_;

		/// <summary>
		/// Gear whose base rarity is below this value gets no icon in SetDeliveryGearIcon.
		/// </summary>
		private const int WARNING_RARE = 4;

		/// <summary>
		/// Orb delivery hides the medal and reward objects. A type other than Gear or Orb leaves
		/// the texts and those objects as they were.
		/// </summary>
		public void Setup(DeliveryWindowType type = DeliveryWindowType.Gear){
			_gainGoldLabel.text = "0";
			_gainHunterMedalLabel.text = "0";
			_gainRewardLabel.text = "0";
			_warningLabel.gameObject.SetActive(false);

			if (type == DeliveryWindowType.Gear) {
				_titleLabel.text = SysTextData.GetText("equip_gear_delivery");
				_detailLabel.text = SysTextData.GetText("equip_delivery_text01");
				_warningLabel.text = SysTextData.GetText("equip_delivery_text02");
				_questionLabel.text = SysTextData.GetText("equip_delivery_text03");
				_medalObject.SetActive(true);
				_rewardObject.SetActive(true);
			} else if (type == DeliveryWindowType.Orb) {
				_titleLabel.text = SysTextData.GetText("equip_orb_delivery");
				_detailLabel.text = SysTextData.GetText("equip_delivery_text04");
				_warningLabel.text = SysTextData.GetText("equip_delivery_text05");
				_questionLabel.text = SysTextData.GetText("equip_delivery_text06");
				_medalObject.SetActive(false);
				_rewardObject.SetActive(false);
			}

			// The package labels may be unassigned, so they are cleared only when present.
			if (_packageLabel != null) {
				_packageLabel.text = string.Empty;
			}

			if (_packageNumLabel != null) {
				_packageNumLabel.text = string.Empty;
			}
		}

		/// <summary>
		/// Walks the array up to its first null entry and skips gear below WARNING_RARE. Each
		/// remaining gear gets an icon under the next _iconPos slot, with its level shown. For
		/// rarities [3, 5, null, 6], only the rarity 5 gear gets an icon, at _iconPos[0], and the
		/// entry after the null is never read. The count index must stay below both the 10 slots of
		/// goIcon_ and the length of _iconPos.
		/// </summary>
		public void SetDeliveryGearIcon(SimJsonGearData[] gearData){
			goIcon_ = new GameObject[10];

			int count = 0;
			for(int i = 0; i < gearData.Length; i++){
				if (gearData [i] == null) {
					break;
				}

				if (SimBaseDataUtil.GetBaseData (gearData [i]).rarity < WARNING_RARE) {
					continue;
				}

				goIcon_ [count] = SimResourceManager.GetPrefab ("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab")
					.InstantiateAsChild (_iconPos [count]);
				goIcon_ [count].GetComponent<SimUIGearIcon> ().Setup (gearData [i], false, false);
				goIcon_ [count].GetComponent<SimUIGearIcon> ().showLabel = SimUIGearIcon.IconLabel.Level;
				count++;
			}
		}

		/// <summary>
		/// Adds one line per nonzero category to text and the matching count to numText, so both
		/// labels line up row by row. Purpose categories come first, then rarity bands, and the
		/// method does nothing if either label is unassigned.
		/// </summary>
		public void SetDeliveryPackageText(int common, int unCommon, int rare, int sRare, int ssRare, int sssRare, int expGear, int sellGear, int evoGear, int breedGear){
			if (_packageLabel == null || _packageNumLabel == null) {
				return;
			}

			string  text = string.Empty;
			string numText = string.Empty;

			if (expGear > 0) {
				text += SysTextData.GetText ("equip_package_text_purpose02") + "ギア\n";
				numText += SysTextData.GetText("equip_soul_num", expGear) + "\n";

			}

			if (sellGear > 0) {
				text += SysTextData.GetText ("equip_package_text_purpose03") + "ギア\n";
				numText += SysTextData.GetText("equip_soul_num", sellGear) + "\n";
			}

			if (evoGear > 0) {
				text += SysTextData.GetText ("equip_package_text_purpose04") +  "ギア\n";
				numText += SysTextData.GetText ("equip_soul_num", evoGear) + "\n";
			}

			if (breedGear > 0) {
				text += SysTextData.GetText ("equip_package_text_purpose05") +  "ギア\n";
				numText += SysTextData.GetText ("equip_soul_num", breedGear) + "\n";
			}

			// The four lowest rarities share one line, labeled from rarity01 to rarity04, with
			// their summed count. For example, common 2 and rare 3 give a single line with count
			// 5.
			if (common > 0 || unCommon > 0 || rare > 0 || sRare > 0) {
				text += SysTextData.GetText ("equip_package_text_rarity01") + "～" 
					+ SysTextData.GetText ("equip_package_text_rarity04") + "\n";
				numText += SysTextData.GetText ("equip_soul_num", common + unCommon + rare + sRare) + "\n";
			}

			if (ssRare > 0) {
				text += SysTextData.GetText ("equip_package_text_rarity05") + "\n";
				numText += SysTextData.GetText ("equip_soul_num", ssRare) + "\n";
			}

			if (sssRare > 0) {
				// The [ff0000] ... [-] markup shows the top-rarity line and its count in red in
				// the label.
				text += "[ff0000]" + SysTextData.GetText ("equip_package_text_rarity06") + "[-]\n";
				numText += "[ff0000]" + SysTextData.GetText ("equip_soul_num", sssRare) + "[-]\n";
			}

			_packageLabel.text = text;
			_packageNumLabel.text = numText;
		}
	}
}
