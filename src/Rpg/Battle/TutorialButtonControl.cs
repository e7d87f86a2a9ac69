/*
 * Limits which battle buttons work during the tutorial. SetSituation looks the situation up in a
 * static table that maps each TutorialSituation to a bit set of allowed buttons. It stores both
 * values, then sets forceDisable on every button whose bit is clear, and the menu flag on the
 * resource bar. A situation missing from the table falls back to All, which disables nothing.
 * SetSecretaryDisableButton sets a separate flag on every button, whatever the situation.
 */
using UnityEngine;

namespace Rpg.Battle
{
  /// <summary>
  /// チュートリアル用のボタン制御クラス
  /// </summary>
  public class TutorialButtonControl : SysSingletonBase<TutorialButtonControl>
  {
    /// <summary>
    /// ボタン表示パターンのテーブル
    /// </summary>
    private static readonly ButtonTable[] Tables = new ButtonTable[]
    {
      new ButtonTable(){ situation = TutorialSituation.All, button=TutorialButton.All}, //ボタンはすべて表示
      new ButtonTable(){ situation = TutorialSituation.None, button=TutorialButton.None},  //ボタンはすべて隠蔽
      new ButtonTable(){ situation = TutorialSituation.Guard, button=TutorialButton.Guard},  //ガードのみ表示可能
      new ButtonTable(){ situation = TutorialSituation.Guard_Attack01, button=TutorialButton.Guard | TutorialButton.Attack01},  //ガード、つよぱんちが表示可能
      new ButtonTable(){ situation = TutorialSituation.Attack01, button=TutorialButton.Attack01},  //つよぱんちのみ表示
      new ButtonTable(){ situation = TutorialSituation.Attack01_Attack02, button=TutorialButton.Attack01 | TutorialButton.Attack02},  //つよぱんち、すごぱんちが表示可能
      new ButtonTable(){ situation = TutorialSituation.Attack02, button=TutorialButton.Attack02},  //すごぱんちのみ表示
      new ButtonTable(){ situation = TutorialSituation.NormalAttack, button=TutorialButton.Guard | TutorialButton.Attack01 | TutorialButton.Attack02},  //雑魚ボタンはすべて表示
      new ButtonTable(){ situation = TutorialSituation.GearBurst, button=TutorialButton.GearBurst04},  //必殺技のみ表示
      new ButtonTable(){ situation = TutorialSituation.SkillSelect, button=TutorialButton.Option01},  //スキルボタンのみ表示
      new ButtonTable(){ situation = TutorialSituation.SkillAttack, button=TutorialButton.Guard | TutorialButton.Attack01 | TutorialButton.Attack02 | TutorialButton.Option01}, //スキルボタンと雑魚ボタンすべて表示可能
      new ButtonTable(){ situation = TutorialSituation.Full, button=TutorialButton.Guard | TutorialButton.Attack01 | TutorialButton.Attack02 | TutorialButton.GearBurst01 | TutorialButton.GearBurst02 | TutorialButton.GearBurst03 | TutorialButton.GearBurst04 | TutorialButton.Option01} //メニュー以外すべて表示可能
    };

    /// <summary>
    /// 現在の状況の列挙を記憶する
    /// </summary>
    private TutorialSituation situation_;

    /// <summary>
    /// 現在のボタンの状態の列挙を記憶する
    /// </summary>
    private TutorialButton button_ = TutorialButton.All;

    /// <summary>
    /// ボタンの状態を指定する
    /// </summary>
    /// <param name="situation">ボタンの状態を表す列挙</param>
    public static void SetSituation(TutorialSituation situation)
    {
      // The static entry point hands the call to the singleton instance.
      instance.setSituation_(situation);
    }

    /// <summary>
    /// Sets secretaryDisable on every button in the list, independent of the forceDisable state
    /// applied by SetSituation.
    /// </summary>
    public static void SetSecretaryDisableButton(bool flag)
    {
      foreach(var button in RpgUIManager.ctrlButton.buttons)
      {
        button.secretaryDisable = flag;
      }
    }

