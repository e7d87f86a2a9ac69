/*
 * Adds tutorial guides on top of the battle UI: arrows, highlight areas and long-tap markers on
 * chosen targets, plus a retire button. Each kind of guide keeps one GameObject per
 * TutorialArrowTarget in a 12-slot array, indexed by the enum's integer value. Each prefab is
 * loaded the first time it is needed and then reused. Show calls do nothing while their slot is
 * filled, Hide calls destroy one slot, and the Clear calls sweep a whole array. OnDestroy tears
 * everything down.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Rpg.Battle
{
  /// <summary>
  /// チュートリアル用の矢印制御クラス
  /// </summary>
  public class TutorialArrowCtrl : MonoBehaviour
  {
    /// <summary>
    /// リタイアボタンのGameObject
    /// </summary>
    private GameObject goCancel_;

    /// <summary>
    /// リタイアボタンのSimUIButton
    /// </summary>
    private SimUIButton buttonCancel_;

    /// <summary>
    /// 矢印のPrefab
    /// </summary>
    private GameObject prefabArray_;

    /// <summary>
    /// 矢印のGameObject配列
    /// </summary>
    GameObject[] goArrays_ = new GameObject[12];

    //エリア用のPrefab
    private GameObject prefabArea_;

    //エリア用のGameObject配列
    GameObject[] goAreas_ = new GameObject[12];

    //雑魚ボタンのサイズ
    Vector3 _sizeAreaButton = new Vector3(2.08f, 2.08f, 1f);

    //必殺技ボタンのサイズ
    Vector3 _sizeAreaSkill = new Vector3(1.2f, 1.2f, 1.2f);

    /// <summary>
    /// Loaded on the first ShowLongTap call and reused afterwards.
    /// </summary>
    private GameObject prefabLongTap_;

    /// <summary>
    /// One marker per target, indexed like the other arrays, so a target value of 12 or more would
    /// be out of range.
    /// </summary>
    GameObject[] goLongTaps_ = new GameObject[12];

    /// <summary>
    /// Loaded on the first ShowRetire call and reused afterwards.
    /// </summary>
    private GameObject prefabCancel_;

    /// <summary>
    /// リタイアボタンを表示
    /// </summary>
    public void ShowRetire()
    {
      // At most one retire button exists at a time; repeated calls keep the existing one.
      if (goCancel_ != null)
      {
        return;
      }

      if (prefabCancel_ == null)
      {
        prefabCancel_ = SysResourceLoader.LoadImmediate(@"Assets/Battle Assets/Interfaces/Prefabs/Tutorial/BtlTutorialCancel.prefab", false).prefab;
      }
      // Placed on the dialog panel at its top-left anchor.
      goCancel_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.TopLeft, prefabCancel_);
      buttonCancel_ = goCancel_.GetComponentInChildren<SimUIButton>();
      // Pressing the button loads the SimRoot scene; the handler ignores its argument.
      buttonCancel_.onPressOn += (i) =>
      {
        Application.LoadLevel("SimRoot");
      };
    }

    /// <summary>
    /// リタイアボタンを隠す
    /// </summary>
    public void HideRetire()
    {
      if (goCancel_ == null)
      {
        return;
      }
      // The references are cleared after destroying so that a later ShowRetire builds a new
      // button.
      Destroy(goCancel_);
      goCancel_ = null;
      buttonCancel_ = null;
    }

    /// <summary>
    /// 矢印を表示
    /// </summary>
    /// <param name="arrow">矢印を表示するボタンの種類</param>
    public void Show(TutorialArrowTarget arrow)
    {
      // A second Show for the same target keeps the existing arrow instead of stacking another.
      if (goArrays_[(int)arrow] != null)
      {
        return;
      }

      if (prefabArray_ == null)
      {
        prefabArray_ = SysResourceLoader.LoadImmediate(@"Assets/Battle Assets/Interfaces/Prefabs/Tutorial/BtlTutorialArrow.prefab", false).prefab;
      }

      // The target must resolve to an object, because a null target has no transform to parent to;
      // SkillSelect resolves to null when the option button is absent.
      GameObject target = getTarget_(arrow);
      // Parented to the target, 40 units above its origin, so the arrow follows the target.
      goArrays_[(int)arrow] = prefabArray_.InstantiateAsChild(target.transform, new Vector3(0, 40, 0));
    }

    /// <summary>
    /// 矢印を隠す
    /// </summary>
    /// <param name="arrow">矢印を隠すボタンの種類</param>
    public void Hide(TutorialArrowTarget arrow)
    {
      int index = (int)arrow;
      if (goArrays_[index] != null)
      {
        Destroy(goArrays_[index]);
        goArrays_[index] = null;
      }
    }

    /// <summary>
    /// 矢印をすべて隠す
    /// </summary>
    public void Clear()
    {
      for (int i = 0; i < goArrays_.Length; i++)
      {
        if (goArrays_[i] != null)
        {
          Destroy(goArrays_[i]);
          goArrays_[i] = null;
        }
      }
    }

    /// <summary>
    /// エリアを表示
    /// </summary>
    /// <param name="arrow">矢印を表示するボタンの種類</param>
    public void ShowArea(TutorialArrowTarget arrow)
    {
      if (goAreas_[(int)arrow] != null)
      {
        return;
      }

      if (prefabArea_ == null)
      {
        prefabArea_ = SysResourceLoader.LoadImmediate(@"Assets/Battle Assets/Interfaces/Prefabs/Tutorial/BtlTutorialArea.prefab", false).prefab;
      }

      GameObject target = getTarget_(arrow);
      // Placed at the target's origin plus a per-target offset from getAreaPosition_.
      goAreas_[(int)arrow] = prefabArea_.InstantiateAsChild(target.transform, getAreaPosition_(arrow));

      // Each child sprite is scaled from its prefab size and truncated to an int. For Combo, a
      // 100x100 sprite becomes 220x120.
      Vector3 areaSize = getAreaSize_(arrow);
      UISprite[] sprites = goAreas_[(int)arrow].GetComponentsInChildren<UISprite>();
      foreach (var sprite in sprites)
      {
        sprite.width = (int)(sprite.width * areaSize.x);
        sprite.height = (int)(sprite.height * areaSize.y);
      }
    }

    /// <summary>
    /// エリアを隠す
    /// </summary>
    /// <param name="arrow">矢印を隠すボタンの種類</param>
    public void HideArea(TutorialArrowTarget arrow)
    {
      // Hiding an empty slot does nothing.
      int index = (int)arrow;
      if (goAreas_[index] != null)
      {
        Destroy(goAreas_[index]);
        goAreas_[index] = null;
      }
    }

    /// <summary>
    /// エリアをすべて隠す
    /// </summary>
    public void ClearArea()
    {
      for (int i = 0; i < goAreas_.Length; i++)
      {
        if (goAreas_[i] != null)
        {
          Destroy(goAreas_[i]);
          goAreas_[i] = null;
        }
      }
    }

    public void ShowLongTap(TutorialArrowTarget arrow)
    {
      if (goLongTaps_[(int)arrow] != null)
      {
        return;
      }

      if (prefabLongTap_ == null)
      {
        prefabLongTap_ = SysResourceLoader.LoadImmediate(@"Assets/Battle Assets/Interfaces/Prefabs/Tutorial/BtlTutorialInfo.prefab", false).prefab;
      }

      GameObject target = getTarget_(arrow);
      // Parented to the target with no offset.
      goLongTaps_[(int)arrow] = prefabLongTap_.InstantiateAsChild(target.transform);
    }

    public void HideLongTap(TutorialArrowTarget arrow)
    {
      int index = (int)arrow;
      if (goLongTaps_[index] != null)
      {
        Destroy(goLongTaps_[index]);
        goLongTaps_[index] = null;
      }
    }

    public void ClearLongTap()
    {
      for (int i = 0; i < goLongTaps_.Length; i++)
      {
        if (goLongTaps_[i] != null)
        {
          Destroy(goLongTaps_[i]);
          goLongTaps_[i] = null;
        }
      }
    }

    void OnDestroy()
    {
      // Drops the cached prefab references, then destroys every instance this component created.
      prefabArray_ = null;
      prefabCancel_ = null;
      prefabArea_ = null;
      HideRetire();
      Clear();
      ClearArea();
      ClearLongTap();
    }
    /// <summary>
    /// 矢印を表示するGameObjectを取得する
    /// </summary>
    /// <param name="arrow">矢印を表示するボタンの種類</param>
    /// <returns>矢印を表示するGameObject</returns>
    private GameObject getTarget_(TutorialArrowTarget arrow)
    {
      // Guard and any value not listed fall to the first guard button.
      GameObject target = null;
      switch (arrow)
      {
      case TutorialArrowTarget.Guard:
      default:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Guard, 1).gameObject;
        break;

      case TutorialArrowTarget.Attack01:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 1).gameObject;
        break;

      case TutorialArrowTarget.Attack02:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 2).gameObject;
        break;

      case TutorialArrowTarget.GearBurst01:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 1).gameObject;
        break;

      case TutorialArrowTarget.GearBurst02:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 2).gameObject;
        break;

      case TutorialArrowTarget.GearBurst03:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 3).gameObject;
        break;

      case TutorialArrowTarget.GearBurst04:
        target = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 4).gameObject;
        break;

      case TutorialArrowTarget.Combo:
        // Combo and Stun point at objects from other UI controllers, not at control buttons.
        target = RpgUIManager.comboCtrl.goComboSet;
        break;

      case TutorialArrowTarget.Stun:
        target = RpgUIManager.stageInfo.goStunGauge;
        break;

      case TutorialArrowTarget.Poison:
        // Poison and Heart both attach to the main panel's centre anchor; only their area offsets
        // and sizes differ.
        target = SysUIPanelManager.GetPanel(SysUIPanelId.Main).GetAnchor(SysUIAnchorType.Center).gameObject;
        break;

      case TutorialArrowTarget.Heart:
        target = SysUIPanelManager.GetPanel(SysUIPanelId.Main).GetAnchor(SysUIAnchorType.Center).gameObject;
        break;

      case TutorialArrowTarget.SkillSelect:
        // The option button can be missing, and then the target stays null.
        RpgIfButton sButton = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Option, 1);
        if (sButton != null)
        {
          target = sButton.gameObject;
        }
        break;
      }
      return target;
    }

    /// <summary>
    /// エリアのサイズを取得する
    /// </summary>
    /// <param name="arrow">エリアを表示するボタンの種類</param>
    /// <returns>エリアのサイズ</returns>
    private Vector3 getAreaSize_(TutorialArrowTarget arrow)
    {
      // x and y scale sprite width and height; z is not used by ShowArea.
      Vector3 ret = new Vector3();

      switch (arrow)
      {
      case TutorialArrowTarget.Guard:
      case TutorialArrowTarget.Attack01:
      case TutorialArrowTarget.Attack02:
      default:
        // Guard, both attacks and any value not listed share the button size, 2.08 times the
        // prefab.
        ret = _sizeAreaButton;
        break;

      case TutorialArrowTarget.GearBurst01:
      case TutorialArrowTarget.GearBurst02:
      case TutorialArrowTarget.GearBurst03:
      case TutorialArrowTarget.GearBurst04:
        // All four gear burst slots share the smaller skill size, 1.2 times the prefab.
        ret = _sizeAreaSkill;
        break;

      case TutorialArrowTarget.Combo:
        ret = new Vector3(2.2f, 1.2f, 0);
        break;

      case TutorialArrowTarget.Stun:
        ret = new Vector3(2.9f, 0.6f, 0);
        break;

      case TutorialArrowTarget.Poison:
        ret = new Vector3(3.5f, 3, 0);
        break;

      case TutorialArrowTarget.Heart:
        ret = new Vector3(3.1f, 2.8f, 0);
        break;

      case TutorialArrowTarget.SkillSelect:
        ret = new Vector3(1f, 1f, 1f);
        break;
      }

      return ret;
    }

    /// <summary>
    /// エリアの位置を修正する
    /// </summary>
    /// <param name="arrow">エリアを表示するボタンの種類</param>
    /// <returns>エリアの位置</returns>
    private Vector3 getAreaPosition_(TutorialArrowTarget arrow)
    {
      // Only Combo, Stun, Poison and Heart are shifted; every other target gets an area centred on
      // its origin.
      Vector3 ret = new Vector3(0, 0, 0);

      switch (arrow)
      {
      case TutorialArrowTarget.Combo:
        ret = new Vector3(-105, -145, 0);
        break;

      case TutorialArrowTarget.Stun:
        ret = new Vector3(8, 0, 0);
        break;

      case TutorialArrowTarget.Poison:
        ret = new Vector3(95, 165, 0);
        break;

      case TutorialArrowTarget.Heart:
        ret = new Vector3(140, -40, 0);
        break;
      }

      return ret;
    }

    static System.Action<int> anl;
  }
}
