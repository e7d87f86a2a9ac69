using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	// バージョンチェック情報更新シーケンス
	/// </summary>
	public class SimSeqUpdateVersionCheck : SysSequenceBase
	{
		SimSeqHttpRequestVersionCheck httpRequest_;
		SimJsonVersionCheck jsonResult_;

		/// <summary>
		/// シーケンスを生成する.
		/// </summary>
		public SimSeqUpdateVersionCheck() : base()
		{
		}

		protected override void OnDestroy()
		{
		}

		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0:
				phase = 0x0;

				// HTTPで通信
				httpRequest_ = new SimSeqHttpRequestVersionCheck {
					romVersion = SysBuildSetting.romName,
					platform = GetPlatform(),
					keepAlive = false,		// バージョンチェックからキープアライブを外す
				};
				WaitSequence(httpRequest_);

				phase++;
				break;
			case 1:
				bool serverChanged = false;

				// HTTPをもって読み込んだバージョンチェック情報を格納
				jsonResult_ = (SimJsonVersionCheck)lastRequest.result;
				SimParamManager.jsonVersionCheck = jsonResult_;

				// サーバー情報を更新しておく
				if (!jsonResult_.simServer.IsNullOrEmpty() && jsonResult_.simServer != SysBuildSetting.simServer)
				{
					SysBuildSetting.OverrideSimServer(true, jsonResult_.simServer);
					serverChanged = true;
				}
				if (!jsonResult_.dlServer.IsNullOrEmpty())
				{
					SysBuildSetting.OverrideDLServer(true, jsonResult_.dlServer);
				}

				SysBuildSetting.SetServerName(jsonResult_.name);
				if (!jsonResult_.assetVersion.IsNullOrEmpty()) {
					SysBuildSetting.assetVersion = jsonResult_.assetVersion;
				}
				SysBuildSetting.keepAlive = jsonResult_.keepAlive;

				if (serverChanged) {
					// 書き換えた場合は難易度調整ラグを避けるためにもう一度サーバー名を取得しにいく
					goto case 0;
				}

				//Smartbeatにバージョン、サーバー名、potatoを追加
				SmartBeat.SmartBeat.addExtraData("アセット", SysBuildSetting.assetVersion);
				SmartBeat.SmartBeat.addExtraData("サーバー", SysAccount.debugShortServerUrl);
				SmartBeat.SmartBeat.setUserId(SysAccount.debugUserId);

				phase++;
				break;
			case 2:
				//結果確認
				switch (jsonResult_.result)
				{
					case 1:
						//ゲーム起動
						phase = 0x64;
						break;
					case 2:
						//修正バージョン
						phase = 0xC8;
						break;
					case 4:
						//有効
						phase = 0x190;
						break;
					default:
						//その他
						phase = 0x12C;
						break;
				}
				break;
				
			case 100:	//ゲーム起動
				phase = 0x64;

				//取得したメッセージがあればOKのみのメッセージボックスで表示
				if (!jsonResult_.message.IsNullOrEmpty())
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(jsonResult_.message, SysUIPanelId.System));
				}

				phase++;
				break;
			case 101:
				Done(null);
				break;
			
			case 200:	//修正バージョン
				phase = 0xC8;

				//取得したメッセージがあればOKのみのメッセージボックスで表示
				if (!jsonResult_.message.IsNullOrEmpty())
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(jsonResult_.message, SysUIPanelId.System));
				}

				phase++;
				break;
			case 201:
				goto case 500; //スクリプト起動へ
			
			case 300:	//その他
				phase = 0x12C;
				
				//取得したメッセージがあればOKのみのメッセージボックスで表示
				if (!jsonResult_.message.IsNullOrEmpty())
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(jsonResult_.message, SysUIPanelId.System));
				}

				phase++;
				break;
			case 301:
				//AppStoreを起動
				Application.OpenURL( SimParamManager.jsonVersionCheck.shopURL );
				phase++;
				break;
			case 302:
				goto case 500; //スクリプト起動へ
			
			case 400:	//有効
				phase = 0x190;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(jsonResult_.message, SysUIPanelId.System));

				phase++;
				break;
			case 401:
				//タイトルへ戻る
				if ((int)lastRequest.result == 1)
				{
					// OK
					Done( null);
					break;
				}

				//YES→ストアを起動
				Application.OpenURL( SimParamManager.jsonVersionCheck.shopURL );
				phase++;
				break;
			case 402:	//スクリプトへフォールバック
				goto case 500; //スクリプト起動へ
			
			case 500:
				//スクリプト起動
				phase = 0x1F4;

				WaitSequence(new SysSeqFadeBlack(0.2f));

				phase++;
				break;
			case 501:
				//起動
				Application.LoadLevel(0);

				phase++;
				break;
			case 502:
				break;
			}
		}
		
		/// <summary>
		/// プラットフォーム判別IDを取得
		/// </summary>
		/// <returns></returns>
		public static int GetPlatform()
		{
			// 仕様書に従う
#if UNITY_EDITOR
			return 9;
#elif UNITY_ANDROID
			return 2;
#elif UNITY_IOS
			return 1;
#else
			return 3;
#endif
		}
	}
}