    /// <summary>
    /// ボタンの状態を指定する
    /// </summary>
    /// <param name="situation">ボタンの状態を表す列挙</param>
    private void setSituation_(TutorialSituation situation)
    {
      situation_ = situation;
      // The result is kept in button_ alongside the situation that produced it.
      button_ = findButton_(situation_);
      applyButton_(button_);
    }

    /// <summary>
    /// テーブルから指定した状況に対応するボタンの表示状態を取得する
    /// </summary>
    /// <param name="situation">状況を表す列挙</param>
    /// <returns>ボタンの状態を表す列挙</returns>
    private TutorialButton findButton_(TutorialSituation situation)
    {
      // A linear search that returns the first row whose situation matches.
      ButtonTable table = DRAROTEC.SysArrayExtension.Find<ButtonTable>(Tables, p => p.situation == situation);
      // With no matching row the result is All, so every button stays enabled.
      return (table != null) ? table.button : TutorialButton.All;
    }

    /// <summary>
    /// 指定したボタンの表示状態に応じてハイライトしたり、使用不可にする
    /// </summary>
    /// <param name="button">ボタンの状態を表す列挙</param>
    private void applyButton_(TutorialButton button)
    {
      // A button is disabled when its bit is clear. For Guard_Attack01 the set is 3: Guard (3 & 1
      // = 1) stays enabled, and Attack02 (3 & 4 = 0) is disabled.
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Guard, 1).forceDisable = (button & TutorialButton.Guard) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 1).forceDisable = (button & TutorialButton.Attack01) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 2).forceDisable = (button & TutorialButton.Attack02) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 1).forceDisable = (button & TutorialButton.GearBurst01) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 2).forceDisable = (button & TutorialButton.GearBurst02) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 3).forceDisable = (button & TutorialButton.GearBurst03) == 0;
      RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 4).forceDisable = (button & TutorialButton.GearBurst04) == 0;

      // Menu is set only in All, so every other table row, Full included, disables the menu.
      RpgUIManager.resourceBar.ForceDisableMenu = (button & TutorialButton.Menu) == 0;

      //スキルボタンは見つからない場合もある
      RpgIfButton option01 = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Option, 1);
      // The option button can be absent, so it is updated only when found.
      if (option01 != null)
      {
        option01.forceDisable = (button & TutorialButton.Option01) == 0;
      }
    }

    /// <summary>
    /// 状況とボタンの表示状態を記憶するテーブルのクラス
    /// </summary>
    private class ButtonTable
    {
      /// <summary>
      /// 状況を表す列挙
      /// </summary>
      public TutorialSituation situation;

      /// <summary>
      /// ボタンの表示状態を表す列挙
      /// </summary>
      public TutorialButton button;
    }

    /// <summary>
    /// ボタンの表示状態を表す列挙
    /// </summary>
    [System.Flags]
    private enum TutorialButton
    {
      /// <summary>
      /// None has no bits set, so every listed button is disabled.
      /// </summary>
      None = 0,
      /// <summary>
      /// Each button takes one bit, from bit 0 (Guard) to bit 8 (Option01), so values can be
      /// combined with |.
      /// </summary>
      Guard = 1 << 0,
      Attack01 = 1 << 1,
      Attack02 = 1 << 2,
      GearBurst01 = 1 << 3,
      GearBurst02 = 1 << 4,
      GearBurst03 = 1 << 5,
      GearBurst04 = 1 << 6,
      Menu = 1 << 7,
      Option01 = 1 << 8,
      /// <summary>
      /// All sets all nine bits, giving 511.
      /// </summary>
      All =
        Guard | Attack01 | Attack02 |
        GearBurst01 | GearBurst02 | GearBurst03 | GearBurst04 |
        Menu | Option01
    }
  }
}
