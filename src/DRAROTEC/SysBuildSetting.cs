using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// ビルド設定
	/// The values read from the build-setting file (SysBuildSettingUtil.LoadBuildSetting). Until a
	/// file is read, instance is null and every value is its default. The servers the version
	/// check hands back override the file's without changing it.
	/// </summary>
	public class SysBuildSetting
	{
		/// <summary>
		/// アセットの取得元
		/// </summary>
		public enum LoadFrom
		{
			StreamingAssets,
			DownloadServer
		}

		static SysBuildSetting instance_;
		public static SysBuildSetting instance { get { return instance_; } }

		Dictionary<string, string> values_ = new Dictionary<string, string>();

		static string overrideSimServer_;
		static string overrideDLServer_;
		static string serverName_;
		static string assetVersion_;
		static bool? keepAlive_;

		public SysBuildSetting( Dictionary<string, string> values )
		{
			values_ = values;
		}

		/// <summary>
		/// 設定を有効にする
		/// </summary>
		public static void SetInstance( SysBuildSetting setting )
		{
			instance_ = setting;
		}

		static string get_( string key, string defaultValue )
		{
			string value;
			if( instance_ != null && instance_.values_.TryGetValue( key, out value ) ){
				return value;
			}
			return defaultValue;
		}

		static bool getBool_( string key, bool defaultValue )
		{
			string value = get_( key, null );
			if( value == null ){
				return defaultValue;
			}
			return value == "1" || value.ToLowerInvariant() == "true";
		}

		/// <summary>
		/// ビルド設定ファイルを使わない
		/// </summary>
		public static bool isBuildSettingFileDisable { get { return false; } }

		/// <summary>
		/// アセットバンドルを使わずにリソースから読む
		/// </summary>
		public static bool isAssetBundleDisable { get { return getBool_( "isAssetBundleDisable", false ); } }

		/// <summary>
		/// ゲームサーバー
		/// </summary>
		public static string simServer { get { return overrideSimServer_ ?? get_( "simServer", string.Empty ); } }

		/// <summary>
		/// ダウンロードサーバー
		/// </summary>
		public static string downloadServer { get { return overrideDLServer_ ?? get_( "downloadServer", string.Empty ); } }

		/// <summary>
		/// サーバー名
		/// </summary>
		public static string serverName { get { return serverName_ ?? get_( "serverName", string.Empty ); } }

		/// <summary>
		/// 時刻サーバー（SimNTP）
		/// </summary>
		public static string ntpServer { get { return get_( "ntpServer", string.Empty ); } }

		/// <summary>
		/// 対戦サーバー（DalreNor のマッチングとログイン）
		/// </summary>
		public static string multiServer { get { return get_( "multiServer", "127.0.0.1" ); } }

		public static string romVersion { get { return get_( "romVersion", string.Empty ); } }

		public static string romName { get { return get_( "romName", string.Empty ); } }

		public static string assetVersion
		{
			get { return assetVersion_ ?? get_( "assetVersion", string.Empty ); }
			set { assetVersion_ = value; }
		}

		public static bool keepAlive
		{
			get { return keepAlive_ ?? getBool_( "keepAlive", false ); }
			set { keepAlive_ = value; }
		}

		public static LoadFrom loadFrom
		{
			get { return get_( "loadFrom", "StreamingAssets" ) == "DownloadServer" ? LoadFrom.DownloadServer : LoadFrom.StreamingAssets; }
		}

		/// <summary>
		/// ゲームサーバーを差し替える（false で設定ファイルの値に戻す）
		/// </summary>
		public static void OverrideSimServer( bool enable, string server )
		{
			overrideSimServer_ = enable ? server : null;
		}

		/// <summary>
		/// ダウンロードサーバーを差し替える（false で設定ファイルの値に戻す）
		/// </summary>
		public static void OverrideDLServer( bool enable, string server )
		{
			overrideDLServer_ = enable ? server : null;
		}

		public static void SetServerName( string name )
		{
			serverName_ = name;
		}
	}
}
