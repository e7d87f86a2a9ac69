using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///		<import file="SimJsonBattleAchievement.cs" />
	///	</generate>
	///	<summary>戦闘リザルトレスポンス</summary>
	//-------------------------------------------------------------------------
	public class SimJsonBattleDetail
	{
		/// <summary>
		/// Only the status envelope is carried, and GetRes-style callers read these three fields.
		/// </summary>
		public int		 				res					= (int) 0;				//!< $PARAM 0=OKすぐに戻る,1=OK後でクライアントへ,9=NG戻る //range(0, 9),#0==0
		public string	 				msg					= (string) "";			//!< $PARAM エラーメッセージ  
		public int		 				stat				= (int) 0;				//!< $PARAM ゲームの状態
	}
	
}
