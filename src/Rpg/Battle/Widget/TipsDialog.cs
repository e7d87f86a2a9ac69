/*
 * Dialog that shows one tip, picked at random from the game base data entries with timing 2, as a
 * title and text.
 */
using System;
using System.Linq;

namespace Rpg.Battle.Widget
{
    public class TipsDialog : ConfirmDialog
    {
        [UnityEngine.SerializeField] UILabel dispTitle;
        [UnityEngine.SerializeField] UILabel dispTips;

        protected override void Start()
        {
            base.Start();

            // Tipsのデータ取得.
            var tipsBaseData =
                Simulation.SimParamManager.jsonGameBaseData.tipsBaseData.Where(p => p.timing == 2).ToArray(); //戦闘終了時=2
            // NextDouble is in [0, 1), so the index stays below Length; for example 4 tips and
            // 0.73 give index 2. At least one tip with timing 2 is required.
            var baseTipData = tipsBaseData[(int)(tipsBaseData.Length * new Random().NextDouble())];

            // 表示.
            dispTitle.text = baseTipData.title;
            dispTips.text = baseTipData.text;
        }

        #region ポップアップ

        /// <summary>
        /// ポップアップを開く.
        /// </summary>
        public static TipsDialog Open()
        {
            TipsDialog instance = Dialog.Open("TipsDialog") as TipsDialog;
            if (instance != null)
            {
                //閉じるボタンの設定.
                instance.SetupHandler();
            }
            return instance;
        }

        #endregion
    }
}
