/*
 * Keeps one mode-specific target view alive, either a gatling gauge view or a cannon cursor view,
 * and routes display calls to the one that matches Mode. Setting Mode only raises a flag. The next
 * Update destroys both views and builds the one for the new mode. Most public methods queue their
 * work through SetTargetParams, whose coroutine waits until the right view exists and no rebuild
 * is pending, then runs the work against the Mode current at that moment. ChargeTarget and
 * EndChargeTarget call the gatling view directly, so that view must already be built when they
 * run.
 */
using Rpg.Battle.Data;
using Rpg.Battle.State;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle
{
    public class GunslingerView : MonoBehaviour
    {
        /// <summary>
        /// モード設定
        /// </summary>
        public GunslingerAttackState.Mode Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                _mode = value;
                // Views are not swapped here but on the next Update, so assigning the same mode
                // again still triggers a full rebuild.
                isModeChanged = true;
            }
        }

        /// <summary>
        /// 最大タイミング設定
        /// </summary>
        public float Limit { get; private set; }

        /// <summary>
        /// ターゲットを表示しているか
        /// </summary>
        public bool IsShowTarget
        {
            get
            {
                var result = false;
                // Any mode other than Gatling or Cannon reports false. The view is read directly,
                // so the view for the current Mode must already exist.
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        result = this.gatlingTargetView.IsShow;
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        result = this.cannonTargetView.IsShow;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// モード設定
        /// </summary>
        private GunslingerAttackState.Mode _mode;

        /// <summary>
        /// モード変更フラグ
        /// </summary>
        private bool isModeChanged;

        /// <summary>
        /// ターゲット変更フラグ
        /// </summary>
        private bool isTargetChanged;

        /// <summary>
        /// After a rebuild only the view for the current mode exists and the other field is null.
        /// OnModeChanged picks which one to build.
        /// </summary>
        private CannonModeTargetView cannonTargetView;

        private GatlingModeTargetView gatlingTargetView;

        /// <summary>
        /// ターゲットリスト
        /// </summary>
        private List<GunslingerTargetView> targetViewList;

        /// <summary>
        /// リスト番号
        /// </summary>
        private int targetIdx;

        /// <summary>
        /// 生成
        /// </summary>
        private void Awake()
        {
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Both views are destroyed whatever the new mode is, so re-entering the same mode
            // replaces its view and drops any cursors built on it.
            if ( this.isModeChanged == true )
            {
                if ( this.cannonTargetView != null )
                {
                    Destroy(this.cannonTargetView.gameObject);
                    this.cannonTargetView = null;
                }

                if ( this.gatlingTargetView != null )
                {
                    Destroy(this.gatlingTargetView.gameObject);
                    this.gatlingTargetView = null;
                }

                // The rebuild runs synchronously inside this Update, so the new view exists before
                // any waiting coroutine resumes later in the frame.
                this.isTargetChanged = true;
                this.isModeChanged = false;
                OnModeChanged();
            }
        }

        private void OnDestroy()
        {
            // The target objects created for this view are destroyed together with it.
            if (this.cannonTargetView != null)
            {
                Destroy(this.cannonTargetView.gameObject);
                this.cannonTargetView = null;
            }

            if (this.gatlingTargetView != null)
            {
                Destroy(this.gatlingTargetView.gameObject);
                this.gatlingTargetView = null;
            }
        }

        /// <summary>
        /// キャノンの標的情報を設定
        /// </summary>
        public void InitScales( CannonCustomData.CannonTimingInfo[] infoArray )
        {
            // Creates one cannon cursor for each timing entry, scaled by that entry's cursorScale.
            // In Gatling mode the queued call does nothing.
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.CreateCursor( infoArray.Length, infoArray.Select(a => a.cursorScale).ToArray() );
                        break;
                }
            });
        }

        /// <summary>
        /// 標的のスケール
        /// </summary>
        public void SetCriticalScale( float scale )
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        // Only the cannon view has a critical marker, so in Gatling mode this call
                        // is a no-op.
                        cannonTargetView.SetCriticalScale( scale );
                        break;
                }
            });
        }

        /// <summary>
        /// 標的アイコンのスケール
        /// </summary>
        public void SetScaleAndAlpha(int idx, float scale, float alphaRate, float r = 1f, float g = 1f, float b = 1f)
        {
            // SetColor gives the sprite a Color with alpha 1, so SetAlpha has to run last to leave
            // startAlpha plus alphaRate as the final alpha.
            SetTargetParams(() => 
            {
                switch (this.Mode)
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.SetScale(idx, scale);
                        cannonTargetView.SetColor(idx, r, g, b);
                        cannonTargetView.SetAlpha(idx, alphaRate);
                        break;
                }
            });
        }

        /// <summary>
        /// ミスエフェクト表示
        /// </summary>
        public void ShowMissEffect()
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        // The effect methods are queued like the others and only act in Cannon
                        // mode.
                        cannonTargetView.ShowMissEffect();
                        break;
                }
            });
        }

        /// <summary>
        /// 成功エフェクト表示
        /// </summary>
        public void ShowSuccessEffect()
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.ShowSuccessEffect();
                        break;
                }
            });
        }

        /// <summary>
        /// クリティカルエフェクト表示
        /// </summary>
        public void ShowCriticalEffect()
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.ShowCriticalEffect();
                        break;
                }
            });
        }

        /// <summary>
        /// 標的アイコン非表示
        /// </summary>
        public void HideTarget( int idx )
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        // An alpha rate of 0 returns the cursor to the view's base startAlpha and
                        // does not make it transparent.
                        cannonTargetView.SetAlpha(idx, 0f);
                        break;
                }
            });
        }

        /// <summary>
        /// チャージ
        /// </summary>
        public void ChargeTarget( int chargeCount, float timeNow, float timeMax )
        {
            // Runs at once instead of going through SetTargetParams, so the gatling view must
            // already have been built by Update after Mode was set.
            if ( this.Mode == GunslingerAttackState.Mode.Gatling )
            {
                // Lerp clamps its factor, so timeNow 1.5 of timeMax 3 gives 0.5, and any timeNow
                // past timeMax gives 1.
                float rate = Mathf.Lerp(0f, 1f, timeNow / timeMax);
                gatlingTargetView.Charge( chargeCount, rate );
            }
        }

        /// <summary>
        /// チャージ終了
        /// </summary>
        public void EndChargeTarget( int chargeCount )
        {
            if ( this.Mode == GunslingerAttackState.Mode.Gatling )
            {
                // Empties the gauge at chargeCount and stops the charge animation, and also
                // requires the gatling view to exist.
                gatlingTargetView.EndCharge(chargeCount);
            }
        }

        /// <summary>
        /// 標的アイコン表示
        /// </summary>
        public void ShowTarget()
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        gatlingTargetView.IsShow = true;
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.IsShow = true;
                        // Showing the cannon view also clears any result effect left over from the
                        // previous shot.
                        cannonTargetView.HideEffect();
                        break;
                }
            });
        }

        /// <summary>
        /// 標的アイコン非表示
        /// </summary>
        public void HideTarget()
        {
            SetTargetParams(() =>
            {
                switch ( this.Mode )
                {
                    case GunslingerAttackState.Mode.Gatling:
                        // Hiding the gatling view also resets and deactivates all of its gauges.
                        gatlingTargetView.IsShow = false;
                        break;

                    case GunslingerAttackState.Mode.Cannon:
                        cannonTargetView.IsShow = false;
                        break;
                }
            });
        }

        /// <summary>
        /// バトル終了時の処理
        /// </summary>
        private void OnEndBattle()
        {
            // Hides the target view of the current mode through the same deferred path.
            HideTarget();
        }

        /// <summary>
        /// モード変更時の処理
        /// </summary>
        private void OnModeChanged()
        {
            // Every mode other than Gatling gets the cannon view.
            switch (this.Mode)
            {
                case GunslingerAttackState.Mode.Gatling:
                    this.gatlingTargetView = TargetMode4Gatling();
                    break;

                default:
                    this.cannonTargetView = TargetMode4Cannon();
                    break;
            }

            this.isTargetChanged = false;
        }

        /// <summary>
        /// キャノンのターゲット生成
        /// </summary>
        private CannonModeTargetView TargetMode4Cannon()
        {
            var gameObject = this.CreateTargetObject("GunslingerCannonModeTarget");
            return gameObject.GetComponentInChildren<CannonModeTargetView>();
        }

        /// <summary>
        /// ガトリングのターゲット生成
        /// </summary>
        private GatlingModeTargetView TargetMode4Gatling()
        {
            var gameObject = this.CreateTargetObject("GunslingerGatlingModeTarget");
            return gameObject.GetComponentInChildren<GatlingModeTargetView>();
        }

        /// <summary>
        /// ターゲット生成
        /// </summary>
        private GameObject CreateTargetObject(string prefabName)
        {
            // Both prefabs are instantiated on the main 2D UI panel anchored to the right, and the
            // callers look up the view component among the instance's children.
            var path = BattleResources.FieldModelPath(prefabName);
            return SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Right, BattleResources.GetPrefab(path));
        }

        /// <summary>
        /// ターゲット変更後に使用する処理の設定
        /// </summary>
        private  void SetTargetParams(System.Action callback)
        {
            // StartCoroutine runs the coroutine up to its first yield. If the view is ready and no
            // rebuild is pending, the callback therefore runs before this method returns, and
            // otherwise on a later frame.
            StartCoroutine(this.WaitTargetChanged(callback));
        }

        /// <summary>
        /// ターゲット非同期待ち
        /// </summary>
        private IEnumerator WaitTargetChanged(System.Action callback)
        {
            // Mode is read once here to choose which view to wait for, and the callback switches
            // on Mode again when it finally runs. Until Mode has been assigned at least once no
            // view exists, so this wait does not end.
            if (this.Mode == GunslingerAttackState.Mode.Gatling)
            {
                while (this.gatlingTargetView == null)
                {
                    yield return null;
                }
            }
            else
            {
                while (this.cannonTargetView == null)
                {
                    yield return null;
                }
            }

            // Also waits out a mode change made after the view appeared, so the callback never
            // runs against a view that Update is about to destroy.
            while (this.isTargetChanged || this.isModeChanged)
            {
                yield return null;
            }

            callback();
        }
    }
}
