/*
 * Builds the orb slot strengthening screen. cmdCreate loads four prefabs asynchronously and
 * instantiates the strength panel, the material panel and the button bar on this panel, plus a
 * hidden retry dialog on the dialog panel. UpdateView refreshes those objects after the gear
 * changes, relabels the buttons and returns whether the slot is already strengthened. The start
 * button is enabled only when the slot is below its maximum rarity, the shared
 * SimOrbSlotWindow.orbSlotParam.selectCount is above zero and the player's gold covers needGold.
 * Both cmdRelease and OnDestroy go through release_.
 */
namespace Simulation
{
  using UnityEngine;
  using System;
  using DRAROTEC;

  // オーブ強化画面
  public class SimOrbSlotView : SimPanelView
  {
    // リソースタイプ
    private enum ResourceType
    {
      /// <summary>
      /// Each member's value indexes both ResourceNames and requests_, so this order must match the
      /// path array. Num is the count (4) used to size and loop over both.
      /// </summary>
      SimOrbSlotStrength,      // スロット強化用
      SimOrbSlotMaterial,      // スロット素材用
      Button,     // ボタン
      SimOrbSlotRetryDialog,      // スロットリトライダイアログ用
      Num,        // リソース数
    }

    // リソース名
    private string[] ResourceNames =
    {
      "Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotStrength.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotMaterial.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotRetryDialog.prefab",
    };



    // 表示するギア
    private SimJsonGearData gearData_;
    // 表示するオーブ(レベルを上げたいオーブ)
    private int slotNum_;
    // リソースリクエスト
    private SysResourceRequest[] requests_;
    // オーブ強化(強化したときのオーブの情報)
    private SimUIOrbSlotStrength orbStrength_;
    // オーブ素材
    private SimUIOrbSlotMaterial orbMaterial_;
    // ボタン
    private SimUIEquipStrengthBtn strengthButton_;
    // オーブレベルアップ確認ダイアログ
    private SimUIOrbSlotRetryDialog retryDialog_;

    // 変更ボタンアクティブ状態(オーブ強化ならfalse)
    private bool isBaseChange_;
    // オーブの強化状態(強化済みならtrue)
    private bool isStrength_;

    // オーブ強化
    public SimUIOrbSlotStrength orbStrength { get { return this.orbStrength_; } }
    // オーブ素材
    public SimUIOrbSlotMaterial orbMaterial { get { return this.orbMaterial_; } }
    // ボタン
    public SimUIEquipStrengthBtn strengthButton { get { return this.strengthButton_; } }
    // オーブレベルアップ確認ダイアログ
    public SimUIOrbSlotRetryDialog retryDialog { get { return this.retryDialog_; } }

    // コンストラクタ
    public SimOrbSlotView(SimJsonGearData gearData, int slotNum, bool isBaseButton = true)
    {
      gearData_ = gearData;
      slotNum_ = slotNum;
      isBaseChange_ = isBaseButton;
      isStrength_ = false;
      // Only a slot level above 0 counts as already strengthened, so level 0 and -1 both start
      // unstrengthened.
      if (gearData_.orb[slotNum_].slotLevel > 0)
      {
        isStrength_ = true;
      }
    }
    /// <summary>
    /// Call it only after cmdCreate has finished, because it dereferences the panels created there.
    /// </summary>
    public bool UpdateView(SimJsonGearData gearData)
    {
      gearData_ = gearData;
      isStrength_ = false;
      if (gearData_.orb[slotNum_].slotLevel > 0)
      {
        isStrength_ = true;
      }
      orbStrength_.ReSetup(gearData_);
      orbStrength_.SetupSuccess(gearData_,slotNum_, isStrength_);
      orbStrength_.SetupStrength(gearData_, slotNum_);

      orbMaterial_.ReSetup(gearData_, slotNum_, isStrength_);
      orbMaterial_.MaterialGearIconReSetup(gearData_, isStrength_);

      // ボタン押せるフラグ(最大レベルまで強化できるか、強化素材に選択したのが0じゃないか、所持金が備考金額を下回ってないか)
      strengthButton_.startButton.isEnable = CheckOrbLevelUp() && SimOrbSlotWindow.orbSlotParam.selectCount > 0 && !(SimParamManager.jsonHome.userParam.gold < orbMaterial_.needGold);
      // Under the enable rule above, gold equal to needGold still enables the start button. For
      // example, gold 300, needGold 300, selectCount 1 and a level below the maximum enable it,
      // while gold 299 disables it. The change button shows only when the view was built with
      // isBaseButton true.
      strengthButton_.changeButton.isDisplay = isBaseChange_;
      // A strengthened slot gets the "equip_streng_start" label, and an unstrengthened one gets
      // "equip_extra_slot_start". The other two labels are the same in both cases.
      if (isStrength_)
      {
        strengthButton_.SetupButtonLabel(SysTextData.GetText("equip_streng_start"),
                                         SysTextData.GetText("equip_extra_slot_change"),
                                         SysTextData.GetText("equip_short_strength"));
      }
      else
      {
        strengthButton_.SetupButtonLabel(SysTextData.GetText("equip_extra_slot_start"),
                                         SysTextData.GetText("equip_extra_slot_change"),
                                         SysTextData.GetText("equip_short_strength"));
      }
      // needGold is written back to the shared orbSlotParam after the material panel's ReSetup, so
      // it matches the refreshed material cost.
      SimOrbSlotWindow.orbSlotParam.needGold = orbMaterial.needGold;
      return isStrength_;
    }

