/*
 * Fills one list cell with a gacha feature entry: its icon, count, a title from the item text, a
 * description and a single lit rarity marker. The feature is stored so that callers can read it
 * back through feature.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIGachaItemList : SimUICell
    {
        public SimJsonGachaFeatureData feature { get { return this.featureData_; } }

        private SimJsonGachaFeatureData featureData_;

        [SerializeField]
        private SimUICommonIcon _icon = null;

        [SerializeField]
        private UILabel _labelNum = null;

        [SerializeField]
        private UILabel _labelTitle = null;

        [SerializeField]
        private UILabel _labelText = null;
        
        [SerializeField]
        private GameObject _goText = null;

        [SerializeField] 
        private GameObject[] _goRarity = null;
        
        
        ///<summary>
        /// セットアップ
        ///</summary>
        public void Setup(SimJsonGachaFeatureData featureData)
        {
            this.featureData_ = featureData;
            
            // Value1 supplies the title and Value2 the fallback description.
            var textItem = SimItemUtil.GetItemText(featureData.id, featureData.level);
            
            this._icon.Setup(featureData.id, featureData.level, false, -1, 0);
            this._labelNum.text = featureData.num.ToString();
            this._labelTitle.text = textItem.Value1;
            
            this._goText.SetActive(true);
            // The description comes from the feature's own text first, then from the item's
            // Value2.
            if (!featureData.text.IsNullOrEmpty())
            {
                this._labelText.text = featureData.text;
            } else if (!textItem.Value2.IsNullOrEmpty()) 
            { 
                this._labelText.text = textItem.Value2; 
            } else
            {
                // With no text at all the text object is switched off; it is switched back on
                // above when a reused cell gets a feature with text.
                this._goText.SetActive(false);
            }
            
            // Rarity maps to marker rarity-1, clamped into the array, e.g. rarity 0 shows marker
            // 0, and rarity 9 with five markers shows marker 4.
            int tempRarity = featureData.rarity - 1;

            if (tempRarity < 0) { tempRarity = 0; }
            if (tempRarity >= _goRarity.Length) { tempRarity = _goRarity.Length-1; }

            for (int i = 0; i < _goRarity.Length; i++)
            {
                _goRarity[i].SetActive(i == tempRarity);
            }
        }
        
    }
}
