namespace DalreNor
{
	/// <summary>
	/// ディストリビューター接続値
	/// </summary>
	/// <remarks>アプリケーションに合わせて修正してください。</remarks>
	///
	public static class Context
	{
		/// <summary>
		/// サーバアドレス
		/// The build setting multiServer points it at a server; unset, this machine.
		/// </summary>
		public static string matchAddr = DRAROTEC.SysBuildSetting.multiServer;

		/// <summary>
		/// スフィンゴの利用するイベントバッファサイズ
		/// </summary>
		public static int matchEvtBufSize = 128;

		/// <summary>
		/// スフィンゴの利用する通常バッファ数
		/// </summary>
		public static int matchLargeBufNum = 4;

		/// <summary>
		/// スフィンゴの確保するヒープサイズ
		/// </summary>
		public static int matchHeapSize = 1024;

		/// <summary>
		/// スフィンゴの利用する受信バッファサイズ
		/// </summary>
		public static int matchRecvSize = 128;

		/// <summary>
		/// ポート番号
		/// </summary>
		public static ushort matchPort = 5000;

		/// <summary>
		/// マッチング通信のタイムアウト時間
		/// </summary>
		public static ushort matchTimeOut = 15;

		/// <summary>
		/// サーバアドレス
		/// Set like matchAddr, from multiServer.
		/// </summary>
		public static string loginAddr = DRAROTEC.SysBuildSetting.multiServer;

		/// <summary>
		/// スフィンゴの利用するイベントバッファサイズ
		/// </summary>
		public static int loginEvtBufSize = 128;

		/// <summary>
		/// スフィンゴの利用する通常バッファ数
		/// </summary>
		public static int loginLargeBufNum = 4;

		/// <summary>
		/// スフィンゴの確保するヒープサイズ
		/// </summary>
		public static int loginHeapSize = 1024;

		/// <summary>
		/// スフィンゴの利用する受信バッファサイズ
		/// </summary>
		public static int loginRecvSize = 128;

		/// <summary>
		/// ポート番号
		/// </summary>
		public static ushort loginPort = 5000;

		/// <summary>
		/// ログイン通信のタイムアウト時間
		/// </summary>
		public static ushort loginTimeOut = 15;

		/// <summary>
		/// sphingoサーバに登録しているログイン名
		/// </summary>
		public static string loginName = "sphingouser";

		/// <summary>
		/// ログインユーザのパスワード
		/// </summary>
		/// <remarks>平文送信時のみ必要</remarks>
		public static string loginPass = "password";

		/// <summary>
		/// ログインユーザの属性情報
		/// </summary>
		/// <remarks>128バイト以上にならないよう注意してください</remarks>
		public static string loginAttr = string.Empty;

		/// <summary>
		/// ゲームサーバアドレス
		/// </summary>
		public static string hostAddr = "127.0.0.1";

		/// <summary>
		/// アプリケーションが利用する送信データ領域サイズ
		/// </summary>
		public static int appSendSize = 1024;

		/// <summary>
		/// アプリケーションが利用する受信データ領域サイズ
		/// </summary>
		public static int appRecvSize = 4096;

		/// <summary>
		/// アプリケーションが利用するチャネル
		/// </summary>
		public static int[] appUseChList = { 16, 18 };

		/// <summary>
		/// 入室時リクエストのコマンド待ちタイムアウト時間
		/// </summary>
		public static ushort joinTimeOut = 30;

		/// <summary>
		/// アプリケーションが送信する送信バッファの個数
		/// </summary>
		public static ushort totalSendNum = 10;

		/// <summary>
		/// ビットレート計算値1
		/// </summary>
		public static int averageSBR = 24000;

		/// <summary>
		/// ビットレート計算値2
		/// </summary>
		public static int averageSPS = 200;

		/// <summary>
		/// ビットレート計算値3
		/// </summary>
		public static int averageRBR = 24000;

		/// <summary>
		/// ビットレート計算値4
		/// </summary>
		public static int averageRPS = 200;

		/// <summary>
		/// 接続チェックスイッチ
		/// </summary>
		public static short useTransport = 0;

		/// <summary>
		/// 接続チェックリトライ回数
		/// </summary>
		public static int keepAliveRetryCount = 3;

		/// <summary>
		/// 接続チェック送信間隔
		/// </summary>
		public static int keepAliveSendInterval = 3;

		/// <summary>
		/// 接続チェック受信間隔
		/// </summary>
		public static int keepAliveRecvInterval = 3;

		/// <summary>
		/// ピンのタイムアウト時間
		/// </summary>
		public static int pingTimeOut = 10000;

		/// <summary>
		/// ピンのリトライ回数
		/// </summary>
		public static ushort pingMaxRetryCount = 3;

		/// <summary>
		/// ピンの接続ポート番号
		/// </summary>
		public static ushort pingPort = 6000;

		/// <summary>
		/// ピンのスイッチ
		/// </summary>
		public static bool usePing = false;

		/// <summary>
		/// マッチングサーバを利用する場合はtrue。
		/// </summary>
		public static bool useMatchSrv = true;

		/// <summary>
		/// 暗号化されたスフィンゴプロトコルを利用する場合はtrue。
		/// </summary>
		public static bool useCrypt = true;

		/// <summary>
		/// TCPの送信バッファがフラッシュされるまで、待機時間を入れる場合はtrue。
		/// </summary>
		public static bool useNagle = false;

		/// <summary>
		/// 送信可能回数
		/// </summary>
		public static int allowSendCount = 1;

		/// <summary>
		/// 送信ログをとるフラグ
		/// </summary>
		public static bool isSendLog = false;

		/// <summary>
		/// RSA512公開鍵
		/// </summary>
		public static byte[] rsa512PubKey = new byte[80];
	}
}
