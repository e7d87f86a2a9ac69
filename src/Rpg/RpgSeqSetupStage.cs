/*
 * Sets up the UI manager, operation recognition, unit components and background, in that order,
 * within a single step, then finishes at once.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgSeqSetupStage : DRAROTEC.SysSequenceBase
    {
        public RpgSeqSetupStage() : base() { }
        protected override void OnDestroy() { base.OnDestroy(); }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            RpgUIManager.Setup();
            RpgOperationRecognize.Setup();
            SysSingletonBase<RpgUnitManager>.instance.testUnitSetupComponent_();
            SysSingletonBase<RpgBackgroundManager>.instance.testBackgroundCreate_();
            Done();
        }
        #endregion
    }
}
