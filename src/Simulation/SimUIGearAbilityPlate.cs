/*
 * Fills a gear ability plate in one of two ways. From a gear, it shows the gear's name, the awake
 * ability for its current awake count, and an icon built once from a prefab. From a list of
 * moncore abilities, it shows the first one's name and detail under the monster's name.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGearAbilityPlate : MonoBehaviour
    {
        #region Serialize

        [SerializeField] private UILabel _labelGear;
        [SerializeField] private UILabel _labelName;
        [SerializeField] private UILabel _labelDetail;
        [SerializeField] private GameObject _prefabGearIcon;
        [SerializeField] private Transform _rootEquipIcon;
        [SerializeField] private SimUIButton _buttonDetail;

        #endregion

        #region Variables

        private SimUIGearIcon gearIcon_;

        public SimUIGearIcon gearIcon
        {
            get { return gearIcon_; }
        }

        public SimUIButton buttonDetail
        {
            get { return _buttonDetail; }
        }

        #endregion

        public void Setup(SimJsonGearData gearData)
        {
            if (gearData == null) { return; }

            _labelGear.text = SimBaseDataUtil.GetBaseData(gearData).name;

            // awake is indexed by awakeCount, so the count must be below awake.Length. Gears with
            // no awake entries get empty name and detail labels.
            if (SimBaseDataUtil.GetBaseData(gearData).awake.Length > 0)
            {

                _labelName.text = SimBaseDataUtil.GetBaseData(gearData).awake[gearData.awakeCount].abilityName;
                _labelDetail.text = SimBaseDataUtil.GetBaseData(gearData).awake[gearData.awakeCount].abilityDetail;

            }
            else
            {
                _labelName.text = string.Empty;
                _labelDetail.text = string.Empty;
            }

            // 未生成であれば UIGearIcon を生成
            if (gearIcon_ == null)
            {
                gearIcon_ = _prefabGearIcon.InstantiateAsChild(_rootEquipIcon).GetComponent<SimUIGearIcon>();
            }

            gearIcon_.Setup(gearData, false, false);

            gearIcon_.showLabel = SimUIGearIcon.IconLabel.Level | SimUIGearIcon.IconLabel.Classes | SimUIGearIcon.IconLabel.Family;
        }
		
        /// <summary>
        /// An empty list leaves every label unchanged. Otherwise only the first ability is shown,
        /// and the gear icon is not touched.
        /// </summary>
        public void Setup(List<SimJsonAbilityBaseData> moncoreAbilityList, SimJsonMonsterBaseData monsterData)
        {
            if (moncoreAbilityList.Count == 0) { return; }

            _labelName.text = moncoreAbilityList [0].name;
            _labelDetail.text = moncoreAbilityList [0].detail;

			_labelGear.text = monsterData.name + "のモンコア";
        }
    }
}
