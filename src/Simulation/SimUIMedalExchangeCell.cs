/*
 * Draws one medal exchange entry. An item trade (cell 3) shows the item name, detail and count. A
 * gear trade (cell 2) shows the gear name, burst name, ability name and one rarity mark from the
 * gear's base data. Both show the medal price and tag their buttons with numbers. The second
 * overload draws a single piece of a gear-set trade the same way, and any unsupported cell hides
 * the entry.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIMedalExchangeCell : SimUICell
    {
        [SerializeField]
        private SimUICommonIcon _icon;

        [SerializeField]
        private UILabel _labelTitle;

        [SerializeField]
        private UILabel _labelDetail;

        [SerializeField]
        private GameObject _goItem;

        [SerializeField]
        private GameObject _goGear;

        [SerializeField]
        private GameObject[] _goRaritys;

        [SerializeField]
        private UILabel _labelGearName;

        [SerializeField]
        private UILabel _labelAbilityName;

        [SerializeField]
        private UILabel _labelPrice;

        [SerializeField]
        private SimUIButton _button;

        public SimUIButton button { get { return _button; } }
        public SimUIButton buttonIcon { get { return _icon.button; } }

        /// <summary>
        /// Null, or a cell other than 2 or 3, hides the entry.
        /// </summary>
        public void Setup(SimJsonTradeData tradeData)
        {
            if (tradeData == null)
            {
                gameObject.SetActive(false);
                return;
            }
            // cell 3 is an item trade: the item visuals are on, and the gear visuals and every
            // rarity mark are off.
            if (tradeData.cell == 3)
            {
                gameObject.SetActive(true);
                _goItem.SetActive(true);
                _goGear.SetActive(false);
                _labelDetail.text = tradeData.detail;
                // A gear-type item with a num of 1 shows its name alone. Anything else appends x
                // and the count returned by GetItemNum.
                if (SimItemUtil.GetItemType(tradeData.itemId) == SimItemType.Gear && tradeData.num == 1)
                {
                    _labelTitle.text = SimItemUtil.GetItemName(tradeData.itemId);
                }
                else
                {
                    _labelTitle.text = SimItemUtil.GetItemName(tradeData.itemId) + "x" + SimItemUtil.GetItemNum(tradeData.itemId, tradeData.num);
                }
                _labelPrice.text = "x" + tradeData.medal.ToString();
                _icon.Setup(tradeData.itemId, 1, false, -1, 0);
                // The icon button gets 0 for items, while the gear branch gives it the trade id.
                _icon.button.buttonNo = 0;
                _button.buttonNo = tradeData.tradeId;
                foreach (var e in _goRaritys)
                {
                    e.SetActive(false);
                }
            }
            else if (tradeData.cell == 2)
            {
                gameObject.SetActive(true);
                _goItem.SetActive(false);
                _goGear.SetActive(true);
                // The ability name is read from awake at the gear's awakeCount.
                SimJsonGearData gear = tradeData.gear;
                SimJsonGearBaseData gearBase = SimBaseDataUtil.GetBaseData(gear);
                _labelTitle.text = gearBase.name;
                _labelGearName.text = gearBase.gearBurstName;
                _labelAbilityName.text = gearBase.awake[gear.awakeCount].abilityName;
                _labelPrice.text = "x" + tradeData.medal.ToString();
                _icon.CreateMonsterIcon().Setup(tradeData.gear.id, false, 1, false, 0);
                _icon.button.buttonNo = tradeData.tradeId;
                _button.buttonNo = tradeData.tradeId;
                // Rarity is clamped to 1–5 and lights the single mark at index rarity - 1. Rarity
                // 7 lights index 4, and rarity 0 lights index 0.
                int rarity = Mathf.Clamp(gearBase.rarity, 1, 5);
                for (int i = 0; i < _goRaritys.Length; ++i)
                {
                    _goRaritys[i].SetActive(rarity == (i + 1));
                }
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }

        /// <summary>
        /// Draws one piece of a gear-set trade. Only cell 2 is shown; any other value hides the
        /// entry.
        /// </summary>
        public void Setup(SimJsonTradeDataGear tradeData)
        {
            if (tradeData.cell == 2)
            {
                gameObject.SetActive(true);
                _goItem.SetActive(false);
                _goGear.SetActive(true);
                SimJsonGearData gear = tradeData.gear;
                SimJsonGearBaseData gearBase = SimBaseDataUtil.GetBaseData(gear);
                _labelTitle.text = gearBase.name;
                _labelGearName.text = gearBase.gearBurstName;
                _labelAbilityName.text = gearBase.awake[gear.awakeCount].abilityName;
                _labelPrice.text = "x" + tradeData.medal.ToString();
                _icon.CreateMonsterIcon().Setup(tradeData.gear.id, false, 1, false, 0);
                _icon.button.buttonNo = tradeData.tradeId;
                _button.buttonNo = tradeData.tradeId;
                int rarity = Mathf.Clamp(gearBase.rarity, 1, 5);
                for (int i = 0; i < _goRaritys.Length; ++i)
                {
                    _goRaritys[i].SetActive(rarity == (i + 1));
                }
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
