/*
 * Dummy-server sequence for the premium-pack detail request. It stores the request passed in and,
 * on entry, finishes through Done with a fresh SimJsonShopPremiumPackDetail in its default state.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    //
    // SimSeqDummyServerShopPremiumPackDetail
    //

    public class SimSeqDummyServerShopPremiumPackDetail : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestShopPremiumPackDetail request_;

        public SimSeqDummyServerShopPremiumPackDetail(SimSeqHttpRequestShopPremiumPackDetail request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            var dummyData_ = new SimJsonShopPremiumPackDetail();
            //サンプルデータを作る
            Done(dummyData_);
        }
    }
}
