using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// ダウンロードIDリスト.
	/// </summary>
	public class SysDownloadIdList {
		/// <summary>
		/// Maps a list name to the substrings a file name is checked against.
		/// </summary>
		private Dictionary<string, List<string>> idList_ = new Dictionary<string, List<string>> ();

		/// <summary>
		/// Jsonテキストからダウンロードリストを作る.
		/// </summary>
		/// <returns>ダウンロードリスト.</returns>
		/// <param name="jsonText">Json text.</param>
		public static SysDownloadIdList CreateFromJsonText(string jsonText) {
			var ret = new SysDownloadIdList ();
			SysJsonData jsonData = SysJsonParser.MakeJsonData (jsonText);
			foreach (var v in jsonData.dictionary) {
				var list = new List<string> ();
				foreach (var item in v.Value.list) {
					list.Add ((string)item);
				}
				ret.idList_ [v.Key] = list;
			}

			return ret;
		}

		/// <summary>
		/// IDリストにマッチするか調べる.
		/// 
		/// 部分一致でtrueを返す.
		/// </summary>
		/// <returns><c>true</c>, if match was found, <c>false</c> otherwise.</returns>
		/// <param name="fileName">ファイル名.</param>
		/// <param name="idList">IDリスト.</param>
		public bool Match(string fileName, string idList) {
			// An unknown list name never matches; otherwise any element contained in fileName is
			// enough, so an empty string element matches every name.
			List<string> list;
			if (!this.idList_.TryGetValue (idList, out list)) {
				return false;
			}
			foreach (var item in list) {
				if (fileName.Contains (item)) {
					return true;
				}
			}
			return false;
		}
	}
}
