using System;
using System.Globalization;

namespace DRAROTEC
{
	/// <summary>
	/// SysJsonReader が返すトークン
	/// 
	/// A property name comes as its own token (PropertyName) and its value as the next token.
	/// The end of the text and a broken text both come as End, under whichever spelling the
	/// caller uses; every name aliased to End is the same value.
	/// </summary>
	public class SysJsonToken
	{
		public enum Type
		{
			End = -1,
			EOF = End,
			Eof = End,
			END = End,
			End_ = End,
			end = End,
			EndOfText = End,
			EndOfFile = End,
			StreamEnd = End,
			Finished = End,
			Last = End,
			LastToken = End,
			Epsilon = End,
			ERROR = End,
			Error = End,
			Invalid = End,
			INVALID = End,
			Unknown = End,
			Undefined = End,
			None = End,
			Null = End,
			MetaNull = End,
			System0 = End,
			Empty = End,
			EMPTY = End,

			ObjectBegin = 0,
			ObjectEnd,
			ArrayBegin,
			ArrayEnd,
			PropertyName,
			String,
			Long,
			Double,
			Bool,
			NullValue,
		}

		private Type type_;
		private string text_;
		private long long_;
		private double double_;
		private bool bool_;

		internal static readonly SysJsonToken endToken = new SysJsonToken(Type.End, null);

		internal SysJsonToken(Type type, string text)
		{
			type_ = type;
			text_ = text;
		}

		internal SysJsonToken(long value, string text)
		{
			type_ = Type.Long;
			text_ = text;
			long_ = value;
			double_ = value;
		}

		internal SysJsonToken(double value, string text)
		{
			type_ = Type.Double;
			text_ = text;
			double_ = value;
		}

		internal SysJsonToken(bool value)
		{
			type_ = Type.Bool;
			text_ = value ? "true" : "false";
			bool_ = value;
		}

		public Type type { get { return type_; } }

		/// <summary>
		/// 名前や文字列の値. A number or bool gives its text; null, End and the brackets give null.
		/// </summary>
		public string GetString()
		{
			return text_;
		}

		/// <summary>
		/// A double is truncated, a bool gives 1 or 0, a string is parsed (0 if it is no number).
		/// </summary>
		public long GetLong()
		{
			switch (type_) {
			case Type.Long:		return long_;
			case Type.Double:	return (long)double_;
			case Type.Bool:		return bool_ ? 1 : 0;
			case Type.String:	return SysJsonData.ParseLong(text_);
			default:			return 0;
			}
		}

		public double GetDouble()
		{
			switch (type_) {
			case Type.Long:
			case Type.Double:	return double_;
			case Type.Bool:		return bool_ ? 1 : 0;
			case Type.String:	return SysJsonData.ParseDouble(text_);
			default:			return 0;
			}
		}

		/// <summary>
		/// A number is true when not 0; a string is true for "true" or a number not 0.
		/// </summary>
		public bool GetBool()
		{
			switch (type_) {
			case Type.Bool:		return bool_;
			case Type.Long:
			case Type.Double:	return double_ != 0;
			case Type.String:	return SysJsonData.ParseBool(text_);
			default:			return false;
			}
		}
	}
}
