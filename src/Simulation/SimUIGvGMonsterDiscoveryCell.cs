/*
 * A list cell in the monster discovery dialog that shows one discovery record: the monster icon
 * with its level, the discovery time as hours and minutes, the monster's base-data name and the
 * hunter's name. Passing null shows a hidden icon and placeholder text instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGvGMonsterDiscoveryCell : SimUICell
    {
        SimJsonGvGQuestMonsterData jsonData_;

        [SerializeField]
        SimUICommonIcon _icon;
        [SerializeField]
        UILabel _labelTime;
        [SerializeField]
        UILabel _labelMonster;
        [SerializeField]
        UILabel _labelHunter;

        public void Setup(SimJsonGvGQuestMonsterData jsonData = null)
        {
            jsonData_ = jsonData;

            if (jsonData_ == null)
            {
                _icon.CreateGearIcon().SetupSecret();
                _labelTime.text = "--:--";
                _labelMonster.text = "??????";
                _labelHunter.text = "??????";
                return;
            }

            // monsterData is read without a null check, so the monster id must exist in the base
            // data.
            var monsterData = SimBaseDataUtil.GetMonsterBaseData(jsonData.monsterId);
            _icon.CreateGearIcon().Setup(jsonData.monsterId, false, jsonData.lv, false);
            _icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
            // The server time is converted by SysTime and shown in 24-hour HH:mm form.
            _labelTime.text = SysTime.GetDateTime(jsonData.time).ToString("HH:mm");
            _labelMonster.text = monsterData.name;
            _labelHunter.text = jsonData.hunter;
        }
    }
}
