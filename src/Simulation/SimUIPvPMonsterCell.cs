/*
 * Shows one PvP formation slot in a cell. Setup shows the position tag and ratio for the slot's
 * position and toggles the change and remove buttons. For an occupied slot it shows the monster's
 * names and an icon taken from the slot's breed data. An empty slot, with monsterId 0, shows blank
 * names and a "no formation" text in place of the ratio.
 */
namespace Simulation
{
    using UnityEngine;
    using DRAROTEC;

    /// <summary>
    /// PvPフォーメーションのモンスターセル
    /// </summary>
    public class SimUIPvPMonsterCell : SimUICell
    {
        private SimJsonPvPFormationData jsonData_;
        private SimJsonMonsterBaseData monsterBaseData_;

        [SerializeField]
        private UILabel _labelMonsterName = null;

        [SerializeField]
        private UILabel _labelNickName = null;

        [SerializeField]
        private SimUICommonIcon _icon = null;

        [SerializeField]
        private UILabel _labelRatio = null;

        [SerializeField]
        private SimUIButton _buttonChange = null;

        [SerializeField]
        private SimUIButton _buttonRemove = null;

        [SerializeField]
        private SimUIGuildMonsterTag _tag = null;

        /// <summary>
        /// 状態遷移ボタン
        /// </summary>
        public SimUIButton button
        {
            get { return _buttonChange; }
        }

        public SimUIButton buttonRemove
        {
            get { return _buttonRemove; }
        }

        /// <summary>
        /// The icon's own button; the formation window allows it to be null.
        /// </summary>
        public SimUIButton buttonIcon
        {
            get { return _icon.button; }
        }

        public SimJsonPvPFormationData formation
        {
            get { return jsonData_;  }
        }

        /// <summary>
        /// infos is indexed by the slot's position, so position must be a valid index into it;
        /// isDisply sets whether both buttons are displayed.
        /// </summary>
        public void Setup(SimJsonPvPFormationData jsonData, SimGuildFormationInfo[] infos, bool isDisply)
        {
            jsonData_ = jsonData;

            _labelRatio.text = infos[jsonData.position].ratioString;
            _tag.Setup((SimGuildMonsterPosition)jsonData.position);
            _buttonChange.isDisplay = isDisply;
            _buttonRemove.isDisplay = isDisply;


            // The ratio set above is overwritten with the placeholder text, and the icon is left
            // as it was.
            if (jsonData_.monsterId == 0)
            {
                _labelMonsterName.text = string.Empty;
                _labelNickName.text = string.Empty;
                _labelRatio.text = SysTextData.GetText("pvp_none_formation");
            }
            else
            {
                // An occupied slot requires a non-null breed, whose id picks the base data for the
                // species name and the icon.
                monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData(jsonData_.breed.id);
                _labelMonsterName.text = DRAROTEC.SysTextData.GetText("breed_nick_name", monsterBaseData_.name);
                _labelNickName.text = jsonData_.breed.name;

                _icon.Setup(jsonData_.breed.id, jsonData_.breed.level, false);
                _icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
            }
        }
    }
}
