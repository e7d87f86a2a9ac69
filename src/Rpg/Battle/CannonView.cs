/*
 * Creates a CannonTargetView from a prefab on the main 2D UI panel, anchored to the right, and
 * forwards the target display calls to it. OnDestroy destroys that created object as well.
 * SetTarget sets the critical marker and Limit. The write-only Timing property then turns a timing
 * value into the cursor's scale and alpha.
 */
using Rpg.Battle.Data;
using UnityEngine;
using DRAROTEC;
namespace Rpg.Battle
{
    public class CannonView : MonoBehaviour
    {
        /// <summary>
        /// タイミング設定
        /// </summary>
        public float Timing
        {
            set
            {
                // Timing is capped at Limit, and the cursor scale is 1 minus the capped value.
                // With Limit 1, Timing 0.3 gives scale 0.7 and fader 0.3, and Timing 1.4 gives
                // scale 0 and fader 1.
                float processRate = Mathf.Min(value, Limit);
                float around = 1f - processRate;
                // When recipro is zero the fader falls back to 1, which shows the cursor fully
                // opaque.
                targetView.SetCursorScale(around, recipro > 0f ? processRate * recipro : 1f);
            }
        }

        public float Limit { get; private set; }

        /// <summary>
        /// ターゲットを表示しているか
        /// </summary>
        public bool IsShowTarget
        {
            get
            {
                return targetView.IsShow;
            }
        }

        private CannonTargetView targetView;

        /// <summary>
        /// Reciprocal of Limit, computed in SetTarget. It is 0 when Limit is not positive.
        /// </summary>
        private float recipro;

        /// <summary>
        /// 生成
        /// </summary>
        private void Awake()
        {
            var path = BattleResources.FieldModelPath("CannonTarget");
            // Every other member dereferences targetView, so Awake must have run before any of
            // them is used.
            var gameObject = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Right, BattleResources.GetPrefab(path));
            this.targetView = gameObject.GetComponentInChildren<CannonTargetView>();
        }

        private void OnDestroy()
        {
            if (this.targetView != null)
            {
                Destroy(this.targetView.gameObject);
                this.targetView = null;
            }
        }

        /// <summary>
        /// 標的設定
        /// </summary>
        public void SetTarget( float critical, float invLimit, float cursor = 0f )
        {
            targetView.SetCriticalScale( critical );
            // Limit is set to 1 here, so recipro is 1 and the fader equals the capped timing. The
            // cursor argument then sets the starting timing.
            this.Limit = 1f;
            recipro = Limit > 0f ? 1f / Limit : 0f;
            Timing = cursor;
        }

        /// <summary>
        /// 標的を表示する
        /// </summary>
        public void ShowTarget()
        {
            // Showing the target also clears any effect left on from an earlier result.
            targetView.IsShow = true;
            targetView.HideEffect();
        }

        /// <summary>
        /// 標的を非表示にする
        /// </summary>
        public void HideTarget()
        {
            targetView.IsShow = false;
        }

        /// <summary>
        /// ミスエフェクト表示
        /// </summary>
        public void ShowMissEffect()
        {
            targetView.ShowMissEffect();
        }

        /// <summary>
        /// 成功エフェクト表示
        /// </summary>
        public void ShowSuccessEffect()
        {
            targetView.ShowSuccessEffect();
        }

        /// <summary>
        /// クリティカルエフェクト表示
        /// </summary>
        public void ShowCriticalEffect()
        {
            targetView.ShowCriticalEffect();
        }

        /// <summary>
        /// バトル終了時の処理
        /// </summary>
        private void OnEndBattle()
        {
            HideTarget();
        }
    }
}
