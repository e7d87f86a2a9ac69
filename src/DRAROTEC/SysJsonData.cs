using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DRAROTEC
{
	/// <summary>
	/// JSON の値ひとつ (辞書, 配列, 文字列, 数値, 真偽値, null)
	/// 
	/// A new node is Null. Reading or writing a key turns a Null node into a dictionary (a read
	/// of a missing key adds a Null entry), and Add turns it into a list, so a serializer can
	/// write json["key"].Add(x) from nothing. The xxxValue properties convert between the value
	/// kinds, and their setters change the node's kind.
	/// </summary>
	public class SysJsonData
	{
		private SysJsonType jsonType_ = SysJsonType.Null;
		private Dictionary<string, SysJsonData> dictionary_;
		private List<SysJsonData> list_;
		private string string_;
		private long long_;
		private double double_;
		private bool bool_;

		public SysJsonData()
		{
		}

		public static SysJsonData CreateDictionary()
		{
			SysJsonData ret = new SysJsonData();
			ret.setDictionary_();
			return ret;
		}

		/// <summary>
		/// JSON テキストから作成. A broken text gives an Invalid node (and a fatal error in
		/// SysJsonUtil's log).
		/// </summary>
		public static SysJsonData CreateFromJsonText(string jsonText)
		{
			SysJsonReader reader = new SysJsonReader(jsonText);
			SysJsonData ret = Read(reader, reader.GetToken());
			if (reader.GetToken().type != SysJsonToken.Type.End || ret == null) {
				ret = new SysJsonData();
				ret.jsonType_ = SysJsonType.Invalid;
			}
			return ret;
		}

		/// <summary>
		/// Builds the value that starts with token, reading the rest of it from reader; null when
		/// the text ends or breaks inside it.
		/// </summary>
		internal static SysJsonData Read(SysJsonReader reader, SysJsonToken token)
		{
			switch (token.type) {
			case SysJsonToken.Type.ObjectBegin:
				{
					SysJsonData ret = CreateDictionary();
					for (;;) {
						SysJsonToken name = reader.GetToken();
						if (name.type == SysJsonToken.Type.ObjectEnd) {
							return ret;
						}
						if (name.type != SysJsonToken.Type.PropertyName) {
							return null;
						}
						SysJsonData value = Read(reader, reader.GetToken());
						if (value == null) {
							return null;
						}
						ret.dictionary_[name.GetString()] = value;
					}
				}
			case SysJsonToken.Type.ArrayBegin:
				{
					SysJsonData ret = new SysJsonData();
					ret.setList_();
					for (;;) {
						SysJsonToken elem = reader.GetToken();
						if (elem.type == SysJsonToken.Type.ArrayEnd) {
							return ret;
						}
						SysJsonData value = Read(reader, elem);
						if (value == null) {
							return null;
						}
						ret.list_.Add(value);
					}
				}
			case SysJsonToken.Type.String:		return token.GetString();
			case SysJsonToken.Type.Long:		return token.GetLong();
			case SysJsonToken.Type.Double:		return token.GetDouble();
			case SysJsonToken.Type.Bool:		return token.GetBool();
			case SysJsonToken.Type.NullValue:	return new SysJsonData();
			default:							return null;
			}
		}

		// ---------------------------------------------------------------
		#region 構造

		public SysJsonType jsonType { get { return jsonType_; } }

		/// <summary>
		/// 辞書. A Null node becomes an empty dictionary; any other kind gives null.
		/// </summary>
		public Dictionary<string, SysJsonData> dictionary
		{
			get {
				if (jsonType_ == SysJsonType.Null) {
					setDictionary_();
				}
				return dictionary_;
			}
		}

		/// <summary>
		/// 配列. A Null node becomes an empty list; any other kind gives null.
		/// </summary>
		public List<SysJsonData> list
		{
			get {
				if (jsonType_ == SysJsonType.Null) {
					setList_();
				}
				return list_;
			}
		}

		/// <summary>
		/// 要素数 (配列か辞書). Other kinds count 0.
		/// </summary>
		public int Count
		{
			get {
				if (list_ != null) { return list_.Count; }
				if (dictionary_ != null) { return dictionary_.Count; }
				return 0;
			}
		}

		public int Length { get { return Count; } }

		public SysJsonData this[string key]
		{
			get {
				Dictionary<string, SysJsonData> dic = dictionary;
				if (dic == null) {
					return null;
				}
				SysJsonData ret;
				if (!dic.TryGetValue(key, out ret)) {
					ret = new SysJsonData();
					dic[key] = ret;
				}
				return ret;
			}
			set {
				Dictionary<string, SysJsonData> dic = dictionary;
				if (dic != null) {
					dic[key] = value ?? new SysJsonData();
				}
			}
		}

		public SysJsonData this[int index]
		{
			get { return list[index]; }
			set { list[index] = value ?? new SysJsonData(); }
		}

		/// <summary>
		/// 配列に追加
		/// </summary>
		public void Add(SysJsonData value)
		{
			List<SysJsonData> l = list;
			if (l != null) {
				l.Add(value ?? new SysJsonData());
			}
		}

		/// <summary>
		/// 辞書に追加. Returns this node, so calls can be chained.
		/// </summary>
		public SysJsonData Add(string key, SysJsonData value)
		{
			this[key] = value;
			return this;
		}

		/// <summary>
		/// 辞書から取り出す. The entry is removed; null when the key is missing or this is no
		/// dictionary.
		/// </summary>
		public SysJsonData Pickout(string key)
		{
			SysJsonData ret = null;
			if (dictionary_ != null && dictionary_.TryGetValue(key, out ret)) {
				dictionary_.Remove(key);
			}
			return ret;
		}

		#endregion

		// ---------------------------------------------------------------
		#region 値

		public string stringValue
		{
			get {
				switch (jsonType_) {
				case SysJsonType.String:	return string_;
				case SysJsonType.Long:		return long_.ToString(CultureInfo.InvariantCulture);
				case SysJsonType.Double:	return doubleToString_(double_);
				case SysJsonType.Bool:		return bool_ ? "true" : "false";
				case SysJsonType.Dictionary:
				case SysJsonType.List:		return ToString(false, false);
				default:					return null;
				}
			}
			set {
				if (value == null) {
					setKind_(SysJsonType.Null);
				} else {
					setKind_(SysJsonType.String);
					string_ = value;
				}
			}
		}

		public long longValue
		{
			get {
				switch (jsonType_) {
				case SysJsonType.Long:		return long_;
				case SysJsonType.Double:	return (long)double_;
				case SysJsonType.Bool:		return bool_ ? 1 : 0;
				case SysJsonType.String:	return ParseLong(string_);
				default:					return 0;
				}
			}
			set {
				setKind_(SysJsonType.Long);
				long_ = value;
			}
		}

		public int intValue
		{
			get { return (int)longValue; }
			set { longValue = value; }
		}

		public double doubleValue
		{
			get {
				switch (jsonType_) {
				case SysJsonType.Long:		return long_;
				case SysJsonType.Double:	return double_;
				case SysJsonType.Bool:		return bool_ ? 1 : 0;
				case SysJsonType.String:	return ParseDouble(string_);
				default:					return 0;
				}
			}
			set {
				setKind_(SysJsonType.Double);
				double_ = value;
			}
		}

		public float floatValue
		{
			get { return (float)doubleValue; }
			set { doubleValue = floatToDouble_(value); }
		}

		public bool boolValue
		{
			get {
				switch (jsonType_) {
				case SysJsonType.Bool:		return bool_;
				case SysJsonType.Long:		return long_ != 0;
				case SysJsonType.Double:	return double_ != 0;
				case SysJsonType.String:	return ParseBool(string_);
				default:					return false;
				}
			}
			set {
				setKind_(SysJsonType.Bool);
				bool_ = value;
			}
		}

		public string GetString() { return stringValue; }
		public long GetLong() { return longValue; }
		public double GetDouble() { return doubleValue; }
		public bool GetBool() { return boolValue; }

		public static implicit operator SysJsonData(int value) { return new SysJsonData() { longValue = value }; }
		public static implicit operator SysJsonData(long value) { return new SysJsonData() { longValue = value }; }
		public static implicit operator SysJsonData(float value) { return new SysJsonData() { floatValue = value }; }
		public static implicit operator SysJsonData(double value) { return new SysJsonData() { doubleValue = value }; }
		public static implicit operator SysJsonData(bool value) { return new SysJsonData() { boolValue = value }; }
		public static implicit operator SysJsonData(string value) { return new SysJsonData() { stringValue = value }; }

		public static explicit operator string(SysJsonData data) { return data.stringValue; }

		#endregion

		// ---------------------------------------------------------------
		#region テキスト化

		public override string ToString()
		{
			return ToString(false, false);
		}

		/// <summary>
		/// JSON テキストにする
		/// </summary>
		/// <param name="isEncode">文字列の ASCII 以外の文字を \uXXXX で書く</param>
		/// <param name="isFormat">改行とタブで整形する</param>
		public string ToString(bool isEncode, bool isFormat)
		{
			StringBuilder sb = new StringBuilder();
			write_(sb, isEncode, isFormat, 0);
			return sb.ToString();
		}

		private void write_(StringBuilder sb, bool isEncode, bool isFormat, int depth)
		{
			switch (jsonType_) {
			case SysJsonType.Dictionary:
				{
					sb.Append('{');
					bool first = true;
					foreach (var item in dictionary_) {
						if (!first) { sb.Append(','); }
						first = false;
						newLine_(sb, isFormat, depth + 1);
						writeString_(sb, item.Key, isEncode);
						sb.Append(isFormat ? ": " : ":");
						item.Value.write_(sb, isEncode, isFormat, depth + 1);
					}
					if (!first) { newLine_(sb, isFormat, depth); }
					sb.Append('}');
				}
				break;
			case SysJsonType.List:
				{
					sb.Append('[');
					for (int i = 0; i < list_.Count; ++i) {
						if (i > 0) { sb.Append(','); }
						newLine_(sb, isFormat, depth + 1);
						list_[i].write_(sb, isEncode, isFormat, depth + 1);
					}
					if (list_.Count > 0) { newLine_(sb, isFormat, depth); }
					sb.Append(']');
				}
				break;
			case SysJsonType.String:	writeString_(sb, string_, isEncode); break;
			case SysJsonType.Long:		sb.Append(long_.ToString(CultureInfo.InvariantCulture)); break;
			case SysJsonType.Double:	sb.Append(doubleToString_(double_)); break;
			case SysJsonType.Bool:		sb.Append(bool_ ? "true" : "false"); break;
			default:					sb.Append("null"); break;
			}
		}

		private static void newLine_(StringBuilder sb, bool isFormat, int depth)
		{
			if (isFormat) {
				sb.Append('\n');
				sb.Append('\t', depth);
			}
		}

		private static void writeString_(StringBuilder sb, string s, bool isEncode)
		{
			sb.Append('"');
			foreach (char c in s) {
				switch (c) {
				case '"':	sb.Append("\\\""); break;
				case '\\':	sb.Append("\\\\"); break;
				case '\n':	sb.Append("\\n"); break;
				case '\r':	sb.Append("\\r"); break;
				case '\t':	sb.Append("\\t"); break;
				case '\b':	sb.Append("\\b"); break;
				case '\f':	sb.Append("\\f"); break;
				default:
					if (c < ' ' || (isEncode && c > '~')) {
						sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					} else {
						sb.Append(c);
					}
					break;
				}
			}
			sb.Append('"');
		}

		/// <summary>
		/// A whole number keeps ".0", so it reads back as a double. NaN and infinity have no JSON
		/// form and are written as 0.
		/// </summary>
		private static string doubleToString_(double d)
		{
			if (double.IsNaN(d) || double.IsInfinity(d)) {
				return "0.0";
			}
			string s = d.ToString("R", CultureInfo.InvariantCulture);
			if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0) {
				s += ".0";
			}
			return s;
		}

		/// <summary>
		/// A float is taken at its shortest text, so 0.1f is written 0.1 and not 0.100000001490116.
		/// </summary>
		private static double floatToDouble_(float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f)) {
				return f;
			}
			return double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}

		#endregion

		// ---------------------------------------------------------------
		#region 内部

		private void setDictionary_()
		{
			setKind_(SysJsonType.Dictionary);
			dictionary_ = new Dictionary<string, SysJsonData>();
		}

		private void setList_()
		{
			setKind_(SysJsonType.List);
			list_ = new List<SysJsonData>();
		}

		private void setKind_(SysJsonType type)
		{
			jsonType_ = type;
			dictionary_ = null;
			list_ = null;
			string_ = null;
		}

		internal static long ParseLong(string s)
		{
			long l;
			if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) {
				return l;
			}
			return (long)ParseDouble(s);
		}

		internal static double ParseDouble(string s)
		{
			double d;
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
				return d;
			}
			return 0;
		}

		internal static bool ParseBool(string s)
		{
			if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) {
				return true;
			}
			return ParseDouble(s) != 0;
		}

		#endregion
	}
}
