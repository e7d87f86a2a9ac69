/*
 * Holds the outcome of a location request, and defines a location sequence that sets
 * acceptUserDeny on construction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    // 位置情報結果
    //===============================================================
    public class SimLocationResult
    {
        public bool		succeed;
        public float	latitude;
        public float	longitude;
    }

    /// <summary>
    /// 端末に状態にかかわらず、現在位置取得をする
    /// </summary>
    public class SimSeqGetLocationAcceptUserDeny : SimSeqGetLocation
    {
        public SimSeqGetLocationAcceptUserDeny(bool destroyLoadingManually = false) : base(destroyLoadingManually)
        {
            // With this flag set, timeouts, refusals and failures end in the single-button
            // continue dialog. The result then has succeed true and zero coordinates.
            this.acceptUserDeny = true;
        }
    }
}
