/*
 * Builds and tears down the UI for strengthening one gear item inside a panel. cmdCreate works as
 * a two-step phase machine. The first call starts asynchronous loads of five prefabs. Later calls
 * wait until every load has finished, then place each prefab in the panel, fill the strength
 * display from the gear data given to the constructor, and call Done. Outside code drives the
 * created components through read-only properties. MaterialGearIconSetup turns the material slots
 * in SimParamManager.strengthParameter into icon objects, and release_ destroys the created
 * components on release and on destroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
public class SimStrengthGearView : SimPanelView
{
	//読み込む素材の番号
	private enum ResourceType
	{
		/// <summary>
		/// Each value is an index into both ResourceNames and requests_, so the enum entries must
		/// stay in the same order as the paths.
		/// </summary>
		EquipRandomButton,
		EquipGearStrength,
		EqupGearExpGauge,
		EquipIndicateMaterialGear,
		EquipStrengthenBtn,
		/// <summary>
		/// Num must stay last, because it equals the number of resources (5) and sizes the request
		/// array and every loop over it.
		/// </summary>
		Num                                   
	}
	//リソース一覧
	private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipRandomButton.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipGearStrengthen.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEqupGearExpGauge.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipIndicateMaterialGear.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab",
	};
	// リソースロード用
	private DRAROTEC.SysResourceRequest[] requests_ = null;

	private SimUIEquipGearStrength equipGearStrength_ = null;
	private SimUIEquipGearExpGauge equipGearExpGauge_ = null;
	private SimUIEquipMaterialGear equipMaterialGear_ = null;
	private SimUIEquipStrengthBtn equipStrengthButton_ = null;
	private SimUIButton randomButton_ = null;
    private SimJsonGearData originGearData_ = null;
	//ローカル変数。
	private bool isBaseChange_;
    /// <summary>
    /// There is one icon slot per material position, indexed in step with
    /// strengthParameter.materialGear and gearIconRoot. An entry stays null until
    /// MaterialGearIconSetup creates it.
    /// </summary>
    private GameObject[] goIcon_ = new GameObject[10];

    /// <summary>
    /// gearData must not be null by the time cmdCreate reaches phase 1, which reads its id.
    /// isBaseButton decides whether the change button is shown.
    /// </summary>
    public SimStrengthGearView(SimJsonGearData gearData, bool isBaseButton = true)
    {
        originGearData_ = gearData;
		isBaseChange_ = isBaseButton;
    }
    public SimJsonGearData originGearData
    {
        get{ return originGearData_; }
    }
	/// <summary>
	/// 強化装備現在の装備
	/// </summary>
    public SimUIEquipGearStrength equipGearStrength
    {
		get{ return equipGearStrength_; }
	}
	/// <summary>
	/// おまけ程度に、強化したときに増加する仮の経験値
	/// </summary>
    public SimUIEquipGearExpGauge equipGearExpGauge
    {
		get{ return equipGearExpGauge_; }
	}
	/// <summary>
	/// 素材装備
	/// </summary>
    public SimUIEquipMaterialGear equipMaterialGear
    {
		get{ return equipMaterialGear_; }
	}
	/// <summary>
	/// 素材セットボタン関連
	/// </summary>
    public SimUIEquipStrengthBtn equipStrengthButton
    {
		get{ return equipStrengthButton_; }
	}
	/// <summary>
	/// ランダム抽出ボタン
	/// </summary>
    public SimUIButton randomButton
    {
		get{ return randomButton_; }
    }

    public GameObject[] goMaterialIcon
    {
        get
        {
            return goIcon_;
        }
    }

	public override void cmdCreate()
	{
		switch (phase)
		{
		case 0:
			requests_ = new SysResourceRequest[(int)ResourceType.Num];
			for(int i = 0; i < (int)ResourceType.Num; ++i) {
				requests_[i] = SysResourceLoader.Load (ResourceNames[i], SysResourceLoadType.Async);
			}
			++phase;
			break;
		case 1:
			//アセットバンドルを見ている
			for(int i = 0; i < (int)ResourceType.Num; ++i) {
				//まだ終わっていないアセットがあったら待つ
				if (!requests_[i].isDone) {
					// Returning here leaves phase at 1, so the next cmdCreate call repeats this
					// check until all five loads report isDone.
					return;
				}
			}

			// Each loaded prefab is placed in the panel and its component is kept. Only the random
			// button is anchored top-left; the others are anchored top.
			randomButton_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.EquipRandomButton].prefab).GetComponent<SimUIButton>();
			equipGearStrength_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipGearStrength].prefab).GetComponent<SimUIEquipGearStrength>();            
			equipGearStrength_.Setup (originGearData_);
			// The strength view gets a second gear data built from the original's id and a
			// level/exp value that getLevelExp_ computes from the original and
			// strengthParameter.getExp.
			equipGearStrength_.SetupStrength(SimGearLevelUtil.CreateGearData(originGearData_.id, SimGearLevelUtil.getLevelExp_(originGearData_, SimParamManager.strengthParameter.getExp)), true, 0, 0);
			equipGearExpGauge_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EqupGearExpGauge].prefab).GetComponent<SimUIEquipGearExpGauge>();
			equipMaterialGear_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipIndicateMaterialGear].prefab).GetComponent<SimUIEquipMaterialGear>();
			equipStrengthButton_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipStrengthenBtn].prefab).GetComponent<SimUIEquipStrengthBtn>();
			// The change button is shown only when the constructor received true, which is the
			// default.
			equipStrengthButton_.changeButton.isDisplay = isBaseChange_;
			equipStrengthButton_.SetupButtonLabel (SysTextData.GetText("equip_streng_start"),SysTextData.GetText("equip_streng_change"),SysTextData.GetText("equip_short_strength"));
			// Done is called only after every component exists, so the properties return null
			// until then.
			Done(null);
			break;
		}
	}

	public override void cmdRelease ()
	{
        // release_ sets each field to null after destroying it, so a later call from OnDestroy
        // skips objects that are already gone.
        release_();
		Done(null);
	}
    protected override void OnDestroy()
    {
        release_();

        base.OnDestroy();
    }
    protected void release_()
    {
        // 破棄
        if (equipGearStrength_ != null)
        {
            GameObject.Destroy(equipGearStrength_.gameObject);
            equipGearStrength_ = null;
        }
        if (equipGearExpGauge_ != null)
        {
            GameObject.Destroy(equipGearExpGauge_.gameObject);
            equipGearExpGauge_ = null;
        }
        if (equipMaterialGear_ != null)
        {
            GameObject.Destroy(equipMaterialGear_.gameObject);
            equipMaterialGear_ = null;
        }
        if (equipStrengthButton_ != null)
        {
            GameObject.Destroy(equipStrengthButton_.gameObject);
            equipStrengthButton_ = null;
        }
        if (randomButton_ != null)
        {
            GameObject.Destroy(randomButton_.gameObject);
        }
        randomButton_ = null;
    }

    /// <summary>
    /// 素材のアイコン
    /// </summary>
    public void MaterialGearIconSetup()
    {
        // An empty slot removes its icon. A filled slot refreshes its existing icon, or creates a
        // new one under the matching gearIconRoot. For example, materialGear [A, null] with no
        // icons yet creates an icon for A under root 0 and leaves slot 1 null.
        for (int i = 0; i < SimParamManager.strengthParameter.materialGear.Length; ++i)
        {
            if (SimParamManager.strengthParameter.materialGear[i] == null)
            {
                GameObject.Destroy(goIcon_[i]);
                goIcon_[i] = null;
                continue;
            }
            Transform rootTransform = equipMaterialGear_.gearIconRoot[i];

            if (goIcon_[i] != null)
            {
                goIcon_[i].GetComponent<SimUIGearIcon>().Setup(SimParamManager.strengthParameter.materialGear[i], false);
            }
            else
            {
                goIcon_[i] = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(rootTransform);
                goIcon_[i].GetComponent<SimUIGearIcon>().Setup(SimParamManager.strengthParameter.materialGear[i], false);
                // isOrb is set only when the icon is created, so a reused icon keeps the value it
                // got then.
                goIcon_[i].GetComponent<SimUIGearIcon>().isOrb = true;
            }
        }
    }
}

} // namespace Simulation
