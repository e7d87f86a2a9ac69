using UnityEngine;
using SphingoForUnity;

public partial class Sphingo
{
    //--------------------接続処理の駆動-------------------------

    /// <summary>
    /// Runs the connection each frame: the library start while offline, the login (or matching) steps,
    /// then
    /// the distributor chosen from the answer, then the logout once the distributor has ended.
    /// </summary>
    unsafe void Update()
    {
        switch( phase )
        {
            case (int)Phase.Offline:
                // The library is started while offline, so a connect finds it ready.
                if( m_sphingoWorkMem == System.IntPtr.Zero ){ _initialize(); }
                break;

            case (int)Phase.Login:
                if( m_connector.LoginRequest() == false ){ phase = (int)Phase.Error; break; }
                phase++;
                break;

            case (int)Phase.Login + 1:
                m_connector.LoginExec();
                if( m_connector.loginStatus == SpLoginStat.Fail ){ phase = (int)Phase.Error; break; }
                if( m_connector.loginStatus != SpLoginStat.OK ){ break; }

                // The login server offers a list to choose from; the matching server names one.
                int selected = 0;
                if( m_connector.connectServer == SpConnectionServer.Login && m_eventHandler.funcSelectDistributor != null )
                {
                    selected = m_eventHandler.funcSelectDistributor( m_connector.distInfos, m_connector.loginResp.numDistributor );
                }
                if( selected < 0 || selected >= m_connector.distInfos.Length ){ SphingoDebug.LogError( "No distributor selected." ); phase = (int)Phase.Error; break; }

                bool initialized;
                fixed( SPS_RECV_LOGIN_DIST_RES* pDistInfo = &m_connector.distInfos[selected] )
                {
                    initialized = ( m_connector.connectServer == SpConnectionServer.Login )
                        ? m_distributor.InitDistributorWithLogin( m_connector.loginResp.userSPID, pDistInfo )
                        : m_distributor.InitDistributorWithMatching( m_connector.matchingResp.userSPID, pDistInfo );
                }
                phase = initialized ? (int)Phase.Distributor : (int)Phase.Error;
                break;

            case (int)Phase.Distributor:
                if( m_distributor.DistributorExec() == false ){ phase = (int)Phase.Logout; }
                m_statisticsMan.Calc();
                break;

            case (int)Phase.Logout:
                m_connector.LogoutInit();
                if( m_connector.LogoutExec() ){ phase = (int)Phase.Terminate; }
                break;

            case (int)Phase.Terminate:
                _terminate();
                phase = (int)Phase.Offline;
                break;

            case (int)Phase.Error:
                SphingoDebug.LogError( "Sphingo connection failed." );
                phase = (int)Phase.Terminate;
                break;
        }
    }
}
