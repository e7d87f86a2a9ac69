/*
 * Keeps a single SimSeqHttpRequestManager that tracks live HTTP request sequences in creation
 * order and decides when each may go on the network. Requests add themselves on construction and
 * remove themselves on completion or destruction. isEnableNetAccess lets a non-parallel request
 * proceed only when no earlier non-parallel request is still listed. The manager also stores the
 * server-supplied client_wait, used as a pre-send delay, and a static flag, raised on application
 * pause, that makes the next request clear the service point cache.
 */
using UnityEngine;

using DRAROTEC;

using System.Collections.Generic;

namespace Simulation
{
    public class SimSeqHttpRequestManager : SysSingletonBase<SimSeqHttpRequestManager>
    {
        public static int client_wait { get; set; }
        public static bool isSessionTimeout = false;

        private List<string> secureRequestNames_ = new List<string>();
        private List<SimSeqHttpRequestBase> requests_ = new List<SimSeqHttpRequestBase>();
        private bool isLogin_ = false;

        public void SetupDummyServer()
        {
        }

        public void SetupSecureRequest()
        {
            UseSecureRequest("SimSeqHttpRequestLogin");     // ログインリクエストは暗号化.
            UseSecureRequest("SimSeqHttpRequestCreate");
            UseSecureRequest("SimSeqHttpRequestRestore");
            UseSecureRequest("SimSeqHttpRequestPassword");
            UseSecureRequest("SimSeqHttpRequestRegistAccount");
            // 上記ユーザ認証系のリクエストは問答無用で暗号化.(ゲストだったら通常.)
        }

        public void AddRequest(SimSeqHttpRequestBase request)
        {
            requests_.Add(request);
        }

        public void RemoveRequest(SimSeqHttpRequestBase request)
        {
            requests_.Remove(request);
        }

        /// <summary>
        /// Parallel requests always pass. Otherwise the list is scanned from the front: earlier
        /// parallel requests are skipped, an earlier non-parallel one blocks, and reaching this
        /// request allows it. Example: with [A parallel, B, C], B may send but C waits until B is
        /// removed; a request not in the list is refused.
        /// </summary>
        public bool isEnableNetAccess(SimSeqHttpRequestBase request)
        {
            if (request.isAccessParallel)
            {
                return true;
            }

            foreach (SimSeqHttpRequestBase other in requests_)
            {
                if (other == request)
                {
                    return true;
                }

                // 自分より前に投げたリクエストを集める.
                if (other.isAccessParallel)
                {
                    continue;
                }

                return false;
            }

            return false;
        }

        public bool IsSecureRequest(SimSeqHttpRequestBase request)
        {
            return true;
        }

        public void UseSecureRequest(string requestName)
        {
            secureRequestNames_.Add(requestName);
        }

        public bool IsDummyServer(SimSeqHttpRequestBase request)
        {
            return false;
        }

        public void UseDummyServer(string requestName)
        {
        }

        public bool IsAdditiveDummyServer(SimSeqHttpRequestBase request)
        {
            return false;
        }

        public void UseAdditiveDummyServer(string requestName)
        {
        }

        public bool isLogin
        {
            get { return this.isLogin_; }
            set { this.isLogin_ = value; }
        }

        void Start()
        {
            SetupDummyServer();
            SetupSecureRequest();

            SysJsonUtil.AddIgnoreParameter("transaction_id");   // 不使用パラメータ.
            SysJsonUtil.AddIgnoreParameter("client_wait");
            SysJsonUtil.AddIgnoreParameter("botcmd");
            SysJsonUtil.AddIgnoreParameter("target_server_type");

            // The server's wait value arrives through SysJsonUtil and is stored statically;
            // requests divide it by 30 to get their pre-send delay in seconds.
            SysJsonUtil.cbClientWait = (i) => client_wait = i;

            isLogin = false;
        }

        protected override void OnSingletonDestroy()
        {
            // Detaches the callback so SysJsonUtil stops calling into this class once the
            // singleton is gone.
            SysJsonUtil.cbClientWait = null;
        }

        public static bool clearServicePointCache
        {
            get { return clearServicePointCache_; }
            set { clearServicePointCache_ = value; }
        }

        /// <summary>
        /// Raised on both pause and resume, since pauseStatus is not read; the next request to send
        /// consumes it.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            clearServicePointCache_ = true;
        }

        static bool clearServicePointCache_ = false;
    }
}