    public bool CheckOrbLevelUp()
    {
      // 装備オーブ稼働確認
      var baseData = SimBaseDataUtil.GetBaseData(gearData_);
      // Level up is refused once the slot's level reaches or passes its orbSlotMaxRarity. With a
      // maximum of 3, level 2 allows it and level 3 does not.
      if (gearData_.orb[slotNum_].slotLevel >= baseData.orbSlotInfo[slotNum_].orbSlotMaxRarity)
      {//次ランク装備オーブが無い場合はボタン非表示
        return false;
      }
      return true;
    }

    // 作成
    public override void cmdCreate()
    {
      switch (phase)
      {
      case 0:
        {
          // All loads start in the same call, so they run together.
          this.requests_ = new SysResourceRequest[(int)ResourceType.Num];
          for (int i = 0; i < (int)ResourceType.Num; ++i)
          {
            this.requests_[i] = SysResourceLoader.Load(
              this.ResourceNames[i],
              SysResourceLoadType.Async
            );
          }

          phase++;
          break;
        }
      case 1:
        {
          // 読み込み完了を待つ
          for (int i = 0; i < (int)ResourceType.Num; ++i)
          {
            // Returns until every request is done, which makes phase 1 repeat on later calls.
            if (!this.requests_[i].isDone)
            {
              return;
            }
          }
          // オーブ強化スロットUIを生成
          orbStrength_ = SysUIPanelManager.Instantiate2d(
            this.panelId,
            SysUIAnchorType.Top,
            this.requests_[(int)ResourceType.SimOrbSlotStrength].prefab
          ).GetComponent<SimUIOrbSlotStrength>();
          // SetupStrength runs after Setup for the same slot. UpdateView later uses ReSetup
          // instead.
          orbStrength_.Setup(gearData_);
          orbStrength_.SetupStrength(gearData_, slotNum_);


          // オーブ素材スロットUIを生成
          orbMaterial_ = SysUIPanelManager.Instantiate2d(
            this.panelId,
            SysUIAnchorType.Top,
            this.requests_[(int)ResourceType.SimOrbSlotMaterial].prefab
          ).GetComponent<SimUIOrbSlotMaterial>();
          orbMaterial_.Setup(gearData_, slotNum_, isStrength_);
          // 強化ボタン
          strengthButton_ = SysUIPanelManager.Instantiate2d(
            this.panelId,
            SysUIAnchorType.Top,
            this.requests_[(int)ResourceType.Button].prefab
          ).GetComponent<SimUIEquipStrengthBtn>();
          // ボタン押せるフラグ(最大レベルまで強化できるか、強化素材に選択したのが0じゃないか、所持金が備考金額を下回ってないか)
          strengthButton_.startButton.isEnable = CheckOrbLevelUp() && SimOrbSlotWindow.orbSlotParam.selectCount > 0 && !(SimParamManager.jsonHome.userParam.gold < orbMaterial_.needGold);
          strengthButton_.changeButton.isDisplay = isBaseChange_;
          // Both short buttons are hidden only here. UpdateView never changes them.
          strengthButton_.shortOneButton.isDisplay = false;
          strengthButton_.shortTwoButton.isDisplay = false;
          if (isStrength_)
          {
            strengthButton_.SetupButtonLabel(SysTextData.GetText("equip_streng_start"),
                                             SysTextData.GetText("equip_extra_slot_change"),
                                             SysTextData.GetText("equip_short_strength"));
          }
          else
          {
            strengthButton_.SetupButtonLabel(SysTextData.GetText("equip_extra_slot_start"),
                                             SysTextData.GetText("equip_extra_slot_change"),
                                             SysTextData.GetText("equip_short_strength"));
          }

          // オーブレベルアップ確認ダイアログUIを生成
          retryDialog_ = SysUIPanelManager.Instantiate2d(
            SysUIPanelId.Dialog,
            SysUIAnchorType.CenterScale,
            this.requests_[(int)ResourceType.SimOrbSlotRetryDialog].prefab
          ).GetComponent<SimUIOrbSlotRetryDialog>();

          // 初期は見えないようにしとく
          retryDialog_.gameObject.SetActive(false);

          // The retry dialog is created inactive, so anything that shows it must activate its
          // gameObject.
          Done(null);
          break;
        }
      }
    }

    // 解放
    public override void cmdRelease()
    {
      // cmdRelease and OnDestroy both call release_, so the UI objects go away on whichever path
      // comes first.
      this.release_();
      Done(null);
    }

    // 破棄
    protected override void OnDestroy()
    {
      this.release_();
      base.OnDestroy();
    }

    protected void release_()
    {
      // Each reference is set to null after Destroy, so a second release_ call does nothing.
      if (this.orbStrength_ != null)
      {
        UnityEngine.Object.Destroy(this.orbStrength_.gameObject);
        this.orbStrength_ = null;
      }
      if (this.orbMaterial_ != null)
      {
        UnityEngine.Object.Destroy(this.orbMaterial_.gameObject);
        this.orbMaterial_ = null;
      }
      if (this.strengthButton_ != null)
      {
        UnityEngine.Object.Destroy(this.strengthButton_.gameObject);
        this.strengthButton_ = null;
      }
      if (this.retryDialog_ != null)
      {
        UnityEngine.Object.Destroy(this.retryDialog_.gameObject);
        this.retryDialog_ = null;
      }
    }
  }
}
