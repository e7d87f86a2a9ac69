/*
 * Shop-view request sequence: it names the endpoint path, adds no request fields, and parses the
 * response into a SimJsonShopView stored in jsonResult. In dummy mode it runs a
 * SimSeqDummyServerShopView and takes that sequence's result. The res, msg and stat getters report
 * from the stored result, falling back to -1 or an empty string while it is null.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    //
    // SimSeqHttpRequestShopView
    //

    public class SimSeqHttpRequestShopView : SimSeqHttpRequestBase
    {
        // 通信成功
        public SimJsonShopView jsonResult { get { return __jsonResult; } }
        private SimJsonShopView __jsonResult;

        protected override string url
        {
            get
            {
                return "/socialsv/shop/ShopView.do";
            }
        }

        // コマンドリクエスト
        private SysCommandRequest request_;

        // HTTPRequestにフィールド情報を設定
        protected override void setupField_(SysHttpRequest httpRequest)
        {
        }

        protected override System.Object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonShopViewSerializer.DeserializeJsonReader(
                new SysJsonReader(__jsonText));

            return __jsonResult;
        }

        // シーケンスエントリ関数
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    // Phase 0 starts the dummy-server sequence, built with this request, and waits
                    // on it. Phase 1, on a later call, collects the result.
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerShopView(this)));
                    phase++;
                    break;
                case 1:
                    // The as cast gives null when the result is some other type, and the status
                    // getters then report their fallbacks.
                    __jsonResult = lastRequest.result as SimJsonShopView;
                    Done(__jsonResult);
                    break;
            }
        }

        // レスポンスのresを取ってくる
        protected override int GetResCode()
        {
            return __jsonResult == null ? -1 : __jsonResult.res;
        }

        // レスポンスのmsgを取ってくる
        protected override string GetErrorMessage()
        {
            return __jsonResult == null ? string.Empty : __jsonResult.msg;
        }

        // レスポンスのstatを取ってくる
        protected override int GetResStatus()
        {
            return __jsonResult == null ? -1 : __jsonResult.stat;
        }
    }
}
