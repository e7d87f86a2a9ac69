/*
 * MonsterProfile groups one battle monster's converted data, base data, order-attack table and
 * effect trigger under a list position. OrderAttackData wraps the converted action params, order
 * lists and judges and answers lookups on them: the action param for a type, an order step by list
 * ID and counter, the next counter with wrap-around, a list's restart point, whether any attack
 * applies a given affect, and the animation clip names to load.
 */
using System.Collections.Generic;
using Simulation;

namespace Rpg.Battle.Data
{
  public class MonsterProfile
  {
    /// <summary>
    /// モンスターリストインデックス.
    /// </summary>
    public int posId;
    public SimJsonBattleMonsterData monsterData;
    public SimJsonMonsterBaseData baseData;
    public OrderAttackData orderAttackData;
    public EffectTrigger effectTrigger;

    /// <summary>
    /// Uses the monster data's nickname when it is non-empty, and otherwise the base data's name.
    /// </summary>
    public string NickName
    {
      get
      {
        return !string.IsNullOrEmpty(monsterData.gvgMonsterNickName)
          ? monsterData.gvgMonsterNickName
          : baseData.name;
      }
    }
  }
  /// <summary>
  /// 行動順テーブル.
  /// </summary>
  public class OrderAttackData
  {
    /// <summary>
    /// Clip names requested for every monster, each prefixed with the monster's animation prefix in
    /// GetNeedAnimations.
    /// </summary>
    private static readonly string[] defaultAnimNames =
      new string[]
      {
        "idle",
        "angry",
        "angry_under",
        "burn",
        "dead",
        "damage",
        "runaway",
        "down_a",
        "down_b_lp",
        "down_c",
        "down_d",
        "attack_sp_13_a",
        "struggle_a",
        "struggle_b_lp",
        "struggle_c",
        "struggle_d",
        "stun_a",
        "stun_b_lp",
        "stun_c",
        "stun_d",
        "sleep_a",
        "sleep_b_lp",
        "sleep_c",
        "sleep_d",
    };

    /// <summary>
    /// モンスター作成パラメータ.
    /// </summary>
    private SimJsonMonsterActionParamData[] actionParams;

    /// <summary>
    /// 行動順列.
    /// </summary>
    private SimJsonMonsterActionOrderData[] actionOrders;

    /// <summary>
    /// 行動優先判定アレイ.
    /// </summary>
    private SimJsonMonsterActionJudgeData[] actionJudges;

    /// <summary>
    /// 行動優先判定取得.
    /// </summary>
    public SimJsonMonsterActionJudgeData[] ActionJudges
    {
      get { return actionJudges; }
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="actionParams">アクションパラメータ.</param>
    /// <param name="actionJudges">行動優先判定.</param>
    /// <param name="actionOrders">行動順列.</param>
    public OrderAttackData(SimJsonMonsterActionParamData[] actionParams,
      SimJsonMonsterActionJudgeData[] actionJudges,
      SimJsonMonsterActionOrderData[] actionOrders)
    {
      // Keeps the arrays as given, without copying, so later changes to them by the caller show up
      // here.
      this.actionParams = actionParams;
      this.actionJudges = actionJudges;
      this.actionOrders = actionOrders;
    }

    /// <summary>
    /// アクションタイプからパラメータテーブル取得.
    /// </summary>
    /// <returns>アクションパラメータ.</returns>
    /// <param name="actionType">アクションタイプ.</param>
    public SimJsonMonsterActionParamData GetActionParam(int actionType)
    {
      // Returns the first param whose actionType matches, or the default value of the element type
      // when none matches.
      return System.Array.Find(actionParams,
        p => p.actionType == actionType);
    }

    public SimJsonMonsterActionOrderParamData GetActionOrderParam(int id, int count)
    {
      SimJsonMonsterActionOrderParamData[] actionOrderParams = GetActionOrderParams(id);
      // A counter outside the list, including a negative one, yields null rather than throwing.
      return (count >= 0 && count < actionOrderParams.Length) ? actionOrderParams[count] : null;
    }

    public int GetNextCount(int id, int prev)
    {
      SimJsonMonsterActionOrderParamData[] actionOrderParams = GetActionOrderParams(id);
      int next = prev + 1;
      // Wraps to the start: with three orders, prev 1 gives 2 and prev 2 gives 0.
      return (next < actionOrderParams.Length) ? next : 0;
    }

    public int GetRestartPoint(int id)
    {
      SimJsonMonsterActionOrderParamData[] actionOrderParams = GetActionOrderParams(id);
      // The first order flagged as a restart point wins; with no flagged order the restart index
      // is 0.
      int point = System.Array.FindIndex(actionOrderParams, order => (true == order.restartPoint));
      return point >= 0 ? point : 0;
    }

    /// <summary>
    /// Looks at each action's trapAffect pack and every hit's affect pack, and returns true on the
    /// first affect whose affectId matches.
    /// </summary>
    public bool HasAffectAttack(int affectId)
    {
      AffectBaseData affectData = AffectBaseData.Instance;
      if (actionParams != null)
      {
        foreach (SimJsonMonsterActionParamData param in actionParams)
        {
          SimJsonMonsterAffectData data = affectData.GetAffectData(param.trapAffect);
          if (data != null)
          {
            foreach (SimJsonMonsterAffectParamData affect in data.affects)
            {
              if (affect.parameter.affectId == affectId)
                return true;
            }
          }

          foreach (SimJsonMonsterAttackHitInfo hitInfo in param.hitInfos)
          {
            data = AffectBaseData.Instance.GetAffectData(hitInfo.affectRef);
            if (data != null)
            {
              foreach (var affect in data.affects)
              {
                if (affect.parameter.affectId == affectId)
                  return true;
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Produces 24 default names plus 11 per action. With prefix "m_" and an action named "bite",
    /// that gives m_bite, m_bite_a, m_bite_b, m_bite_b_lp and so on through m_bite_h.
    /// </summary>
    public string[] GetNeedAnimations(string animPrefix)
    {
      List<string> animations = new List<string>();

      foreach (string name in defaultAnimNames)
      {
        animations.Add(animPrefix + name);
      }

      foreach (SimJsonMonsterActionParamData param in actionParams)
      {
        string animName = animPrefix + param.name;

        animations.Add(animName);
        animations.Add(animName + "_a");
        animations.Add(animName + "_b");
        animations.Add(animName + "_b_lp");
        animations.Add(animName + "_c");
        animations.Add(animName + "_c_lp");
        animations.Add(animName + "_d");
        animations.Add(animName + "_e");
        animations.Add(animName + "_f");
        animations.Add(animName + "_g");
        animations.Add(animName + "_h");
      }
      return animations.ToArray();
    }

    private SimJsonMonsterActionOrderParamData[] GetActionOrderParams(int id)
    {
      // An ID at or past the end of the order array falls back to list 0; for example, ID 5 with
      // three lists reads list 0.
      return actionOrders[id < actionOrders.Length ? id : 0].orders;
    }
  }
}
