/*
 * Shows the gear being enhanced. Setup fills the name, creates the gear icon once and resets both
 * level labels to the current level through ReSetup. SetupStrength then shows a before and after
 * level, the limit-break count against its maximum, and the level-up marker. ReSetup and
 * ReIconSetup use the icon made in Setup, so Setup must run first.
 */
namespace Simulation
{
  using UnityEngine;
  using DRAROTEC;
  /// <summary>
  /// 武具強化の対象武具（アイコン、名前、強化前後のレベル、上限突破回数）
  /// </summary>
  public class SimUIEquipGearStrength : MonoBehaviour
  {
    /// <summary>
    /// Created on the first Setup under _iconTransform and reused afterwards.
    /// </summary>
    private GameObject goIcon_ = null;
    [SerializeField]
    private Transform _iconTransform = null;
    [SerializeField]
    private UILabel _labelName = null;
    [SerializeField]
    private Transform _root = null;
    [SerializeField]
    private UILabel _beforeLevelLabel = null;
    [SerializeField]
    private UILabel _afterLevelLabel = null;
    [SerializeField]
    private UILabel _exceedLimitLabel = null;
    /// <summary>
    /// レベルが上がるときだけ出す矢印など
    /// </summary>
    [SerializeField]
    private GameObject _goLevelUp = null;

    public Transform root
    {
      get { return _root; }
    }

    /// <summary>
    /// 強化前の武具
    /// </summary>
    public void Setup(SimJsonGearData gearData)
    {
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      // Without base data nothing is changed, not even the icon.
      if (baseData == null)
      {
        return;
      }
      _labelName.text = baseData.name;
      if (goIcon_ == null)
      {
        goIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(_iconTransform);
      }
      // Shares the reset path, so a fresh Setup also hides the level-up marker.
      ReSetup(gearData);
    }

    /// <summary>
    /// 強化前の状態に戻す（前後とも同じレベル）
    /// </summary>
    public void ReSetup(SimJsonGearData gearData)
    {
      ReIconSetup(gearData);
      _beforeLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.level.ToString() });
      _afterLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.level.ToString() });
      // Both labels show the same level here, so the level-up marker is hidden.
      _goLevelUp.SetActive(false);
    }

    /// <summary>
    /// 強化後の見込み（または結果）。orijinGearLevel が 0 なら gearData のレベルを強化前とする
    /// </summary>
    public void SetupStrength(SimJsonGearData gearData, bool isLevelUp = true, int exceedLimit = 0, int orijinGearLevel = 0)
    {
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      if (baseData == null)
      {
        return;
      }
      // 0 means use the gear's current level, so both labels then show the same level. For
      // example, gearData.level 5 with orijinGearLevel 3 shows 3 before and 5 after.
      if (orijinGearLevel == 0)
      {
        orijinGearLevel = gearData.level;
      }
      _beforeLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { orijinGearLevel.ToString() });
      _afterLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.level.ToString() });
      // Formats the current count and baseData.exceedLimitMax through the equip_fraction text;
      // only SetupStrength writes this label.
      _exceedLimitLabel.text = DRAROTEC.SysTextData.GetText("equip_fraction", exceedLimit.ToString(), baseData.exceedLimitMax.ToString());
      _goLevelUp.SetActive(isLevelUp);
    }

    public void ReIconSetup(SimJsonGearData gearData)
    {
      // The icon is set up from the gear, then set to show its level label.
      goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData, false);
      goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
    }
  }
}
