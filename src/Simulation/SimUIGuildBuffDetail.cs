/*
 * Fills a detail panel from one guild shrine building record. Setup copies the building's name,
 * level, experience, bonus texts and description into the labels, and derives the progress bar
 * from its experience figures. The open animation and OK button are exposed so other code can play
 * the panel and react to the button.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGuildBuffDetail : MonoBehaviour
    {
        // animation
        [SerializeField] private Animation _animOpen;

        // button
        [SerializeField] private SimUIButton _buttonOK;

        // label
        [SerializeField] private UILabel _labelAttrName;
        [SerializeField] private UILabel _labelLevelNum;
        [SerializeField] private UILabel _labelExpNum;
        [SerializeField] private UISlider _sliderExp;
        [SerializeField] private UILabel _labelExpNext;
        [SerializeField] private UILabel _labelAllQuestAttr;
        [SerializeField] private UILabel _labelAllQuestBuff;
        [SerializeField] private UILabel _labelGuildQuestAttr;
        [SerializeField] private UILabel _labelGuildQuestBuff;
        [SerializeField] private UILabel _labelAbout;

        // get/set
        public Animation animOpen { get { return _animOpen; } }
        public SimUIButton buttonOK { get { return _buttonOK; } set { _buttonOK = value;} }

        // public function ----------------------------------------------- //
        public void Setup(SimJsonGuildShrineBuilding building)
        {
            _labelAttrName.text = building.name;
            _labelLevelNum.text = building.level.ToString();
            _labelExpNum.text = building.exp.ToString();
            // The bar shows progress within the current level as exp / (exp + expNext). For
            // example, exp 30 and expNext 70 give 30 / 100 = 0.3.
            _sliderExp.value = (float)building.exp / (float)(building.exp + building.expNext);
            // The localized "guild_next_level" text gets the remaining experience as its argument.
            _labelExpNext.text = DRAROTEC.SysTextData.GetText("guild_next_level", building.expNext.ToString());
            _labelAllQuestAttr.text = building.affect;
            _labelAllQuestBuff.text = building.affectValue;
            _labelGuildQuestAttr.text = building.affectGuild;
            _labelGuildQuestBuff.text = building.affectGuildValue;
            _labelAbout.text = building.detail;
        }
    }
}
