/*
 * Matching logs into the matching server and then leaves it, as a state machine advanced by
 * repeated Execute calls that return -1 for error, 1 for success and 0 while working. Initialize
 * allocates and registers buffers, sets the timeout, and fills the connection parameters. Execute
 * then walks Start, StartNegotiation, Leave and LeaveNegotiation, issuing one request or one
 * response poll per call. The login response's distributor records go into the shared IPv4Context
 * table, and Success is reached only after the leave response arrives.
 */
using UnityEngine;
using System;
using Dorbetor.SphingoDef;

namespace DalreNor {
    public class Matching : System.IDisposable, IConnector {
        /// <summary>
        /// Each request phase moves to its negotiation phase once the call is accepted;
        /// StartNegotiation moves to Leave on a good login response, and LeaveNegotiation moves to
        /// Success on a good leave response.
        /// </summary>
        public enum Phase {
            Start,
            StartNegotiation,
            Leave,
            LeaveNegotiation,
            Success,
            Error
        }
        IntPtr workPtr = IntPtr.Zero;
        IntPtr recvPtr = IntPtr.Zero;
        IntPtr cryptPtr = IntPtr.Zero;
        bool initialized = false;
        IntPtr handle = IntPtr.Zero;
        SPS_RECV_LOGIN_RES response = new SPS_RECV_LOGIN_RES();
        SPS_INIT_CONNECTION param = new SPS_INIT_CONNECTION();

        Phase phase = Phase.Error;
        public Phase NowPhase { get { return phase; } }

        public uint UserSPID { get { return response.userSPID; } }

        public Matching() {
        }

        public bool Initialize() {
            if (!initialized) {
                // Buffers and work area are sized from the match settings rather than the login
                // ones.
                recvPtr = Utils.Malloc(Context.matchRecvSize);
                int workSize = Dorbetor.Sphingo.SPCSM_CALC_AWORK_SIZE(Context.matchLargeBufNum, Context.matchHeapSize, 0);
                workPtr = Utils.Malloc(workSize);
                SPE_RETCODE ret = Dorbetor.Sphingo.spcsSetWorkInfo(workPtr, workSize, Context.matchLargeBufNum, Context.matchHeapSize, ref param);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsSetWorkInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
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

                ret = Dorbetor.Sphingo.spcsMcSetTimeout(Context.matchTimeOut);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsMcSetTimeout() " + Dorbetor.Sphingo.spcsGetLastErr());
                    phase = Phase.Error;
                    return false;
                }

                // Unlike Login, the transport, local address, and remote address with its
                // network-order port are set into param here, and spcsMcLogin reads them from
                // param.
                param.protocol = Context.useTransport;
                param.LocalAddr = Utils.ParseInetAddr(Context.hostAddr);
                param.RemoteAddr.TranspAddr = Utils.ParseInetAddr(Context.matchAddr);
                param.RemoteAddr.portNo = Utils.HostToNetwork(Context.matchPort);
                phase = Phase.Start;
                initialized = true;
            }
            return true;
        }

        public int Execute() {
            if (!initialized) {
                return -1;
            }
            // The switch runs on the phase returned by the event poll, and that value is
            // stored, so an abort sets Error here.
            phase = PollingEvent();
            // Each call does at most one step: a request in Start or Leave, or a response poll in
            // either negotiation phase.
            switch (phase) {
                case Phase.Start: {
                    SPE_RETCODE ret = Dorbetor.Sphingo.spcsMcLogin(ref param, ref handle);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsMcLogin() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                    } else {
                        phase = Phase.StartNegotiation;
                    }
                    break;
                }
                // No request is sent while waiting; the poll decides whether to stay or move to
                // Leave.
                case Phase.StartNegotiation:
                    phase = PollingLoginResponse();
                    break;
                case Phase.Leave: {
                    SPE_RETCODE ret = Dorbetor.Sphingo.spcsMcLeave(handle);
                    if (ret != SPE_RETCODE.SPE_SUCCESS) {
                        Utils.Log("Error : spcsMcLeave() " + Dorbetor.Sphingo.spcsGetLastErr());
                        phase = Phase.Error;
                    } else {
                        phase = Phase.LeaveNegotiation;
                    }
                    break;
                }
                case Phase.LeaveNegotiation:
                    phase = PollingLeaveResponse();
                    break;
                case Phase.Success:
                    break;
                case Phase.Error:
                    break;
            }

