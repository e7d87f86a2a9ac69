/*
 * Converts a SimJsonBanner to and from JSON through SysJsonData. Deserialize parses the text and
 * hands the tree to DeserializeJsonData. Serialize builds a dictionary with SerializeJsonData and
 * prints it with ToString(true, true). Only the three string keys filename, md5 and url are read
 * and written.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// バナー情報
	/// </summary>
	public class SimJsonBannerSerializer
	{
		/// <summary>
		/// JSONテキストからデータを復元する
		/// </summary>
		/// <param name="__jsonText">復元元のJSONテキスト</param>
		/// <returns>復元後のデータ</returns>
		public static SimJsonBanner Deserialize(string __jsonText)
		{
			var jsonData = SysJsonData.CreateFromJsonText(__jsonText) ;
			var data = DeserializeJsonData(jsonData) ;
			return data ;
		}
		/// <summary>
		/// データをJSONテキストへ変換する
		/// </summary>
		/// <param name="__data">JSONテキストへ変換するデータ</param>
		/// <returns>変換後のJSONテキスト</returns>
		public static string Serialize(SimJsonBanner __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		/// <summary>
		/// JSONデータからデータを復元する
		/// </summary>
		/// <param name="__jsonData">復元元のJSONデータ</param>
		/// <returns>復元後のデータ</returns>
		public static SimJsonBanner DeserializeJsonData(SysJsonData __jsonData)
		{
			SimJsonBanner result = new SimJsonBanner() ;
			// All three Pickout calls come before VerifyEmptyObject, which is then given the same
			// object.
			SysJsonData filenameJsonData = __jsonData.Pickout("filename");
			// If Verify returns false, the field keeps its default empty string. The bounds are
			// the full double range, so no numeric limit applies.
			if (SysJsonUtil.Verify("SimJsonBanner.filename", ref filenameJsonData, SysJsonType.String, true, double.MinValue, double.MaxValue, null))
			{
				result.filename = filenameJsonData.GetString() ;
			}
			SysJsonData md5JsonData = __jsonData.Pickout("md5");
			if (SysJsonUtil.Verify("SimJsonBanner.md5", ref md5JsonData, SysJsonType.String, true, double.MinValue, double.MaxValue, null))
			{
				result.md5 = md5JsonData.GetString() ;
			}
			SysJsonData urlJsonData = __jsonData.Pickout("url");
			if (SysJsonUtil.Verify("SimJsonBanner.url", ref urlJsonData, SysJsonType.String, true, double.MinValue, double.MaxValue, null))
			{
				result.url = urlJsonData.GetString() ;
			}
			// Runs after every known key has been picked out, so it sees the object as left by
			// those calls.
			SysJsonUtil.VerifyEmptyObject("SimJsonBanner", __jsonData) ;
			return result ;
		}
		/// <summary>
		/// データからJSONデータへ変換する
		/// </summary>
		/// <param name="__data">JSONデータへ変換するデータ</param>
		/// <returns>変換後のJSONデータ</returns>
		public static SysJsonData SerializeJsonData(SimJsonBanner __data)
		{
			SysJsonData result = SysJsonData.CreateDictionary() ;
			// All three keys are always written, even when a value is the empty string.
			result["filename"] = __data.filename ;
			result["md5"] = __data.md5 ;
			result["url"] = __data.url ;
			return result ;
		}
	}
}
