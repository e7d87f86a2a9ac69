/*
 * Runs the orb strengthening menu: a choice between gear selection and orb selection. cmdCreate
 * waits for the equip data request and stores its result in SimParamManager.jsonEquipDatas. It
 * then starts a badge update, builds the view, and locks any cell whose menu id appears in the
 * home menu limits. cmdInput polls for a click result, or for a pending command request's result.
 * OnClickCell turns the chosen cell into the next window to open.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimOrbStrengthMenuWindow : SimWindowBase
    {
        #region Private Variables
        // 護石スロット
        int[] menuId = new int[]
        {
            4,          // 装備
            5,          // 強化
            11,         // 封穴解放（装備）
            11,         // 封穴解放（強化）
            0,
        };
        private SimOrbStrengthMenuView view_;                                          // View
        private SimWindowInputResult inputResult_ = null;           // ウインドウの入力結果
		private SysCommandRequest cmdRequest_ = null;               // レスポンス待ちコマンド
        private SimSeqHttpRequestGetEquipData equipData_ = null;


        #endregion


        #region Public Functions



        public SimOrbStrengthMenuWindow()
        {
        }


        /// <summary>
        /// <para>初期化.</para>
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            this.bgType = SimBGType.BgEquip;
            this.equipData_ = new SimSeqHttpRequestGetEquipData();

            //メニュータイトル
            this.menuTitle = SysTextData.GetText("equip_orb_str_menu");

            // 画面生成
            this.view_ = new SimOrbStrengthMenuView();

            return this.view_;
        }


        /// <summary>
        /// <para>View する情報の生成</para>
        /// </summary>
        public override void cmdCreate()
        {
            switch (this.phase)
            {
            case 0:        // 初期化
                // Phase 0 stays put until the request is done. equipData_ is then set to null, so
                // later calls skip straight to the badge update.
                if (this.equipData_ != null)
                {
                    // 完了のみ
                    if (!this.equipData_.request.isDone)
                    {
                        break;
                    }

                    SimParamManager.jsonEquipDatas = this.equipData_.jsonResult;
                    this.equipData_ = null;
                }


                // バッジの取得
                this.WaitSequence(new SimSeqUpdateBadgeData());

                this.phase++;
                break;

            case 1:
                this.WaitCommand(view_, view_.cmdCreate);
                this.phase++;
                break;

            case 2:     // セットアップ
                // 抜け防止
                if (view_ == null)
                {
                    break;
                }

                for (int i = 0; i < view_.cells.Count; i++)
                {

                    // Cell i is matched with menuId[i]. The view builds two cells, so only entries
                    // 0 and 1 are read here.
                    int id = menuId[i];
                    foreach (SimJsonMenuLimitData data in SimParamManager.jsonHome.menuLimit)
                    {
                        // Every menu limit entry with a matching id locks the cell: it shows the
                        // inactive overlay, puts releaseMissionNo in both labels and disables the
                        // button. Cells with no match stay usable.
                        if (id == data.menuId)
                        {
                            view_.cells[i].inactive.SetActive(true);
                            view_.cells[i].labelInactive = data.releaseMissionNo;
                            view_.cells[i].labelInactiveSub = data.releaseMissionNo;
                            view_.cells[i].button.isEnable = false;
                        }
                    }
                }

                this.Done();
                break;
            }
        }

        /// <summary>
        /// ユーザからの入力待ち（Update 関数から呼ばれる）
        /// </summary>
        public override void cmdInput()
        {
            switch (this.phase)
            {
            case 0:    // 初期化
                this.phase = 0;
                this.inputResult_ = null;
                this.cmdRequest_ = null;

                this.addCallback_();
                SimUIManager.BeginAcceptButtonPress();

                this.phase++;
                break;

            case 1:   // ユーザからの入力待ち
                // リクエストが終わっている場合(ウインドウ遷移後に戻ってきた場合 : 不具合対応)
                if (this.cmdRequest_ != null)
                {
                    // The phase is set to 100 and then incremented, so the next call goes straight
                    // to the result check in case 101.
                    this.phase = 100;

                    this.removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    this.WaitRequest(this.cmdRequest_);
                    this.phase++;
                    break;
                }

                // ユーザからの入力が無い場合
                if (this.inputResult_ == null)
                {
                    this.inputResult_ = SimUIManager.inputResult;

                    // 入力待ち
                    if (this.inputResult_ == null)
                    {
                        return;
                    }
                }

                // ボタン入力を受け付けない
                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();

                // Input done
                this.Done(this.inputResult_);
                break;

            case 100:
                this.phase = 100;

                this.removeCallback_();
                SimUIManager.EndAcceptButtonPress();

                this.WaitRequest(this.cmdRequest_);
                this.phase++;
                break;

            case 101:   // リクエスト完了
                // The "as" cast gives null for any other result type. In that case the input cycle
                // restarts with the handlers added again, and ends at phase 1.
                this.inputResult_ = this.cmdRequest_.result as SimWindowInputResult;
                if (this.inputResult_ != null)
                {
                    this.Done(this.inputResult_);
                    return;
                }

                // 入力待ちをやり直す
                this.phase = 0;
                this.inputResult_ = null;
                this.cmdRequest_ = null;

                this.addCallback_();
                SimUIManager.BeginAcceptButtonPress();

                this.phase++;
                break;
            }
        }


        /// <summary>
        /// <para>表示（メニュー生成前、エフェクト待ち）：遷移最初.</para>
        /// </summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(  10030 );
            this.SelfCommand(base.cmdShow, this.args[0]);

            this.Done();
        }

        /// <summary>
        /// <para>非表示.</para>
        /// </summary>
        public override void cmdHide()
        {

            this.SelfCommand(base.cmdHide, this.args);
            this.Done();
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// <para>開始時イベント登録</para>
        /// </summary>
        private void addCallback_()
        {
            // Each cell's click reaches OnClickCell with the buttonNo the view gave it, 0 or 1.
            foreach( SimUICellText cell in view_.cells )
            {
                cell.button.onClick += OnClickCell;
            }
        }

        /// <summary>
        /// <para>終了時イベント削除</para>
        /// </summary>
        private void removeCallback_()
        {
            foreach( SimUICellText cell in view_.cells )
            {
                cell.button.onClick -= OnClickCell;
            }
        }


        /// <summary>
        /// 決定ボタンを押した
        /// </summary>
        private void OnClickCell(int buttonNo)
        {

            // Both choices use Next. Any other value leaves inputResult_ null, so cmdInput keeps
            // polling.
            switch ((SimOrbStrCellType)buttonNo)
            {
            case SimOrbStrCellType.Cell_Gear:
                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimOrbGearSelectWindow(0)
                };
                break;
            case SimOrbStrCellType.Cell_Orb:
                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimOrbStrengthSelectWindow(0)
                };
                break;
            }



        }
        #endregion
    }
}
