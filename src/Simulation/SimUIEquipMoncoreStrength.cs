/*
 * Fills the panel where a gear's moncore strengthening is shown: a gear icon, a name label and
 * before/after level labels. Setup creates the icon once and sets the name; ReSetup,
 * EndMoncoreLevelUp, SetupMoncore and ReIconSetup then refresh the icon or the level labels for
 * different stages of a level-up. The icon-refreshing methods rely on Setup having created the
 * icon first.
 */
namespace Simulation
{
  using UnityEngine;
  using DRAROTEC;

  /// <summary>
  /// 強化素材をセットするところのUI。
  /// </summary>
  public class SimUIEquipMoncoreStrength : MonoBehaviour
  {
    /// <summary>
    /// アイコンのgameobject
    /// </summary>
    private GameObject goIcon_ = null;

    [SerializeField]
    private Transform _iconTransform = null;

    [SerializeField]
    private UILabel _labelName = null;

    [SerializeField]
    private Transform _root = null;
    public Transform root
    {
      get
      {
        return _root;
      }
    }

    [SerializeField] private UILabel _beforeLevelLabel = null;
    public UILabel beforeLevelLabel
    {
      get { return _beforeLevelLabel; }
      set { _beforeLevelLabel = value; }
    }

    [SerializeField] private UILabel _afterLevelLabel = null;
    public UILabel afterLevelLabel
    {
      get { return _afterLevelLabel; }
      set { _afterLevelLabel = value; }
    }

    /// <summary>
    /// モンコア進化用
    /// </summary>
    /// <param name="gearData"></param>
    public void Setup(SimJsonGearData gearData)
    {
      // ギアのデータを取得
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      // Without base data nothing is shown, not even the icon.
      if (baseData == null)
      {
        return;
      }

      var exceedLimitString = new[] { gearData.exceedLimit.ToString() , SimBaseDataUtil.GetBaseData(gearData).exceedLimitMax.ToString()};
      // The name label is the base data name followed by a fixed suffix.
      _labelName.text = baseData.name + "のモンコア能力";

      if (_iconTransform != null)
      {
        // Instantiated only on the first call; later calls re-run Setup on the same icon.
        if (goIcon_ == null)
        {
          goIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(_iconTransform);
        }
        goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData,false, true);
        goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;

      }
    }

    public void ReSetup(SimJsonGearData gearData)
    {
      // ギアのデータを取得
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      if (baseData == null)
      {
        return;
      }

      goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData, false , true);
      goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
      // Both labels show the current moncore level, so level 3 gives the same text twice.
      _beforeLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] {gearData.moncoreLevel.ToString()});
      _afterLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.moncoreLevel.ToString() });
    }

    public void EndMoncoreLevelUp(SimJsonGearData gearData, SimJsonGearData initGearData)
    {
      // ギアのデータを取得
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      if (baseData == null)
      {
        return;
      }

      goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData, false, true);
      goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
      // Before shows initGearData's level and after shows gearData's, e.g. 3 and 5 after a
      // two-level gain.
      _beforeLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { initGearData.moncoreLevel.ToString() });
      _afterLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.moncoreLevel.ToString() });

    }



    /// <summary>
    /// ギア強化用
    /// </summary>
    /// <param name="gearData"></param>
    /// <param name="isLevelUp"></param>
    public void SetupStrength(SimJsonGearData gearData, bool isLevelUp = true, int exceedLimit = 0, int orijinGearLevel = 0)
    {
      //// ギアのデータを取得
      var baseData = SimBaseDataUtil.GetBaseData(gearData);
      if (baseData == null)
      {
        return;
      }

      //// 現在の強化レベル取得
      if (orijinGearLevel == 0)
      {
        // Zero means no level was passed, so the gear's own level is used.
        orijinGearLevel = gearData.level;
      }

      var exceedLimitString = new[] { string.Empty, SimBaseDataUtil.GetBaseData(gearData).exceedLimitMax.ToString() };
    }

    public void SetupMoncore(SimJsonGearData gearData)
    {
      if (gearData == null) return;

      // Previews a one-level gain: moncore level 4 shows before 4 and after 5.
      _beforeLevelLabel.text = DRAROTEC.SysTextData.GetText("common_level", new object[] { gearData.moncoreLevel.ToString() });
      _afterLevelLabel.text = DRAROTEC.SysTextData.GetText(
        "common_level", new object[] { (gearData.moncoreLevel + 1).ToString() });

    }

    public void ReIconSetup(SimJsonGearData gearData)
    {
      // Refreshes only the icon; the level labels keep their text.
      goIcon_.GetComponent<SimUIGearIcon>().Setup(gearData, false, true);
      goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
    }
  }
}
