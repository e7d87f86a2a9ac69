/*
 * Fills one gacha list cell, either from a gacha feature or from a medal trade. cell 1 means a
 * four-piece gear set and other values mean a single gear. The sub-panels hide themselves when
 * given nothing of their kind. For features with several stages, an evolution button steps
 * evolutionIndex_ through the gear or gear-set array, wrapping to the start. Each press redraws
 * the pickup panels and the common parts for that stage, and the button label switches between
 * later and earlier.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGachaSoubiList : SimUICell
    {
        [SerializeField]
        private SimUIGachaPickupListSet _pickupListSet;

        [SerializeField]
        private SimUIGachaPickupGear _pickupGear;

        [SerializeField]
        private SimUIMedalExchangeListSet _medalExchangeListSet;

        [SerializeField]
        private SimUIGachaCommonParts _commonParts;

        [SerializeField]
        private float _heightMedalExchangeListSet;

        /// <summary>
        /// Index of the gear or gear set being shown, with 0 being the first.
        /// </summary>
        private int evolutionIndex_;
        private SimJsonGachaFeatureData featureData_;

        public SimUIGachaPickupListSet pickupListSet { get { return _pickupListSet; } }
        public SimUIGachaPickupGear pickupGear { get { return _pickupGear; } }
        public SimUIMedalExchangeListSet medalExchangeListSet { get { return _medalExchangeListSet; } }
        public SimUIGachaCommonParts commonParts { get { return _commonParts; } }
        public SimJsonGachaFeatureData feature { get { return featureData_; } }

        public void SetupGachaFeature(SimJsonGachaFeatureData featureData, int index)
        {
            featureData_ = featureData;

            // Passing null hides the medal exchange set. The pickup list set also hides itself
            // unless cell is 1.
            _pickupListSet.Setup(featureData, 0);
            _pickupGear.Setup(featureData, 0);
            _medalExchangeListSet.Setup(null);
            // A cell-1 feature is shown by the ids of its four pieces; any other value shows the
            // first single gear.
            if (featureData.cell == 1)
            {
                _commonParts.SetupGearSet(
                    featureData.gearSet[0].weapon.id,
                    featureData.gearSet[0].head.id,
                    featureData.gearSet[0].armor.id,
                    featureData.gearSet[0].gauntlet.id,
                    featureData.title,
                    featureData.name,
                    featureData.rarity,
                    index,
                    featureData.rateUp);
            }
            else
            {
                _commonParts.SetupGear(featureData.gear[0], featureData.title, index, featureData.rateUp);
            }

            // The evolution button appears only when there is more than one stage, and it starts
            // by offering the later stage.
            if (featureData.gear.Length > 1 || featureData.gearSet.Length > 1)
            {
                _commonParts.buttonEvolution.isDisplay = true;
                _commonParts.labelEvolution.text = SysTextData.GetText("gacha_evolution_after");
            }
            else
            {
                _commonParts.buttonEvolution.isDisplay = false;
            }

            evolutionIndex_ = 0;
        }

        public void SetupTradeData(SimJsonTradeData tradeData, int index, string limitText)
        {
            // Trade data hides both pickup panels and sizes the cell for the medal exchange
            // layout.
            _pickupListSet.Setup(null, 0);
            _pickupGear.Setup(null, 0);
            _medalExchangeListSet.Setup(tradeData);
            height = _heightMedalExchangeListSet;
            // A cell-1 trade shows its four pieces as a set; otherwise the single gear is shown.
            // No rate-up text is passed for trades.
            if (tradeData.cell == 1)
            {
                _commonParts.SetupGearSet(tradeData.weapon.gear.id,
                    tradeData.helmet.gear.id,
                    tradeData.armor.gear.id,
                    tradeData.gauntlet.gear.id,
                    tradeData.text,
                    tradeData.name,
                    tradeData.rarity,
                    index, string.Empty);
                _commonParts.SetupMedalGearSet(tradeData.name, tradeData.rarity, limitText);
            }
            else
            {
                _commonParts.SetupGear(tradeData.gear, tradeData.text, index, string.Empty);
                commonParts.SetupMedalGear(tradeData.gear, limitText);
            }
        }

        /// <summary>
        /// Advances to the next evolution stage, wrapping to the first, and redraws every panel for
        /// it. The index is wrapped before any array is read with it.
        /// </summary>
        public void ReSetupGachaFeature(SimJsonGachaFeatureData featureData, int index)
        {
            evolutionIndex_++;
            SetupEvolutionButton(featureData);

            _pickupListSet.Setup(featureData, evolutionIndex_);
            _pickupGear.Setup(featureData, evolutionIndex_);
            _medalExchangeListSet.Setup(null);
            if (featureData.cell == 1)
            {
                _commonParts.ReSetupGearSet(
                    featureData.gearSet[evolutionIndex_].weapon.id,
                    featureData.gearSet[evolutionIndex_].head.id,
                    featureData.gearSet[evolutionIndex_].armor.id,
                    featureData.gearSet[evolutionIndex_].gauntlet.id,
                    featureData.title,
                    featureData.name,
                    featureData.rarity,
                    index,
                    featureData.rateUp);
            }
            else
            {
                _commonParts.ReSetupGear(featureData.gear[evolutionIndex_], featureData.title, index, featureData.rateUp);
            }

            if (featureData.gear.Length > 1 || featureData.gearSet.Length > 1)
            {
                _commonParts.buttonEvolution.isDisplay = true;
            }
            else
            {
                _commonParts.buttonEvolution.isDisplay = false;
            }
        }

        /// <summary>
        /// Wraps evolutionIndex_ against the array that matches cell and sets the label. After a
        /// wrap it offers the later stage, and on the last stage the earlier one. With three gear
        /// sets, presses go to 1 (label unchanged), then 2 (before), then 3 wraps to 0 (after).
        /// </summary>
        private void SetupEvolutionButton(SimJsonGachaFeatureData featureData)
        {
            if (featureData.cell == 1)
            {
                if (evolutionIndex_ >= featureData.gearSet.Length)
                {
                    _commonParts.labelEvolution.text = SysTextData.GetText("gacha_evolution_after");
                    evolutionIndex_ = 0;
                }
                if (evolutionIndex_ == featureData.gearSet.Length - 1)
                {
                    _commonParts.labelEvolution.text = SysTextData.GetText("gacha_evolution_before");
                }
            }
            else
            {
                if (evolutionIndex_ >= featureData.gear.Length)
                {
                    _commonParts.labelEvolution.text = SysTextData.GetText("gacha_evolution_after");
                    evolutionIndex_ = 0;
                }
                if (evolutionIndex_ == featureData.gear.Length - 1)
                {
                    _commonParts.labelEvolution.text = SysTextData.GetText("gacha_evolution_before");
                }
            }
        }
    }
}
