namespace DRAROTEC
{
	/// <summary>
	/// JSON テキストと SysJsonData の相互変換
	/// </summary>
	public static class SysJsonParser
	{
		/// <summary>
		/// JSON テキストから SysJsonData を作る. A broken text gives an Invalid node.
		/// </summary>
		public static SysJsonData MakeJsonData(string jsonText)
		{
			return SysJsonData.CreateFromJsonText(jsonText);
		}

		/// <summary>
		/// SysJsonData を JSON テキストにする
		/// </summary>
		/// <param name="isEncode">文字列の ASCII 以外の文字を \uXXXX で書く</param>
		/// <param name="isFormat">改行とタブで整形する</param>
		public static string MakeString(SysJsonData jsonData, bool isEncode, bool isFormat)
		{
			return jsonData.ToString(isEncode, isFormat);
		}
	}
}
