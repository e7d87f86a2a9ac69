/*
 * Shows a tips dialog at battle start unless the negotiator reports a continue, stopping capture
 * first and waiting until the player answers before closing it. Dispose releases whatever dialogs
 * the fields still hold, so it can be called while the sequence is partway through. getMeta_
 * builds a JSON string of quest and weapon details.
 */
using Rpg.Battle.Widget;
using Simulation;
using System.Collections;
using DRAROTEC;

namespace Rpg.Battle.MicroThread
{
    /// <summary>
    /// Tips のためのマイクロスレッド。Tips を表示する
    /// </summary>
    public class TipsSequence : MicroThread
    {
        /// <summary>
        /// 吹き出しメッセージダイアログ
        /// </summary>
        private SimSeqMessageDialog messageDialog;

        /// <summary>
        /// Tips ダイアログ
        /// </summary>
        private TipsDialog tipsDialog;

        /// <summary>
        /// ロビ配信
        /// </summary>
        private SimSeqLobiPlay lobi;

        /// <summary>
        /// Only stores the enumerator; the dialog opens when the task is first stepped.
        /// </summary>
        public TipsSequence( BattleMaster battleMaster )
        {
            this.task = Build( battleMaster );
        }

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public void Dispose()
        {
            // Each field is nulled after release, so a second Dispose call does nothing further.
            if( this.messageDialog != null )
            {
                this.messageDialog.Destroy();
                this.messageDialog = null;
            }

            if( this.tipsDialog != null )
            {
                // Dispose is passed as the close callback, so the dialog is disposed once closing
                // finishes.
                this.tipsDialog.Close( this.tipsDialog.Dispose );
                this.tipsDialog = null;
            }

            if( this.lobi != null )
            {
                this.lobi.Destroy();
                this.lobi = null;
            }
        }

        private IEnumerator Build( BattleMaster battleMaster )
        {
            var negotiator = battleMaster.Negotiator;
            var showTips = true;
            // On a continue the whole body is skipped: no tips are shown and capture is not
            // stopped.
            if( !negotiator.IsInvokeContinue )
            {
                // ロビ中継を止める
                SimLobiSetting.StopCapturing();

                // 一番最初にTips表示
                if( showTips )
                {
                    this.tipsDialog = TipsDialog.Open();
                    // Polls once per step until the dialog's response is something other than
                    // None.
                    while( this.tipsDialog.NowResponse == ConfirmDialog.Response.None )
                    {
                        yield return null;
                    }

                    this.tipsDialog.Close( this.tipsDialog.Dispose );
                    // Clearing the field keeps a later Dispose from closing the dialog again.
                    this.tipsDialog = null;
                }
            }
        }

        /// <summary>
        /// Fills a SysJsonData with the quest's one-line title, two localized tag texts, and the
        /// gear type of the player's equipped weapon id, then serializes it.
        /// </summary>
        private string getMeta_( BattleMaster battleMaster )
        {
            var dic = new SysJsonData();
            var questData = SimBaseDataUtil.GetQuestBaseData( battleMaster.Judgment.BattleData.questId );
            dic[ "QuestName" ] = SimQuestUtil.GetQuestTitleOneLine( questData );
            dic[ "Clear" ] = SysTextData.GetText( "lobi_tag_clear" ); // 成功
            dic[ "Continue" ] = SysTextData.GetText( "lobi_tag_no_continue" );
            dic[ "Weapon" ] = SimItemUtil.GetGearType( SimParamManager.jsonPlayerData.hunter.weapon.id );
            return dic.ToString( false, true );
        }
    }

}
