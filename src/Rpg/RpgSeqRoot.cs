/*
 * Top-level sequence. On creation it registers network packets and their callbacks. On destruction
 * it undoes them, disconnects and hides the debug display. Its steps run each child sequence in a
 * fixed order: fade to black, asset bundle setup, title, login, initialize, weapon select, stage
 * setup, fade in, battle and result. Finally it loads the bootstrap scene.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// シーケンス：ルート
	/// </summary>
	public class RpgSeqRoot : DRAROTEC.SysSequenceBase
	{
    //-------------------------------------------------------------------------
    // constructor and destructor
		public RpgSeqRoot() : base() {
            RpgSpPacketRegisiter.RegistPacket();
            RpgSpPacketRegisiter.RegistCallback();
        }
        protected override void OnDestroy() {
            RpgSpPacketRegisiter.UnRegistCallback();
            RpgSpPacketRegisiter.UnRegistPacket();
            RpgSpLogin.Disconnect();
            DRAROTEC.SysDebugDisplayManager.show = false;
        }
    //-------------------------------------------------------------------------
    // [SYSTEM] sequence command
		protected override void cmdEntry()
		{
			switch (phase) {
        case 0: WaitSequence(new DRAROTEC.SysSeqFadeBlackImmediate()); phase++; break;
        case 1: WaitSequence(new RpgSeqSetupAssetBundle()); phase++; break;
		case 2: WaitSequence(new RpgSeqTitle()); phase++; break;
		case 3: WaitSequence(new RpgSeqSpLogin()); phase++; break;
        case 4: WaitSequence(new RpgSeqInitialize()); phase++; break;
		case 5: WaitSequence(new RpgSeqSelectWeapon()); phase++; break;
        case 6: WaitSequence(new RpgSeqSetupStage()); phase++; break;
        case 7: WaitSequence(new DRAROTEC.SysSeqFadeClear(0.2f)); phase++; break;
        case 8: WaitSequence(new RpgSeqBattle()); phase++; break;
		case 9:
			// The battle's result is read back from lastRequest and cast to RpgBattleResult, both
			// for the log and for the result screen, which gets a score of 0.
			DRAROTEC.SysDebug.Log("Battle " + ((RpgBattleResult)(int)this.lastRequest.result).ToString());
			WaitSequence(new RpgSeqResult(0, (RpgBattleResult)(int)this.lastRequest.result)); phase++; break;
        case 10: Application.LoadLevel("bootstrap"); break;
			}
		}
	}
}
