/*
 * Acts as the battle scene entry: Start turns off multi-touch on the UI camera, sets the panel
 * camera to depth-only clearing, clears cached battle data and starts InnerSequence. That sequence
 * sets up asset bundles, may run the weapon picker, and then runs battle play. Update loads the
 * SimRoot scene once the sequence's request is done, and OnDestroy undoes Start's camera and touch
 * changes, releases the battle audio file and clears the data again.
 */
using DRAROTEC;
using UnityEngine;

using Rpg.Battle.Debug;
using Rpg.Battle.Data;

namespace Rpg.Battle {
	public class SeqBattleMain : MonoBehaviour {
		InnerSequence sequence = null;
		UICamera cachedUICamera = null;
		/// <summary>
		/// Holds the multi-touch setting from before Start so that OnDestroy can restore it.
		/// </summary>
		bool storeMultiTouchState1;
		
		void Start() {
			sequence = new InnerSequence( this );
			
			//マルチタッチ(２本までのタッチ)禁止のために必要
			cachedUICamera = UICamera.eventHandler;
			if ( cachedUICamera != null ) {
				storeMultiTouchState1 = cachedUICamera.allowMultiTouch;
				cachedUICamera.allowMultiTouch = false;
				SysDebug.Log( string.Format( "[{0}] MultiTouch : {1} > {2}", cachedUICamera.name, this.storeMultiTouchState1, cachedUICamera.allowMultiTouch ) );
			}
			
			//バトルシーンのみで使用
			if ( SysUIPanelManager.camera != null )
				SysUIPanelManager.camera.clearFlags = CameraClearFlags.Depth;

			// ベースデータの初期化
			ResetLocalDatabase();
		}

		private	void	Update()
		{
			if ( sequence.request.isDone == true )
			{
				sequence.Destroy();
				Application.LoadLevel( "SimRoot" );
			}
		}
		
		void OnDestroy() {
			ResetLocalDatabase();
			
			//マルチタッチ(２本までのタッチ)禁止のために必要
			if ( cachedUICamera != null ) {
				SysDebug.Log( string.Format( "[{0}] MultiTouch : {1} > {2}", cachedUICamera.name, cachedUICamera.allowMultiTouch, this.storeMultiTouchState1 ) );
				cachedUICamera.allowMultiTouch = storeMultiTouchState1;
			}
			
			if ( SysUIPanelManager.camera != null )
				SysUIPanelManager.camera.clearFlags = CameraClearFlags.Nothing;

			SysAudioClipManager.ReleaseAcbFile( "Battle" );
			sequence.Destroy();
		}
		
		/// <summary>
		/// Runs at both Start and OnDestroy, so a battle neither starts with data cached by an
		/// earlier run nor leaves its own behind.
		/// </summary>
		void ResetLocalDatabase() {
			BattleRules.ClearInstance();
			BattleResources.ClearInstance();
			ChainComboData.ClearInstance();
			ShakeCamBaseData.ClearInstance();
			EffectBaseData.ClearInstance();
			FlyBaseData.ClearInstance();
			AffectBaseData.ClearInstance();
			SEBaseData.ClearInstance();
			HunterBaseData.ClearInstance();
			HunterData.ClearInstance();
			MonsterBaseData.ClearInstance();
			MonsterData.ClearInstance();
			ConditionBaseData.ClearInstance();
		}
		
		class InnerSequence : SysSequenceBase {
			SeqBattleMain main;
			
			public InnerSequence( SeqBattleMain main ) : base() {
				this.main = main;
			}
			
			protected override void OnDestroy() {
				RpgNegotiator.instance.Disconnect();
				SysDebugDisplayManager.show = false;
			}

			protected override void cmdEntry()
			{
				switch (phase)
				{
					case 0:
						DebugMenu.Initialize();
				
						// アセットバンドルセットアップ
						WaitSequence( new RpgSeqSetupAssetBundle() );
				++phase;
				break;
					case 1:
						// The weapon picker runs only in single play with the debug
						// battle-sequence flag set; otherwise the phase goes straight on to battle
						// play.
						if (false == RpgNegotiator.instance.IsMultiPlay)
						{
							//SEQ:ウェポン選択画面
							if (RpgDebugFlag.GetFlag(RpgDebugFlagType.DebugBattleSequence))
							{
								WaitSequence(new SeqBattleJoin());
							}
						}
				++phase;
				break;
					case 2:
						//SEQ:バトルメイン
						WaitSequence(new SeqBattlePlay(this.main.transform));
				Done();
				break;
				}
			}
		}
	}
}
