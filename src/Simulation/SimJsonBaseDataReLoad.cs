using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///	</generate>
	///	<summary></summary>
	//-------------------------------------------------------------------------
	public class SimJsonBaseDataReLoad
	{
		public string	 				type				= (string) "";	// type
		public string	 				hash_before			= (string) "";	//!< $PARAM = "" リクエスト前のハッシュ値
		public string	 				hash_after			= (string) "";	//!< $PARAM = "" リクエスト後のハッシュ値
		/// <summary>
		/// Per the note, status is a string: Y means fetched and N means not fetched.
		/// </summary>
		public string	 				status				= (string) "";	//!< $PARAM = "" マスターデータの状態 Y:取得済み N:未取得
	}
}