            // Only Error and Success give a nonzero result; the four intermediate phases all
            // return 0.
            return phase == Phase.Error ? -1 : phase == Phase.Success ? 1 : 0;
        }

        /// <summary>
        /// Frees the login response through the handle and then the buffers, zeroing pointers as
        /// Login does.
        /// </summary>
        public void Dispose() {
            Dorbetor.Sphingo.spcsMcFreeLoginRsp(handle);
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
        /// SPE_AGAIN keeps StartNegotiation and SPE_DATA_NOT_RECEIVED gives Error. Otherwise a zero
        /// result copies up to 64 distributor records, capped as in Login so 100 listed gives 64,
        /// and returns Leave so the next Execute sends the leave request.
        /// </summary>
        Phase PollingLoginResponse() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPE_RETCODE ret = Dorbetor.Sphingo.spcsMcGetLoginRsp(handle, ref response);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsMcGetLoginRsp() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            
            if (response.result != 0) {
                Utils.Log("Login Failure !");
                Dorbetor.Sphingo.spcsMcFreeLoginRsp(handle);
                return Phase.Error;
            }

            IPv4Context.numDistInfo = System.Math.Min(IPv4Context.distInfos.Length, (int)response.numDistributor);
            for (int n = 0; n < IPv4Context.numDistInfo; ++n) {
                ret = Dorbetor.Sphingo.spcsMcGetDistInfo(handle, n, ref IPv4Context.distInfos[n]);
                if (ret != SPE_RETCODE.SPE_SUCCESS) {
                    Utils.Log("Error : spcsMcGetDistInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                    return Phase.Error;
                }
            }

            Dorbetor.Sphingo.spcsMcFreeLoginRsp(handle);
            return Phase.Leave;
        }

        /// <summary>
        /// Uses the same return-code handling as the login poll; a zero result in the leave
        /// response gives Success.
        /// </summary>
        Phase PollingLeaveResponse() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPS_RECV_LEAVE_RES res = new SPS_RECV_LEAVE_RES();
            SPE_RETCODE ret = Dorbetor.Sphingo.spcsMcGetLeaveRsp(handle, ref res);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsMcGetLeaveRsp() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }

            // Checks the leave response's result, so a failed leave response is
            // detected here.
            if (res.result != 0) {
                Utils.Log("Leave Failure !");
                return Phase.Error;
            }

            return Phase.Success;
        }

        /// <summary>
        /// Mirrors Login's event poll with the Mc calls: an abort gives Error without logging, and
        /// any other command is logged by its number and leaves the phase unchanged.
        /// </summary>
        Phase PollingEvent() {
            if (handle == IntPtr.Zero) {
                return this.phase;
            }

            SPS_RECV_INFO recvinfo = new SPS_RECV_INFO();
            SPE_RETCODE ret = Dorbetor.Sphingo.spcsMcGetEvtInfo(handle, ref recvinfo);
            if (ret == SPE_RETCODE.SPE_DATA_NOT_RECEIVED) {
                Utils.Log("Error : spcsMcGetEvtInfo() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            } else if (ret == SPE_RETCODE.SPE_AGAIN) {
                return this.phase;
            }
            int readlen = Dorbetor.Sphingo.spcsMcRecvEvent(handle, recvinfo.datasize, recvPtr);

            if (readlen < 0) {
                Utils.Log("Error : spcsMcGetRecvEvent() " + Dorbetor.Sphingo.spcsGetLastErr());
                return Phase.Error;
            }

            switch (recvinfo.cmdNo) {
                case SPE_SPCL_CMD.SPE_EVT_ABORT:
                // With handle cleared every later poll returns the stored phase, so the Error
                // returned here stays on later Execute calls.
                handle = IntPtr.Zero;
                return Phase.Error;
                default:
                break;
            }
            Utils.Log($"[Event] {recvinfo.cmdNo}");
            return phase;
        }
    }
}
