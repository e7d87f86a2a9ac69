/*
 * Runs the title screen. It sets an immediate black fade, starts the title BGM, loads the image
 * prefab asynchronously, instantiates it and fades in, then waits for a press. A press plays a
 * sound, fades to black and runs the version check sequence before finishing. OnDestroy destroys
 * the title object and unloads the loaded asset.
 */
using UnityEngine;
using DRAROTEC;
using Rpg;
using Simulation;

namespace Simulation
{
	public class SimSeqTitle : SysSequenceBase
	{
		SysResourceRequest request_ = null;
		RpgIfTitle title_ = null;
		bool iTap_ = false;

		/// <summary>シーケンスを生成する</summary>
		public SimSeqTitle( ) : base( )
		{
		}

		/// <summary>終了処理</summary>
		protected override void OnDestroy( )
		{
			if ( title_ != null ) {
				GameObject.Destroy( title_.gameObject );
			}

			if ( request_ != null ) {
				request_.UnloadAsset( );
				request_ = null;
			}
		}

		/// <summary>シーケンス開始・再開時の処理</summary>
		protected override void cmdEntry( )
		{
			switch ( phase ) {
			case 0:
				//ビジュアルシーン用BG
				WaitSequence( new SysSeqFadeBlackImmediate() );
				//BGM再生
				SysAudioPlayer.PlayBGM( "bgm_title" );

				//ビジュアルシーン用アンケート用画像リソースロード
				request_ = SysResourceLoader.Load( "Assets/Test Assets/Interfaces/Prefabs/DummyTopImage.prefab", SysResourceLoadType.Async );
				phase++;
				break;
			case 1:
				// Polled on each call until the async load completes.
				if ( !request_.isDone ) break;

				title_ = SysUIPanelManager
					.Instantiate2d(
						SysUIPanelId.Main,
						SysUIAnchorType.Center,
						request_.prefab
					)
					.GetComponent<RpgIfTitle>();

				WaitSequence( new SysSeqFadeClear (0.2f ) );
				phase++;
				break;
			case 2:
				iTap_ = false;

				title_.eventListener.onPress += onPress_;
				phase++;

				break;
			case 3:
				// Set only by onPress_ on a press-down; the release event does not count.
				if ( ! iTap_ ) break;

				title_.eventListener.onPress -= onPress_;
				//SE再生
				SysAudioPlayer.PlaySE("se_decision");
				WaitSequence( new SysSeqFadeBlack( 0.2f ) );

				WaitSequence( new SimSeqUpdateVersionCheck() );
				phase++;
				break;
			case 4:
				//テストはタイトル画面からそのまま起動できるように
				Done( null );
				break;
			}
		}

		void onPress_( GameObject go, bool isPress )
		{
			if ( isPress ) {
				iTap_ = true;
			}
		}
	}
}
