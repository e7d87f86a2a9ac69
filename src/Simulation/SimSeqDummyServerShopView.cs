/*
 * Dummy-server sequence for the shop view. It stores the request it serves and on entry completes
 * with a new SimJsonShopView whose res and stat are 0.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    //
    // SimSeqDummyServerShopView
    //

    public class SimSeqDummyServerShopView : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestShopView request_;

        public SimSeqDummyServerShopView(SimSeqHttpRequestShopView request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            var dummyData_ = new SimJsonShopView();
            //サンプルデータを作る
            Done(dummyData_);
        }
    }
}
