/*
 * Login and LoginEx drive a login to the login server as state machines that the caller advances
 * by calling Execute repeatedly. Initialize allocates the receive, work and optional crypt buffers
 * and registers them with the native library. Execute sends the login request once in Start, then
 * on later calls polls the handle for abort events and for the login response. A good response
 * copies up to 64 distributor records into IPv4Context or IPv6Context and frees the handle.
 * LoginEx uses the Ex calls with a server address resolved in Initialize, waiting in AsyncWait
 * until that resolution finishes.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Dorbetor.SphingoDef;

namespace DalreNor {
    public class Login : System.IDisposable, IConnector {
        /// <summary>
        /// Execute moves Start to Negotiation once the request is sent; only the event and response
        /// polls move it on from Negotiation.
        /// </summary>
        public enum Phase {
            Start,
            Negotiation,
            Success,
            Error
        }
        /// <summary>
        /// The three buffers are allocated in Initialize and released in Dispose, with a zero
        /// pointer meaning not allocated; recvPtr receives event payloads in PollingEvent.
        /// </summary>
        IntPtr workPtr = IntPtr.Zero;
        IntPtr recvPtr = IntPtr.Zero;
        IntPtr cryptPtr = IntPtr.Zero;
        bool initialized = false;
        /// <summary>
        /// Set by spcsLogin and cleared once the response is freed or an abort arrives; while it is
        /// zero both polls return the current phase unchanged.
        /// </summary>
        IntPtr handle = IntPtr.Zero;
        SPS_RECV_LOGIN_RES response = new SPS_RECV_LOGIN_RES();
        SPS_INIT_CONNECTION param = new SPS_INIT_CONNECTION();

        /// <summary>
        /// Starts as Error, so an instance whose Initialize never succeeded reports Error through
        /// NowPhase.
        /// </summary>
        Phase phase = Phase.Error;
        public Phase NowPhase { get { return phase; } }

        /// <summary>
        /// Holds whatever the last spcsGetLoginResponse call copied into response, so read it once
        /// NowPhase is Success.
        /// </summary>
        public uint UserSPID { get { return response.userSPID; } }

        public Login() {
        }

        /// <summary>
        /// Once it has succeeded, later calls return true without allocating again. On any failure
        /// initialized stays false and the buffers already allocated stay in their fields until
        /// Dispose frees them.
        /// </summary>
        public bool Initialize() {
            if (!initialized) {
                recvPtr = Utils.Malloc(Context.loginRecvSize);
                int workSize = Dorbetor.Sphingo.SPCSM_CALC_AWORK_SIZE(Context.loginLargeBufNum, Context.loginHeapSize, 0);
                workPtr = Utils.Malloc(workSize);
                SPE_RETCODE ret = Dorbetor.Sphingo.spcsSetWorkInfo(workPtr, workSize, Context.loginLargeBufNum, Context.loginHeapSize, ref param);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsSetWorkInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                    phase = Phase.Error;
                    return false;
                }

                // The crypt buffer is allocated and given the public key only when
                // Context.useCrypt is set; otherwise cryptPtr stays zero.
                if (Context.useCrypt) {
                    cryptPtr = Utils.Malloc(3268);
                    ret = Dorbetor.Sphingo.spcsSetRsaPublicKey(cryptPtr, 3268, Context.rsa512PubKey);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsSetRsaPublicKey() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                        return false;
                    }
                }

                // レスポンス待ちタイムアウト時間を設定
                ret = Dorbetor.Sphingo.spcsSetLoginTimeout(Context.loginTimeOut);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsSetLoginTimeout() " + Dorbetor.Sphingo.spcsGetLastErr());
                    phase = Phase.Error;
                    return false;
                }
                
                phase = Phase.Start;
                initialized = true;
            }
            return true;
        }

        /// <summary>
        /// Polls first and acts second. The response is read only if the event poll left the phase
        /// unchanged, so an abort or event error in the same call takes precedence; an abort during
        /// Negotiation, for example, returns Error without reading any response.
        /// </summary>
        public int Execute() {
            if (!initialized) {
                return -1;
            }

            Phase lastPhase = PollingEvent();
            if (phase == lastPhase) {
                lastPhase = PollingResponse();
            }
            phase = lastPhase;

            SPS_LOGIN_INFO loginInfo = new SPS_LOGIN_INFO();
            IntPtr body = IntPtr.Zero;

            // Only Start does work here; the other phases wait for the polls above to move them on
            // in later calls.
            switch (phase) {
                case Phase.Start: {
                    // On the first call handle is still zero, so the polls above leave Start in
                    // place and the request goes out in that same call.
                    SPE_RETCODE ret = Dorbetor.Sphingo.spcsSetLoginInfo(
                        Utils.ParseInetAddr(Context.loginAddr),
                        Utils.HostToNetwork(Context.loginPort),
                        Utils.ParseInetAddr(Context.hostAddr),
                        Marshal.StringToHGlobalAnsi(Context.loginAttr), Context.loginAttr.Length + 1,
                        Context.loginName,
                        Context.loginPass,
                        ref param,
                        ref loginInfo);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsSetLoginInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                    } else {
                        ret = Dorbetor.Sphingo.spcsLogin(ref loginInfo, ref handle, ref body);
                        if (ret != SPE_RETCODE.SPE_SUCCESS) {
                            Utils.Log("Error : spcsLogin() " + Dorbetor.Sphingo.spcsGetLastErr());
                            phase = Phase.Error;
                        } else {
                            // From Negotiation on, each call polls the new handle for events and
                            // the response.
                            phase = Phase.Negotiation;
                        }
                    }
                    break;
                }
                case Phase.Negotiation:
                    break;
                case Phase.Success:
                    break;
                case Phase.Error:
                    break;
            }

            // Error maps to -1, Success to 1, and Start and Negotiation to 0.
            return phase == Phase.Error ? -1 : phase == Phase.Success ? 1 : 0;
        }

        /// <summary>
        /// Releases the response handle and the three buffers, zeroing each buffer pointer so a
        /// second Dispose does not free those again, and clears initialized so Execute returns -1
        /// afterwards.
        /// </summary>
        public void Dispose() {
            Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
            if (workPtr != IntPtr.Zero) {
                Utils.Free(workPtr);
                workPtr = IntPtr.Zero;
            }
            if (recvPtr != IntPtr.Zero) {
                Utils.Free(recvPtr);
                recvPtr = IntPtr.Zero;
            }
            if (cryptPtr != IntPtr.Zero) {
                Utils.Free(cryptPtr);
                cryptPtr = IntPtr.Zero;
            }
            initialized = false;
        }

        /// <summary>
        /// SPE_AGAIN means no response yet and keeps the phase; SPE_DATA_NOT_RECEIVED is treated as
        /// an error. Any other code falls through to the result field, where nonzero means a
        /// rejected login: the handle is freed and cleared.
        /// </summary>
        Phase PollingResponse() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPE_RETCODE ret = Dorbetor.Sphingo.spcsGetLoginResponse(handle, ref response);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsGetLoginResponse() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            
            if (response.result != 0) {
                Utils.Log("Login Failure !");
                Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
                handle = IntPtr.Zero;
                return Phase.Error;
            }

            // The count is capped at the 64 table slots: a response listing 100 distributors
            // copies entries 0 to 63 and sets numDistInfo to 64.
            IPv4Context.numDistInfo = Math.Min(IPv4Context.distInfos.Length, (int)response.numDistributor);
            for (int n = 0; n < IPv4Context.numDistInfo; ++n) {
                ret = Dorbetor.Sphingo.spcsGetLoginDistInfo(handle, n, ref IPv4Context.distInfos[n]);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsGetLoginDistInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                    return Phase.Error;
                }
            }

            // Cleared after the free, so later polls stop and Dispose does not free it again.
            Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
            handle = IntPtr.Zero;
            return Phase.Success;
        }

        /// <summary>
        /// Reads one pending event into recvPtr when the library reports one; SPE_AGAIN means none
        /// is waiting. Only an abort changes the outcome, to Error, and it clears handle so later
        /// polls return the stored Error; every other command leaves the phase as it was.
        /// </summary>
        Phase PollingEvent() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPS_RECV_INFO recvinfo = new SPS_RECV_INFO();
            SPE_RETCODE ret = Dorbetor.Sphingo.spcsGetEvtInfo(handle, ref recvinfo);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsGetEventInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            // readlen is checked only for a negative error; the command number alone decides what
            // happens next.
            int readlen = Dorbetor.Sphingo.spcsRecvEvent(handle, recvinfo.datasize, recvPtr);
            if (readlen < 0) {
                Utils.Log("Error : spcsGetRecvEvent() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            }

            switch (recvinfo.cmdNo) {
                case SPE_SPCL_CMD.SPE_EVT_ABORT:
                Utils.Log("[Event] Abort");
                handle = IntPtr.Zero;
                return Phase.Error;
            }

            return this.phase;
        }
    }

    /// <summary>
    /// Same state machine as Login but with the Ex calls and an extra AsyncWait phase at the start,
    /// held while the server and local addresses are being resolved.
    /// </summary>
    public class LoginEx : System.IDisposable, IConnector {
        public enum Phase {
            AsyncWait,
            Start,
            Negotiation,
            Success,
            Error
        }
        IntPtr workPtr = IntPtr.Zero;
        IntPtr recvPtr = IntPtr.Zero;
        IntPtr cryptPtr = IntPtr.Zero;
        /// <summary>
        /// Filled by GetServerAddr in the resolution callback; it belongs to this instance, while
        /// the local address goes into the static IPv6Context.localAddr.
        /// </summary>
        SPS_ADDR_INFO_EX loginAddr;
        bool initialized = false;
        IntPtr handle = IntPtr.Zero;
        SPS_RECV_LOGIN_RES response = new SPS_RECV_LOGIN_RES();
        SPS_INIT_CONNECTION_EX param = new SPS_INIT_CONNECTION_EX();

        Phase phase = Phase.Error;
        public Phase NowPhase { get { return phase; } }

        public uint UserSPID { get { return response.userSPID; } }

        public LoginEx() {
        }

        public bool Initialize() {
            if (!initialized) {
                recvPtr = Utils.Malloc(Context.loginRecvSize);
                int workSize = Dorbetor.Sphingo.SPCSM_CALC_AWORK_SIZE(Context.loginLargeBufNum, Context.loginHeapSize, 0);
                workPtr = Utils.Malloc(workSize);
                SPE_RETCODE ret = Dorbetor.Sphingo.spcsSetWorkInfoEx(workPtr, workSize, Context.loginLargeBufNum, Context.loginHeapSize, ref param);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsSetWorkInfoEx() " + Dorbetor.Sphingo.spcsGetLastErr());
                    phase = Phase.Error;
                    return false;
                }

                if (Context.useCrypt) {
                    cryptPtr = Utils.Malloc(3268);
                    ret = Dorbetor.Sphingo.spcsSetRsaPublicKey(cryptPtr, 3268, Context.rsa512PubKey);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsSetRsaPublicKey() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                        return false;
                    }
                }

                // レスポンス待ちタイムアウト時間を設定
                ret = Dorbetor.Sphingo.spcsSetLoginTimeout(Context.loginTimeOut);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsSetLoginTimeout() " + Dorbetor.Sphingo.spcsGetLastErr());
                    phase = Phase.Error;
                    return false;
                }

                // AsyncWait is set before resolution starts: for a literal address the whole
                // callback chain runs before ResolveServerAddr returns and sets Start or Error
                // itself, while for a host name the callback sets it later, possibly from another
                // thread.
                phase = Phase.AsyncWait;
                IPv6Context.ResolveServerAddr(Context.loginAddr, (servAddr) => {
                    // A null address from a failed lookup ends in Error, and ResolveLocalAddr is
                    // never called.
                    if (servAddr == null) { phase = Phase.Error; return; }
                    IPv6Context.GetServerAddr(ref loginAddr, servAddr, Context.loginPort);
                    IPv6Context.ResolveLocalAddr(servAddr, Context.loginPort, (localEnd) => {
                        IPv6Context.GetLocalAddr(ref IPv6Context.localAddr, localEnd);
                        phase = Phase.Start;
                    });
                });
                
                // Set without waiting for resolution, so Execute may run meanwhile: in AsyncWait
                // the handle is zero, both polls keep the phase, and Execute returns 0.
                initialized = true;
            }
            return true;
        }

        public int Execute() {
            if (!initialized) {
                return -1;
            }

            Phase lastPhase = PollingEvent();
            if (phase == lastPhase) {
                lastPhase = PollingResponse();
            }
            phase = lastPhase;

            SPS_LOGIN_INFO_EX loginInfo = new SPS_LOGIN_INFO_EX();
            IntPtr body = IntPtr.Zero;

            switch (phase) {
                case Phase.AsyncWait:
                    break;
                // Sends the Ex request with the addresses the resolution callbacks filled in.
                case Phase.Start: {
                    SPE_RETCODE ret = Dorbetor.Sphingo.spcsSetLoginInfoEx(
                        ref loginAddr,
                        ref IPv6Context.localAddr,
                        Marshal.StringToHGlobalAnsi(Context.loginAttr), Context.loginAttr.Length + 1,
                        Context.loginName,
                        Context.loginPass,
                        ref param,
                        ref loginInfo);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsSetLoginInfoEx() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                    } else {
                        ret = Dorbetor.Sphingo.spcsLoginEx(ref loginInfo, ref handle, ref body);
                        if (ret != SPE_RETCODE.SPE_SUCCESS) {
                            Utils.Log("Error : spcsLoginEx() " + Dorbetor.Sphingo.spcsGetLastErr());
                            phase = Phase.Error;
                        } else {
                            phase = Phase.Negotiation;
                        }
                    }
                    break;
                }
                case Phase.Negotiation:
                    break;
                case Phase.Success:
                    break;
                case Phase.Error:
                    break;
            }

            return phase == Phase.Error ? -1 : phase == Phase.Success ? 1 : 0;
        }

        public void Dispose() {
            Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
            if (workPtr != IntPtr.Zero) {
                Utils.Free(workPtr);
                workPtr = IntPtr.Zero;
            }
            if (recvPtr != IntPtr.Zero) {
                Utils.Free(recvPtr);
                recvPtr = IntPtr.Zero;
            }
            if (cryptPtr != IntPtr.Zero) {
                Utils.Free(cryptPtr);
                cryptPtr = IntPtr.Zero;
            }
            initialized = false;
        }

        Phase PollingResponse() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPE_RETCODE ret = Dorbetor.Sphingo.spcsGetLoginResponse(handle, ref response);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsGetLoginResponse() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            
            if (response.result != 0) {
                Utils.Log("Login Failure !");
                Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
                handle = IntPtr.Zero;
                return Phase.Error;
            }

            // As in Login, but into the IPv6 table through spcsGetLoginDistInfoEx, capped at its
            // 64 slots.
            IPv6Context.numDistInfo = Math.Min(IPv6Context.distInfos.Length, (int)response.numDistributor);
            for (int n = 0; n < IPv6Context.numDistInfo; ++n) {
                ret = Dorbetor.Sphingo.spcsGetLoginDistInfoEx(handle, n, ref IPv6Context.distInfos[n]);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsGetLoginDistInfoEx() " + Dorbetor.Sphingo.spcsGetLastErr());
                    return Phase.Error;
                }
            }

            Dorbetor.Sphingo.spcsFreeLoginResponse(handle);
            handle = IntPtr.Zero;
            return Phase.Success;
        }

        Phase PollingEvent() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPS_RECV_INFO recvinfo = new SPS_RECV_INFO();
            SPE_RETCODE ret = Dorbetor.Sphingo.spcsGetEvtInfo(handle, ref recvinfo);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsGetEventInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            int readlen = Dorbetor.Sphingo.spcsRecvEvent(handle, recvinfo.datasize, recvPtr);
            if (readlen < 0) {
                Utils.Log("Error : spcsGetRecvEvent() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            }

            switch (recvinfo.cmdNo) {
                case SPE_SPCL_CMD.SPE_EVT_ABORT:
                Utils.Log("[Event] Abort");
                handle = IntPtr.Zero;
                return Phase.Error;
            }

            return this.phase;
        }
    }

}
