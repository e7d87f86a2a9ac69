/*
 * Runs the in-battle shop as a micro-thread: it pauses battle, waits until the shop dialog
 * finishes, applies any bought continues and closes the dialog. Dispose restores the pause state
 * that was recorded before the shop opened.
 */
using System.Collections;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
using Simulation;
using UnityEngine;

namespace Rpg.Battle.MicroThread
{
    /// <summary>
    /// ギア継続購入のマイクロスレッド
    /// </summary>
    public class BuyContinueGearSequence : MicroThread
    {
        /// <summary>
        /// ショップダイアログ
        /// </summary>
        Widget.ShopDialog shopDialog;

        /// <summary>
        /// ショップを開く前にポーズ中だったか
        /// </summary>
        bool isPause_;

        /// <summary>
        /// バトルマスター
        /// </summary>
        BattleMaster battleMaster_;

        /// <summary>
        /// constractor
        /// </summary>
        public BuyContinueGearSequence(BattleMaster battleMaster)
        {
            // Build is an iterator, so none of its body runs here; the pause state and dialog are
            // set on the first step.
            task = Build(battleMaster);
            battleMaster_ = battleMaster;
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            // A battle that was paused before the shop opened stays paused; otherwise it resumes.
            if (isPause_)
            {
                battleMaster_.Pause();
            }
            else
            {
                battleMaster_.Resume();
            }

            if (shopDialog != null)
            {
                //　shopの終了処理
                shopDialog.Close(shopDialog.Dispose);
                shopDialog = null;
            }
        }

        /// <summary>
        /// 実際の動作
        /// </summary>
        System.Collections.IEnumerator Build(BattleMaster battleMaster)
        {
            // The pause state is read before pausing so that Dispose can restore it.
            isPause_ = battleMaster.IsPaused;
            battleMaster.Pause();
            shopDialog = Widget.ShopDialog.Open();

            // 購入確認
            while (shopDialog.NowResponse == Widget.ConfirmDialog.Response.None)
            {
                // Waits one frame per pass until the dialog gives a response or reports isEnd.
                if (shopDialog.isEnd)
                {
                    break;
                }
                yield return null;
            }

            // RemainContinueNum is replaced with the bought amount only when that amount is
            // positive.
            if (shopDialog.buyCp > 0)
            {
                // 購入した場合は継続回数を更新
                battleMaster.Negotiator.RemainContinueNum = shopDialog.buyCp;
            }

            // shopの終了処理
            shopDialog.Close(shopDialog.Dispose);
            yield return null;
        }
    }
}
