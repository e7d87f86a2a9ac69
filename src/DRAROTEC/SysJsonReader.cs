/*
 * A pull tokenizer: each GetToken call moves pos_ on and returns the next token, guided by
 * expect_, which holds what the grammar allows next, and by stack_, which holds the open brackets
 * so closers can be matched. readValue_, readString_ and readNumber_ each consume one item, then
 * push a bracket or call afterValue_ to choose the next state. error_ stops all further reading by
 * jumping pos_ to the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DRAROTEC
{
	/// <summary>
	/// JSON テキストを先頭から順にトークンへ切り出す
	/// 
	/// Commas and colons are checked and passed over, so the caller sees only brackets, property
	/// names and values. After the last value, and from the first broken spot on, every call
	/// returns End; a broken text (or one that stops inside an object or array) is logged as a
	/// fatal error through SysJsonUtil.
	/// </summary>
	public class SysJsonReader
	{
		/// <summary>
		/// ValueOrArrayEnd and NameOrObjectEnd are set only right after an opening bracket; that
		/// allows empty [] and {} but rejects a trailing comma such as [1,].
		/// </summary>
		private enum Expect
		{
			Value,
			ValueOrArrayEnd,
			Name,
			NameOrObjectEnd,
			CommaOrClose,
			Finished,
		}

		private string text_;
		private int pos_;
		private Expect expect_ = Expect.Value;
		private List<char> stack_ = new List<char>();	// '{' or '['

		public SysJsonReader(string text)
		{
			text_ = text ?? string.Empty;
		}

		public SysJsonToken GetToken()
		{
			// Loops only after a comma; every other path returns a token.
			for (;;) {
				skipSpace_();
				if (expect_ == Expect.Finished) {
					if (pos_ < text_.Length) {
						return error_("text after the end of the value");
					}
					return SysJsonToken.endToken;
				}
				if (pos_ >= text_.Length) {
					// An empty text is only an end, not an error.
					if (pos_ == 0 && expect_ == Expect.Value) {
						expect_ = Expect.Finished;
						return SysJsonToken.endToken;
					}
					return error_("unexpected end of text");
				}

				char c = text_[pos_];
				switch (expect_) {
				case Expect.ValueOrArrayEnd:
					if (c == ']') {
						return close_(SysJsonToken.Type.ArrayEnd);
					}
					return readValue_(c);

				case Expect.Value:
					return readValue_(c);

				case Expect.NameOrObjectEnd:
				case Expect.Name:
					// Both name states share this code, but only NameOrObjectEnd accepts a closing
					// brace, so {"a":1,} is an error.
					if (c == '}' && expect_ == Expect.NameOrObjectEnd) {
						return close_(SysJsonToken.Type.ObjectEnd);
					}
					if (c != '"') {
						return error_("property name expected");
					}
					{
						string name = readString_();
						if (name == null) {
							return error_("unterminated string");
						}
						skipSpace_();
						// The colon is consumed together with the name, so the caller never sees
						// it and the next call reads the value.
						if (pos_ >= text_.Length || text_[pos_] != ':') {
							return error_("':' expected");
						}
						pos_++;
						expect_ = Expect.Value;
						return new SysJsonToken(SysJsonToken.Type.PropertyName, name);
					}

				case Expect.CommaOrClose:
					{
						// The stack cannot be empty here, because afterValue_ sets CommaOrClose
						// only while stack_ still holds a bracket.
						char top = stack_[stack_.Count - 1];
						if (c == ',') {
							pos_++;
							// After a comma inside an object a property name must follow; inside
							// an array, a value.
							expect_ = (top == '{') ? Expect.Name : Expect.Value;
							continue;
						}
						if (c == '}' && top == '{') {
							return close_(SysJsonToken.Type.ObjectEnd);
						}
						if (c == ']' && top == '[') {
							return close_(SysJsonToken.Type.ArrayEnd);
						}
						return error_("',' or closing bracket expected");
					}
				}
				return error_("unexpected state");
			}
		}

		private SysJsonToken readValue_(char c)
		{
			switch (c) {
			case '{':
				pos_++;
				stack_.Add('{');
				expect_ = Expect.NameOrObjectEnd;
				return new SysJsonToken(SysJsonToken.Type.ObjectBegin, null);
			case '[':
				pos_++;
				stack_.Add('[');
				expect_ = Expect.ValueOrArrayEnd;
				return new SysJsonToken(SysJsonToken.Type.ArrayBegin, null);
			case '"':
				{
					string s = readString_();
					if (s == null) {
						return error_("unterminated string");
					}
					afterValue_();
					return new SysJsonToken(SysJsonToken.Type.String, s);
				}
			case 't':
				if (readWord_("true")) {
					afterValue_();
					return new SysJsonToken(true);
				}
				break;
			case 'f':
				if (readWord_("false")) {
					afterValue_();
					return new SysJsonToken(false);
				}
				break;
			case 'n':
				if (readWord_("null")) {
					afterValue_();
					return new SysJsonToken(SysJsonToken.Type.NullValue, null);
				}
				break;
			default:
				// Only '-' or a digit can start a number, so forms such as +1 or .5 fall through
				// to the error.
				if (c == '-' || (c >= '0' && c <= '9')) {
					return readNumber_();
				}
				break;
			}
			return error_("value expected");
		}

		private SysJsonToken readNumber_()
		{
			int start = pos_;
			bool isInteger = true;
			if (text_[pos_] == '-') {
				pos_++;
			}
			int digits = countDigits_();
			if (digits == 0) {
				return error_("digit expected");
			}
			if (pos_ < text_.Length && text_[pos_] == '.') {
				isInteger = false;
				pos_++;
				if (countDigits_() == 0) {
					return error_("digit expected");
				}
			}
			if (pos_ < text_.Length && (text_[pos_] == 'e' || text_[pos_] == 'E')) {
				isInteger = false;
				pos_++;
				if (pos_ < text_.Length && (text_[pos_] == '+' || text_[pos_] == '-')) {
					pos_++;
				}
				if (countDigits_() == 0) {
					return error_("digit expected");
				}
			}
			string s = text_.Substring(start, pos_ - start);
			afterValue_();

			long l;
			// A number with no fraction or exponent becomes a long when it fits;
			// 9223372036854775808 fails TryParse and falls through to double. The raw text s is
			// kept in the token either way.
			if (isInteger && long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) {
				return new SysJsonToken(l, s);
			}
			return new SysJsonToken(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), s);
		}

		private int countDigits_()
		{
			int n = 0;
			while (pos_ < text_.Length && text_[pos_] >= '0' && text_[pos_] <= '9') {
				pos_++;
				n++;
			}
			return n;
		}

		private bool readWord_(string word)
		{
			// A truncated "tru" at the end does not match, while "truex" matches here and its
			// leftover letters fail on the next call.
			if (string.CompareOrdinal(text_, pos_, word, 0, word.Length) != 0) {
				return false;
			}
			pos_ += word.Length;
			return true;
		}

		/// <summary>
		/// Reads a quoted string at pos_; null when it is not closed or holds a bad escape.
		/// </summary>
		private string readString_()
		{
			pos_++;	// '"'
			// The builder is made only at the first backslash; a string without escapes comes back
			// as one Substring.
			StringBuilder sb = null;
			int start = pos_;
			while (pos_ < text_.Length) {
				char c = text_[pos_];
				if (c == '"') {
					string s = (sb == null) ? text_.Substring(start, pos_ - start) : sb.Append(text_, start, pos_ - start).ToString();
					pos_++;
					return s;
				}
				// Raw control characters below space are not allowed inside a string, so an
				// unescaped newline makes the read return null.
				if (c < ' ') {
					return null;
				}
				if (c != '\\') {
					pos_++;
					continue;
				}

				if (sb == null) {
					sb = new StringBuilder();
				}
				sb.Append(text_, start, pos_ - start);
				pos_++;
				if (pos_ >= text_.Length) {
					return null;
				}
				char e = text_[pos_++];
				switch (e) {
				case '"':	sb.Append('"'); break;
				case '\\':	sb.Append('\\'); break;
				case '/':	sb.Append('/'); break;
				case 'b':	sb.Append('\b'); break;
				case 'f':	sb.Append('\f'); break;
				case 'n':	sb.Append('\n'); break;
				case 'r':	sb.Append('\r'); break;
				case 't':	sb.Append('\t'); break;
				case 'u':
					{
						int code;
						if (pos_ + 4 > text_.Length || !int.TryParse(text_.Substring(pos_, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
							return null;
						}
						sb.Append((char)code);
						pos_ += 4;
					}
					break;
				default:
					return null;
				}
				// Plain copying starts again after the escape.
				start = pos_;
			}
			return null;
		}

		private SysJsonToken close_(SysJsonToken.Type type)
		{
			pos_++;
			// The caller has already matched the bracket kind against the top, so removing that
			// entry keeps the stack in step with the text.
			stack_.RemoveAt(stack_.Count - 1);
			afterValue_();
			return new SysJsonToken(type, null);
		}

		private void afterValue_()
		{
			// At depth zero the top-level value is complete, and any later non-space text becomes
			// an error.
			expect_ = (stack_.Count == 0) ? Expect.Finished : Expect.CommaOrClose;
		}

		private void skipSpace_()
		{
			while (pos_ < text_.Length) {
				char c = text_[pos_];
				// A byte-order mark counts as whitespace, so text that starts with one still
				// parses.
				if (c != ' ' && c != '\t' && c != '\n' && c != '\r' && c != '\uFEFF') {
					break;
				}
				pos_++;
			}
		}

		private SysJsonToken error_(string message)
		{
			// The logged position is where reading failed, taken before pos_ is moved to the end.
			SysJsonUtil.LogFatalError(string.Format("[JSON] {0} at {1}", message, pos_));
			expect_ = Expect.Finished;
			// With pos_ at the end and the state Finished, every later call returns End without
			// logging again.
			pos_ = text_.Length;
			return SysJsonToken.endToken;
		}
	}
}
