using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// ビルド設定ファイルの読み込み
	/// The file is BuildSetting.txt beside the program: one "key=value" a line; blank lines and
	/// lines starting with '#' are skipped.
	/// </summary>
	public static class SysBuildSettingUtil
	{
		public const string FileName = "BuildSetting.txt";

		/// <summary>
		/// ビルド設定ファイルのパス
		/// </summary>
		public static string buildSettingPath
		{
			get { return Path.Combine( AppDomain.CurrentDomain.BaseDirectory, FileName ); }
		}

		/// <summary>
		/// ダウンロードしたファイルの置き場所
		/// </summary>
		public static string installTargetPath
		{
			get {
				string path = Path.Combine( Application.persistentDataPath, "Contents" );
				Directory.CreateDirectory( path );
				return path;
			}
		}

		/// <summary>
		/// ビルド設定ファイルを読み込む
		/// </summary>
		/// <returns>true:読み込めた</returns>
		public static bool LoadBuildSetting()
		{
			string path = buildSettingPath;
			if( !File.Exists( path ) ){
				SysDebug.LogError( "[BuildSetting] not found {0}", path );
				return false;
			}
			var values = new Dictionary<string, string>();
			foreach( string line in File.ReadAllLines( path ) ){
				string text = line.Trim();
				if( text.Length == 0 || text[0] == '#' ){
					continue;
				}
				int index = text.IndexOf( '=' );
				if( index <= 0 ){
					continue;
				}
				values[ text.Substring( 0, index ).Trim() ] = text.Substring( index + 1 ).Trim();
			}
			SysBuildSetting.SetInstance( new SysBuildSetting( values ) );
			return true;
		}
	}
}
