/*
 * Sets the push-notification app settings, then registers the account id and the NoahID with
 * PnoteHandler once their sources exist. Start creates a SysProcedure, and Update runs its current
 * Func every frame. Each step replaces Func to move on: Init, then WaitNoah, then WaitAccount, and
 * finally null. The NoahID arrives through the OnConnectCompleted handler. That handler is
 * attached in WaitNoah, detached on pause and on destroy, and attached again on resume.
 */
using UnityEngine;

public class PnoteInitializer : MonoBehaviour
{
    private static readonly string APP_ID = "YOUR_APP_ID";
    private static readonly string SECRET_KEY = "YOUR_SECRET_KEY";
    private static readonly string SENDER_ID = "YOUR_SENDER_ID";

    private DRAROTEC.SysProcedure m_Proc;

    private void Awake()
    {
    }

    private void Start()
    {
        // The chain starts at Init. m_Proc is set here, before Unity's first Update call runs
        // Execute.
        m_Proc = new DRAROTEC.SysProcedure(Init);
    }

    private void Update()
    {
        m_Proc.Execute();
    }

    private void OnDestroy()
    {
        DetachNoahCallback();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Pausing removes the connect handler. Resuming adds it back and, if Noah is already
        // connected, registers the NoahID at once.
        if (pauseStatus)
        {
            DetachNoahCallback();
        }
        else
        {
            AttachNoahCallback();
        }
    }

    private void Init()
    {
        {
            AppPreference.PnoteDefinition_setAappid(APP_ID);
            AppPreference.PnoteDefinition_setSecretkey(SECRET_KEY);
            AppPreference.PnoteDefinition_setSenderid(SENDER_ID);
        }

        // From the next Execute on, the procedure polls for the Noah facade.
        m_Proc.Func = WaitNoah;
    }

    private void WaitNoah()
    {
        // This step repeats every frame until SysNoahFacade.instance exists, and only then moves
        // on to the account step.
        if (AttachNoahCallback())
        {
            m_Proc.Func = WaitAccount;
        }
    }

    private void WaitAccount()
    {
        // This step polls each frame until the build settings instance exists and the account id
        // is non-empty. It registers the GUID once and then clears Func.
        if (DRAROTEC.SysBuildSetting.instance == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(DRAROTEC.SysAccount.accountId))
        {
            PnoteHandler.InitGUID(DRAROTEC.SysAccount.accountId);
            m_Proc.Func = null;
        }
    }

    private void InitNoahID(NoahUnity.Noah.ResultState result)
    {
        // Only a successful connect registers the id. Any other result is ignored without logging.
        if (result == NoahUnity.Noah.ResultState.ResultState_SUCCESS)
        {
            string nid = DRAROTEC.SysNoahFacade.NoahID;
            if (!string.IsNullOrEmpty(nid))
            {
                AppDebug.Log("Pnote registering NoahID : " + DRAROTEC.SysNoahFacade.NoahID);
                PnoteHandler.InitNoahID(DRAROTEC.SysNoahFacade.NoahID);
            }
            else
            {
                AppDebug.Log("Pnote NoahID = null");
            }
        }
    }

    private bool AttachNoahCallback()
    {
        if (DRAROTEC.SysNoahFacade.instance != null)
        {
            DRAROTEC.SysNoahFacade.instance.OnConnectCompleted += InitNoahID;
            // The connect may have finished before the handler was added, so an existing
            // connection's result is applied directly.
            if (DRAROTEC.SysNoahFacade.instance.Connected)
            {
                InitNoahID(DRAROTEC.SysNoahFacade.instance.ConnectResultState);
            }
            return true;
        }
        return false;
    }

    private void DetachNoahCallback()
    {
        if (DRAROTEC.SysNoahFacade.instance != null)
        {
            DRAROTEC.SysNoahFacade.instance.OnConnectCompleted -= InitNoahID;
        }
    }
}
