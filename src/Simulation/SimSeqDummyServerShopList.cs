/*
 * Dummy-server sequence for the shop list. It keeps the request it was built for, and on entry
 * completes with a newly constructed SimJsonShopList holding default values.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    //
    // SimSeqDummyServerShopList
    //

    public class SimSeqDummyServerShopList : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestShopList request_;

        public SimSeqDummyServerShopList(SimSeqHttpRequestShopList request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            var dummyData_ = new SimJsonShopList();
            //サンプルデータを作る
            Done(dummyData_);
        }
    }
}
