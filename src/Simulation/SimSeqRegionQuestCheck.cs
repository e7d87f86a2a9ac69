/*
 * Gets the device location, sends it to the server for a region quest list, and decides what to
 * show from the reply. If at least one quest comes back, the sequence finishes with a request to
 * open the region quest window. Otherwise it shows the reply's message in a confirm dialog if
 * there is one, then opens a web view if a URL is given. A failed location lookup or a failed
 * server request finishes with no result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>リージョンクエストチェック（位置情報を取得してリージョンクエストがあればウインドウを表示) シーケンス.</summary>
	public class SimSeqRegionQuestCheck : SysSequenceBase
	{
		// 位置情報
		private SimLocationResult location_; // 位置情報取得結果
		
		// リージョンクエストリスト
		private SimJsonRegionQuestList regionList_;

		//コンストラクタ.
		public SimSeqRegionQuestCheck() : base()
		{
		}

		//コマンド実行.
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				// 位置情報取得
				phase = 0;
				WaitSequence(new SimSeqGetLocation(false));
				phase++;
				break;
			// lastRequest holds the location sequence started in phase 0. A failed lookup ends
			// here without contacting the server.
			case 1:
				// 受け取ったデータを格納
				location_ = (SimLocationResult)lastRequest.result;
				
				// 位置情報が取得できていない場合は終了
				if (!location_.succeed)
				{
					Done();
					break;
				}
				
				// 位置情報が取得できた場合はリージョンクエストリスト取得
				goto case 100;
				
			// 位置情報が取得できた場合はリージョンクエストリスト取得
			case 100:
				// Latitude goes into pos_x and longitude into pos_y of the request.
				phase = 100;
				// 位置情報を付与してサーバーと通信
				WaitSequence(new SimSeqHttpRequestRegionQuestList
				{
					pos_x = location_.latitude,
					pos_y = location_.longitude
				});
				phase++;
				break;
			case 101:
				// サーバからの受信に成功したか？
				if (SimHttpUtil.IsFail(lastRequest)) {
					Done();
					return;
				}
				
				// 受信結果取得
				regionList_ = (SimJsonRegionQuestList)lastRequest.result;
				
				// クエストが1件以上あるかどうか
				if (regionList_.questData.Length > 0) {
					// A non-empty quest list skips both the message step and the URL step.
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimRegionQuestWindow(regionList_),
					});
					return;
				}
				goto case 200;
			// メッセージ表示
			case 200:
				// メッセージがなければWebView表示へ
				phase = 200;
				// After the dialog closes, phase 201 runs on the next call and checks the URL.
				// With neither a message nor a URL the chain falls through to 202 in this same
				// call.
				if (SysStringExtension.IsNullOrEmpty(regionList_.message)) goto case 201;
				
				// メッセージ表示
				WaitSequence(SimSeqMessageDialog.CreateConfirm(regionList_.message, SysUIPanelId.Dialog));
				phase++;
				break;
			// WebView表示
			case 201:
				// URLがなければ終了へ
				phase = 201;
				if (SysStringExtension.IsNullOrEmpty(regionList_.url)) goto case 202;
				
				// WebView表示
				Done(new SimWindowInputResult {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimWebViewWindow(SysTextData.GetText("title_region_quest"), regionList_.url, WebViewSize.Window),
				});
				return;
			case 202:
				// 最終的な終了時
				phase = 202;
				Done(null);
				break;
			default:
				break;
			}
		}
	}
}
