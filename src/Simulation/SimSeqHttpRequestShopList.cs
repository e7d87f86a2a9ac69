/*
 * Shop-list request sequence: it names the endpoint path, adds no request fields, and parses the
 * response text into a SimJsonShopList kept in jsonResult. In dummy mode it runs a
 * SimSeqDummyServerShopList and takes that sequence's result instead. The res, msg and stat
 * getters read from the stored result and fall back when none exists.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    //
    // SimSeqHttpRequestShopList
    //

    public class SimSeqHttpRequestShopList : SimSeqHttpRequestBase
    {
        // 通信成功
        public SimJsonShopList jsonResult { get { return __jsonResult; } }
        private SimJsonShopList __jsonResult;

        protected override string url
        {
            get
            {
                return "/socialsv/shop/ShopList.do";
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
            __jsonResult = SimJsonShopListSerializer.DeserializeJsonReader(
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
                    // on it. Phase 1, on a later call, reads its result.
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerShopList(this)));
                    phase++;
                    break;
                case 1:
                    // The as cast yields null if the result is not a SimJsonShopList; GetResCode
                    // and GetResStatus then report -1.
                    __jsonResult = lastRequest.result as SimJsonShopList;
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
