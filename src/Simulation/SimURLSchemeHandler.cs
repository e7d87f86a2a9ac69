/*
 * Watches for a URL the app was opened with and turns it into a sequence. On every Update and on
 * each resume from pause, CheckScheme fetches a URL through a static Java call and parses it.
 * DoSequence then dispatches on the URL's host and path. The sequence it starts is kept in runSeq,
 * and no new one starts while that field is set. Update destroys the sequence and clears runSeq
 * once its request reports done.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// シミュレーション-URLスキームの管理
	/// </summary>
	public class SimURLSchemeHandler : SysSingletonBase<SimURLSchemeHandler>
	{
        /// <summary>
        /// 再生中のシーケンス
        /// </summary>
        private SysSequenceBase runSeq = null;

		/// <summary>
		/// Native-URLスキームハンドラー-URL取得
		/// </summary>
		/// <returns>The scheme handle get URL.</returns>
		private string _SchemeHandleGetURL()
		{
			AndroidJavaClass jc = new AndroidJavaClass("jp.co.dorbetor.lanvania.potato.PotatoUnityActivity");
			// The returned string is passed on unchanged, and an empty result means there is
			// nothing to handle.
			string url = jc.CallStatic<string>("_SchemeHandleGetURL");
			return url;
		}

		protected override void OnSingletonAwake ()
		{
			base.OnSingletonAwake ();
		}
		void OnApplicationPause(bool paused) {
			if (!paused) {
				// アプリ復帰時
				this.CheckScheme();
			}
		}

		private void CheckScheme()
		{
			string url = this._SchemeHandleGetURL();
			
			if (!url.IsNullOrEmpty())
			{
				// new Uri throws UriFormatException on a non-empty string that is not an absolute
				// URI.
				this.DoSequence(new Uri(url));
			}
		}

		protected override void OnSingletonDestroy ()
		{
			base.OnSingletonDestroy ();
		}

        private void DoSequence(Uri url)
		{
			// URLスキームデータが空の場合、処理を中断
			if (url == null || 
			    string.IsNullOrEmpty(url.Host) || 
			    string.IsNullOrEmpty(url.LocalPath)) {
				return;
			}

            // すでにスキームハンドルが走っている
            if (this.runSeq != null) {
                return;
            }

			string		host			= url.Host.ToLower();
			string		localpath		= url.LocalPath.ToLower();
			// Takes the query without its leading '?' and still percent-escaped, for example
			// "cpnId=42&x=1".
			string		queryString		= url.GetComponents(
					UriComponents.Query, UriFormat.UriEscaped );
			
			Dictionary<String, string> dicQuery = this.getQueryDic(queryString);


			// 乗っ取りシーケンステーブル			
			switch ( host )
			{
			// 他のアプリからの呼び出し
			case "other":
				switch (localpath) {
				// For example, a URL with host "other" and path "/cropro?cpnId=42" starts
				// SimSeqCroProUserShares with "42". A URL without cpnId passes an empty string
				// instead.
				case "/cropro":
					string keyName	= "cpnId";
					this.runSeq = new SimSeqCroProUserShares(
						dicQuery.ContainsKey(keyName) ? dicQuery[keyName] : string.Empty);
					break;
				}
				break;
			}
		}

		private void Update() {
            // url取得に行く
            this.CheckScheme();

            if (this.runSeq == null) {
                // 実行中のシーケンスがなければ何も行わない
                return;
            }

            // 実行中のシーケンスについて監視を行う
            if (this.runSeq.request.isDone) {
                // シーケンスの終了を検知した
                this.runSeq.Destroy();
                // Clearing runSeq lets the next scheme URL start a new sequence.
                this.runSeq = null;
                return;
            }
		}
		
		private Dictionary<String, string> getQueryDic(string queryString) {
			Dictionary<String, string> dic = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(queryString)) {return dic;}
			string[] separators = {"&"};
			string[] dataList = queryString.Split(separators, StringSplitOptions.None);
			for (int i = 0; i < dataList.Length; ++i) {
				// Pieces without '=' are skipped, and for "a=b=c" only "b" is kept. Dictionary.Add
				// throws ArgumentException when a key repeats, as in "cpnId=1&cpnId=2".
				string [] values = dataList[i].Split('=');
				if (values.Length > 1) {
					dic.Add(values[0], values[1]);
				}
			}
			return dic;
		}
	}
}
