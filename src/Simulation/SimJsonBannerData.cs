using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///	</generate>
	///	<summary></summary>
	//-------------------------------------------------------------------------
	public class SimJsonBannerData
	{
		/// <summary>
		/// Every field defaults to an empty value, so an omitted key never leaves null.
		/// </summary>
		public string	 				filename			= (string) "";	//!< $PARAM = "" バナー画像のファイル名
		public string	 				hash				= (string) "";	//!< $PARAM = "" バナー画像のハッシュ値
		public string	 				url					= (string) "";	//!< $PARAM = "" 遷移先のURL
		public int		 				jump				= (int) 0;		//!< $PARAM = 0 遷移パターン
		/// <summary>
		/// jumpParam is read as an int, and its meaning depends on jump.
		/// </summary>
		public int		 				jumpParam			= (int) 0;		//!< $PARAM = 0 遷移先情報（マップIDやクエストID等）
		public string	 				text				= (string) "";	//!< $PARAM = "" セリフ
	}
}
