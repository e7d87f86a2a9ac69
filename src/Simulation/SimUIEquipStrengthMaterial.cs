/*
 * Shows the enhancement material summary. Setup fills the gold cost and gained experience from
 * SimParamManager.strengthParameter and resets the four level labels to "0", which callers then
 * overwrite through the properties. SetupColor switches each of three labels between a TweenColor
 * animation and a fixed color. Each of those labels therefore needs a TweenColor component, or
 * GetComponent returns null and the access throws.
 */
using UnityEngine;
using DRAROTEC; //※必須

namespace Simulation
{
    //==================================================================================================//
    // 強化素材
    //==================================================================================================//
    public class SimUIEquipStrengthMaterial : MonoBehaviour
    {
        //==================================================================================================//
        //   public
        //==================================================================================================//
        //-----------------------------------------------------//
        // プロパティ
        //-----------------------------------------------------//
        public UILabel needGoldLabel
        {
            get { return (_needGoldLabel); }
            set { _needGoldLabel = value; }
        }

        public UILabel gainedExpLabel
        {
            get { return (_gainedExpLabel); }
            set { _gainedExpLabel = value; }
        }

        public UILabel beforeLevel
        {
            get { return (_beforeLevel); }
            set { _beforeLevel = value; }
        }

        public UILabel afterLevel
        {
            get { return (_afterLevel); }
            set { _afterLevel = value; }
        }

        public UILabel beforeMaxLevel
        {
            get { return (_beforeMaxLevel); }
            set { _beforeMaxLevel = value; }
        }

        public UILabel afterMaxLevel
        {
            get { return (_afterMaxLevel); }
            set { _afterMaxLevel = value; }
        }

        public SimUIButton OkButton
        {
            get { return (_okButton); }
            set { _okButton = value; }
        }

        public SimUIButton ResetButton
        {
            get { return (_resetButton); }
            set { _resetButton = value; }
        }

        //-----------------------------------------------------//
        // パブリックメソッド
        //-----------------------------------------------------//
        public void Setup()
        {
			// Reads the shared parameter once; changes made to it later are not reflected until
			// Setup is called again.
			SimStrengthParameter param = SimParamManager.strengthParameter;
            _needGoldLabel.text = param.needGold.ToString();
            _gainedExpLabel.text = param.getExp.ToString();
            // These zeros are placeholders until a caller writes the real before and after values.
            _beforeLevel.text = "0";
            _afterLevel.text = "0";
            _beforeMaxLevel.text = "0";
            _afterMaxLevel.text = "0";
        }

		public void SetupColor(bool isLevelUp, bool isLimit)
		{
			// Experience animates only when some is gained. Otherwise the tween is disabled first,
			// so it cannot overwrite the fixed white that follows.
			if (SimParamManager.strengthParameter.getExp > 0)
			{
				_gainedExpLabel.GetComponent<TweenColor>().enabled = true;
			}
			else
			{
				_gainedExpLabel.GetComponent<TweenColor>().enabled = false;
				_gainedExpLabel.color = Color.white;
			}

			if (isLevelUp)
			{
				_afterLevel.GetComponent<TweenColor>().enabled = true;
			}
			else
			{
				_afterLevel.GetComponent<TweenColor>().enabled = false;
				_afterLevel.color = Color.white;
			}

			if (isLimit)
			{
				_afterMaxLevel.GetComponent<TweenColor>().enabled = true;
			}
			else
			{
				_afterMaxLevel.GetComponent<TweenColor>().enabled = false;
				// The resting color for the max level is yellow, not white as for the other two
				// labels.
				_afterMaxLevel.color = new Color32(255, 254, 0, 255);
			}
		}

        //==================================================================================================//
        //  private
        //==================================================================================================//
        [SerializeField]
        private UILabel _needGoldLabel;

        [SerializeField]
        private UILabel _gainedExpLabel;

        [SerializeField]
        private UILabel _beforeLevel;

        [SerializeField]
        private UILabel _afterLevel;

        [SerializeField]
        private UILabel _beforeMaxLevel;

        [SerializeField]
        private UILabel _afterMaxLevel;

        [SerializeField]
        private SimUIButton _okButton;

        [SerializeField]
        private SimUIButton _resetButton;
    }
}
