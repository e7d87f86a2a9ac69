/*
 * Stores text keyed by string, loaded from JSON, and expands tags inside that text before
 * returning it. GetText looks a key up and passes the result through replaceTag_, which replaces
 * [arg N] with the Nth argument, then [key name] with another entry's text, then [sys name] with a
 * value set by SetSystemData, and finally turns <BR>, <br> and a literal backslash-n into
 * newlines. AddJson merges entries over existing ones, SetJson clears first, and Start loads the
 * serialized asset if one is assigned. Every static member goes through instance, so the component
 * must be awake before any call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRAROTEC
{
	public class SysTextData : SysSingletonBase<SysTextData>
	{
		/// <summary>
		/// Caps each of the three tag passes at 32 matches, so a replacement that brings its own
		/// tag back, such as a key whose text holds the same [key] tag, cannot loop forever.
		/// </summary>
		private const int REPLACE_LOOP_LIMIT = 32;

		private bool isSetup_ = false;
		private Dictionary<string, string> textDatas_ = new Dictionary<string, string> ();
		/// <summary>
		/// System texts live apart from the JSON texts: Clear and SetJson leave them in place, and
		/// only [sys] tags reach them.
		/// </summary>
		private Dictionary<string, string> sysTextDatas_ = new Dictionary<string, string> ();

		[SerializeField]
		private TextAsset _jsonText = null;

		public static bool isSetup{ get { return instance.isSetup_; } }

		public static string GetText( string key, params object[] args )
		{
			return instance.replaceTag_ (instance.getText_ (key), args);
		}

		public static bool Exists( string key )
		{
			return instance.exists_ (key);
		}

		public static string Process( string text )
		{
			return instance.replaceTag_ (text);
		}

		public static void AddJson( string jsonText )
		{
			SysJsonData jsonData = SysJsonData.CreateFromJsonText ( jsonText );
			
			foreach ( var item in jsonData.dictionary) {
				// Later keys overwrite earlier ones, both within one call and across calls; every
				// value is read through stringValue.
				instance.textDatas_[ item.Key ] = item.Value.stringValue;
			}

			// Set after the merge even when the JSON had no entries.
			instance.isSetup_ = true;
		}

		public static void SetJson( string jsonData )
		{
			Clear ();
			AddJson (jsonData);
		}

		public static void Clear()
		{
			instance.textDatas_.Clear ();
			instance.isSetup_ = false;
		}

		/// システム外で作成したキーを追加する
		/// キーに[ ]とスペースを使用して、スペースの前にタグ名をを記述する。
		public static void SetSystemData( string key, string text )
		{
			instance.sysTextDatas_ [key] = text;
		}

		void Start()
		{
			if( _jsonText != null )
			{
				SetJson (_jsonText.text);
			}
		}

		string getText_ ( string key )
		{
			string data;
			
			bool isContain = textDatas_.TryGetValue(key, out data);
			
			if ( !isContain ) {
				// A missing key yields this marker text rather than null, so a [key] tag naming an
				// unknown key is replaced by the marker as well.
				return "[未設定]";
			}
			
			return data;
		}
		
		string replaceTag_( string text, params object[] args )
		{
			int loop = 0;
			//引数のパラメーター置き換え
			if ( args.Length > 0 ) 
			{
				int startIndex = 0;
				int endIndex = 0;
				
				int replaceIndex = 0;
				
				loop = 0;
				// IndexOf searches from startIndex, so a tag that cannot be filled is stepped past
				// by advancing one character, while after a replacement startIndex stays put and
				// the search resumes at the inserted text.
				while( ( startIndex = text.IndexOf( "[arg ", startIndex ) ) >= 0 )
				{
					if( loop >= REPLACE_LOOP_LIMIT )
					{
						break;
					}
					++loop;
					// Fails when no closing bracket follows or the content is not an integer, as
					// in [arg x].
					if( getTagParameter_( text, "[arg", startIndex, out replaceIndex ) == false )
					{
						++startIndex;
					}
					else if( replaceIndex >= args.Length )
					{
						//エラー
						//置換パラメーターを解析したが
						//参照パラメーターの個数より置換パラメーターの方が大きい時
						++startIndex;
					}
					else
					{
						endIndex = text.IndexOf( "]", startIndex );
						
						string replaceStr = args[ replaceIndex ].ToString();
						// String.Replace swaps every copy of this tag, so [arg 0] written twice is
						// filled in both places at once. Example: "Hi [arg 0]!" with args {"Bob"}
						// gives startIndex 3 and endIndex 9, so "[arg 0]" becomes "Bob", giving
						// "Hi Bob!".
						text = text.Replace( text.Substring( startIndex, endIndex - startIndex + 1 ), replaceStr );
					}
				}
			}
			
			//キーのパラメーター置き換え
			int startIndex2 = 0;
			int endIndex2 = 0;
			
			string key = string.Empty;
			loop = 0;
			// Key tags run after argument tags, so an argument value containing [key name] is
			// expanded too, and looked-up text holding further [key] tags is found by the same
			// loop.
			while( ( startIndex2 = text.IndexOf( "[key ", startIndex2 ) ) >= 0 )
			{
				if( loop >= REPLACE_LOOP_LIMIT )
				{
					break;
				}
				++loop;
				if( getTagParameter_( text, "[key", startIndex2, out key ) == false )
				{
					++startIndex2;
				}
				else
				{
					//キーの文字列取得
					string replaceStr = getText_( key );
					
					endIndex2 = text.IndexOf( "]", startIndex2 );
					
					text = text.Replace( text.Substring( startIndex2, endIndex2 - startIndex2 + 1 ), replaceStr );
				}
			}
            
			//システムキーのパラメーター置き換え
			int startIndex3 = 0;
			int endIndex3 = 0;
			
			string sysKey = string.Empty;
			loop = 0;
			// Unlike [key], a [sys] tag whose name was never set is left in the text.
			while( ( startIndex3 = text.IndexOf( "[sys ", startIndex3 ) ) >= 0 )
			{
				if( loop >= REPLACE_LOOP_LIMIT )
				{
					break;
				}
				++loop;
				if( getTagParameter_( text, "[sys", startIndex3, out sysKey ) == false )
				{
					++startIndex3;
				}
				else if( sysTextDatas_.ContainsKey( sysKey ) == false )
				{
					// Unknown system key: keep the tag and search past it.
					++startIndex3;
				}
				else
				{
					string replaceStr = sysTextDatas_[ sysKey ];
					
					endIndex3 = text.IndexOf( "]", startIndex3 );
					
					text = text.Replace( text.Substring( startIndex3, endIndex3 - startIndex3 + 1 ), replaceStr );
				}
			}
			
			// Line-break markers are converted last, so they also work inside text brought in by
			// arguments and tags; the third form is the two-character backslash-n sequence as
			// stored in the data.
			text = text.Replace( "<BR>" , "\n" );
			text = text.Replace( "<br>" , "\n" );
			text = text.Replace( "\\n" , "\n" );
			
			return text;
		}
		
		/// <summary>
		/// Checks only the JSON texts, not the system texts.
		/// </summary>
		public bool exists_( string key )
		{
			return textDatas_.ContainsKey( key );
		}
		
		
		//=============================================================================================
		//privateメソッド
		//=============================================================================================
		//int型のパラメーター
		bool getTagParameter_( string text, string tagName, int idx, out int param )
		{
			param = 0;
			//文字列のパラメーター
			string str;
			// Reads the raw content first; a failed integer parse also returns false, with param
			// left at 0.
			if( getTagParameter_( text, tagName, idx, out str ) == false )
			{
				return false;
			}
			//型解析
			if( int.TryParse( str, out param ) == false )
			{
				return false;
			}

			return true;
		}
		//文字列のパラメーター
		bool getTagParameter_( string text, string tagName, int idx, out string param )
		{
			param = string.Empty;
			
			// The bracket is searched from the tag's start, so the parameter runs from just after
			// the tag name to the first closing bracket and is trimmed, e.g. "[arg 0]" gives "0".
			int endIndex = text.IndexOf( "]", idx );
			// IndexOf gives -1 when no closing bracket follows.
			if( endIndex <= 0 )
			{
				return false;
			}
			
			//パラメーター取得
			int startIndex = idx + tagName.Length;
			
			//[]の文字数分引く
			param = text.Substring( startIndex, endIndex - startIndex ).Trim();
			
			return true;
		}

	}
}
