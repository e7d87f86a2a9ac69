using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// セーブデータ
	/// Named int and string values kept in one file under Application.persistentDataPath. Values
	/// are read from the file when the object is made; Set changes memory only until Save.
	/// instance is the global save data (SysGlobalSaveData).
	/// </summary>
	public class SysSaveData
	{
		public const string GlobalFileName = "global.sav";

		static SysSaveData instance_;
		public static SysSaveData instance
		{
			get {
				if( instance_ == null ){
					instance_ = new SysSaveData( GlobalFileName );
				}
				return instance_;
			}
		}

		string path_;
		Dictionary<string, string> values_ = new Dictionary<string, string>();

		public SysSaveData( string fileName )
		{
			path_ = Path.Combine( Application.persistentDataPath, fileName );
			load_();
		}

		public int GetInt( string key, int defaultValue = 0 )
		{
			string value;
			int result;
			if( values_.TryGetValue( key, out value ) && int.TryParse( value, out result ) ){
				return result;
			}
			return defaultValue;
		}

		public void SetInt( string key, int value )
		{
			values_[ key ] = value.ToString();
		}

		public string GetString( string key, string defaultValue = "" )
		{
			string value;
			if( values_.TryGetValue( key, out value ) ){
				return value;
			}
			return defaultValue;
		}

		public void SetString( string key, string value )
		{
			values_[ key ] = value ?? string.Empty;
		}

		/// <summary>
		/// ファイルに書き込む
		/// The file is written whole to a temporary name and then moved over the old one, so a
		/// crash during the write leaves the previous save.
		/// </summary>
		public void Save()
		{
			var builder = new StringBuilder();
			foreach( var pair in values_ ){
				builder.Append( Uri.EscapeDataString( pair.Key ) ).Append( '=' ).Append( Uri.EscapeDataString( pair.Value ) ).Append( '\n' );
			}
			string temporary = path_ + ".tmp";
			File.WriteAllText( temporary, builder.ToString(), Encoding.UTF8 );
			if( File.Exists( path_ ) ){
				File.Delete( path_ );
			}
			File.Move( temporary, path_ );
		}

		void load_()
		{
			if( !File.Exists( path_ ) ){
				return;
			}
			foreach( string line in File.ReadAllLines( path_, Encoding.UTF8 ) ){
				int index = line.IndexOf( '=' );
				if( index <= 0 ){
					continue;
				}
				values_[ Uri.UnescapeDataString( line.Substring( 0, index ) ) ] = Uri.UnescapeDataString( line.Substring( index + 1 ) );
			}
		}
	}

	/// <summary>
	/// 端末共通のセーブデータ
	/// </summary>
	public static class SysGlobalSaveData
	{
		public static int GetInt( string key, int defaultValue = 0 ) { return SysSaveData.instance.GetInt( key, defaultValue ); }
		public static void SetInt( string key, int value ) { SysSaveData.instance.SetInt( key, value ); }
		public static string GetString( string key, string defaultValue = "" ) { return SysSaveData.instance.GetString( key, defaultValue ); }
		public static void SetString( string key, string value ) { SysSaveData.instance.SetString( key, value ); }
		public static void Save() { SysSaveData.instance.Save(); }
	}

	/// <summary>
	/// ユーザー毎のセーブデータ
	/// One file per account (SysAccount.accountId); a change of account switches to its file.
	/// </summary>
	public static class SysUserSaveData
	{
		static SysSaveData data_;
		static string accountId_;

		static SysSaveData data
		{
			get {
				string accountId = SysAccount.accountId ?? string.Empty;
				if( data_ == null || accountId_ != accountId ){
					data_ = new SysSaveData( "user_" + Uri.EscapeDataString( accountId ) + ".sav" );
					accountId_ = accountId;
				}
				return data_;
			}
		}

		public static int GetInt( string key, int defaultValue = 0 ) { return data.GetInt( key, defaultValue ); }
		public static void SetInt( string key, int value ) { data.SetInt( key, value ); }
		public static string GetString( string key, string defaultValue = "" ) { return data.GetString( key, defaultValue ); }
		public static void SetString( string key, string value ) { data.SetString( key, value ); }
		public static void Save() { data.Save(); }
	}
}
