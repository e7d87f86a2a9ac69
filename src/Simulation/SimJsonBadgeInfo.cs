using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///		<import file="SimJsonBadgeData.cs" />
	///	</generate>
	///	<summary>バッジ情報</summary>
	//-------------------------------------------------------------------------
	public class SimJsonBadgeInfo
	{
		public int		 				res					= (int) 0;			//!< $PARAM 0=OKすぐに戻る,1=OK後でクライアントへ,9=NG戻る //range(0, 9),#0==0
		public string	 				msg					= (string) "";		//!< $PARAM エラーメッセージ  
		public int		 				stat				= (int) 0;			//!< $PARAM ゲームの状態
		/// <summary>
		/// Starts as an empty SimJsonBadgeData, so badgeData is not null even if the response omits
		/// it.
		/// </summary>
		public SimJsonBadgeData 		badgeData			= new SimJsonBadgeData();//!< $PARAM バッジ情報
	}
	
}
