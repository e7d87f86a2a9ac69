/*
 * Serializable groups of connection settings cover login, the distributor connection, keep-alive
 * and debug output, along with domain-to-IP pairs. Every field starts from a default that
 * serialized data can override. The classes hold data only and have no logic. SpDomainToIp entries
 * form the table that SphingoUtil.ConvertDomainToIp searches.
 */
using System;
using System.Collections.Generic;

namespace SphingoForUnity
{
	// ログイン設定クラス
	[System.Serializable]
	public class SpLoginSetting
	{
		// ログイン・ルータ
		public string loginAddrStr = DRAROTEC.SysBuildSetting.multiServer; // IPアドレス(dotted decimal表現 該当："192.168.1.1"等)
		/// <summary>
		/// The default port, 30000, pairs with loginAddrStr, whose default is read from
		/// DRAROTEC.SysBuildSetting.multiServer when the object is created.
		/// </summary>
		public int loginPortNo = 30000; // ポート番号
		// ログイン・イベントバッファサイズ
		public int loginEvtBufSize = 128;
		// ログイン・ローカルバッファ数
		public int loginLBufNum = 4;
		// ログイン・ローカルメモリプール
		public int loginHeapSize = 1024;
		// ログイン・タイムアウト時間
		public int loginTimeOut = 15;
	}

    // 分配サーバ設定クラス
	[System.Serializable]
	public class SpDistributorSetting
	{
        // 分配サーバ・ゲームサーバ利用設定
        public bool useGameServer;

		// 接続すべきゲームサーバー番号
        public int gameServerNo;

		// 受信平均レート
		public int averageRecvBitRate = 24000; // [bps]
		// 受信平均パケットサイズ
		public int averageRecvPacketSize = 100; // [byte]
		// 送信平均レート
        public int averageSendBitRate = 24000;
		// 送信平均パケットサイズ
		public int averageSendPacketSize = 100;

		// 接続タイムアウト
		public int joinDistTimeout = 30;
		// 受信バッファサイズ
		public int distRecvBufSize = 4096;
		// 送信バッファサイズ
		public int distSendBufSize = 1024;
		// クエリ用途を含む最大数
		public int queryObjMax = 32;
		// タイムアウト
		public int queryTimeOut = 15;
		// 利用するチャネル番号リスト
		public List<int> useChannelNoList = new List<int>();
		// 結果受信の最大分の作業ワークサイズ
		public int makePacketWorkSize = 1024;

        // クエリ発行再送時間間隔
        public float queryRetryInterval = 1.0f;
		// クエリ発行最大再送回数
		public int queryRetryLimitCount = 5;

		// 分配サーバSPID（対向SPID（Winsockにおける対向IPアドレス・対向ポート番号のような扱い）仕様書参照）
		public string joinDistributorSpidStr = "0";
		// 部屋SPID
		public string joinRoomSpidStr = "0";
	}

	// キープアライブ設定クラス
	[System.Serializable]
	public class SpKeepAliveSetting
	{
		// パケット再送回数
		public int keepAliveRetryCounter = 5;
		// 送信間隔[秒]
		public int keepAliveSendInterval = 5;
		// 受信処理間隔[秒]
		public int keepAliveRecvInterval = 5;
	}

	// デバッグ設定クラス
	[System.Serializable]
	public class SpDebugSetting
	{
		// ログ出力（分配サーバ実装分本体）
		public bool logOutputEnabled = false;
		// パケットログ出力（分配サーバ実装分本体） 
		public bool packetLogOutputEnabled = false;
        // Sphingo.dllのデバック出力ログ設定出力
        public bool sphingoDebugLogOutputEnabled = false;

		// 受信禁止設定
		public bool stopRecv;
		// 送信禁止設定
		public bool stopSend;

		// ログ出力用デリゲート
		public DelegateOutputLog funcOutputLog;
		// エラーログ出力用デリゲート
		public DelegateOutputErrorLog funcOutputErrorLog;

		/// <summary>
		/// Both log delegate types are nested in SpDebugSetting, so outside code must name them as
		/// SpDebugSetting.DelegateOutputLog and SpDebugSetting.DelegateOutputErrorLog.
		/// </summary>
		public delegate void DelegateOutputLog(string str);
		public delegate void DelegateOutputErrorLog(string str);
	}

    // ドメイン名とIPアドレスの対応を保持するクラス
    [System.Serializable]
    public class SpDomainToIp
    {
        /// <summary>
        /// This is compared with string.Equals, so the match is exact and case-sensitive. It must
        /// be non-null for the lookup in SphingoUtil.ConvertDomainToIp to run.
        /// </summary>
        public string domain;
        /// <summary>
        /// This value is returned in place of the domain when a match is found. It is not parsed or
        /// checked here.
        /// </summary>
        public string ipStr;
    }
}
