using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///		<import file="SimParamCharacter.cs" />
	///		<import file="SimParamBoxMagicInfo.cs" />
	///		<import file="SimJsonRewardData.cs" />
	///		<import file="SimJsonMultiRewardData.cs" />
	///	</generate>
	///	<summary>古代魔法の交換 レスポンスデータ</summary>
	//-------------------------------------------------------------------------
	public class SimJsonAlchemyTrade
	{
		/// <summary>
		/// res, msg and stat are read back by the request's GetResCode, GetErrorMessage and
		/// GetResStatus, so renaming them breaks status handling.
		/// </summary>
		public int		 				res					= (int) 0;		//!< $PARAM 0=OKすぐに戻る,1=OK後でクライアントへ,9=NG戻る //range(0, 9),#0==0
		public string	 				msg					= (string) "";	//!< $PARAM エラーメッセージ  
		public int		 				stat				= (int) 0;		//!< $PARAM ゲームの状態
		public string	 				itemName			= (string) "";	//!< $PARAM オーキド捜索で手に入れた素材
		/// <summary>
		/// Both reward arrays start empty rather than null, so callers and the serializer can loop
		/// over them even when the response omits the key.
		/// </summary>
		public SimJsonRewardData[] 		reward				= new SimJsonRewardData[0];		//!< $PARAM 報酬データ配列(無ければ無し)
		public SimJsonMultiRewardData[] multiReward			= new SimJsonMultiRewardData[0];//!< $PARAM 複数報酬データ配列(無ければ無し)
		/// <summary>
		/// Kept as an int flag (0 or 1 per the note) rather than a bool, matching how the server
		/// sends it.
		/// </summary>
		public int						presentBox			= (int) 0;		//!< $PARAM=0:ボックス未展開、1:ボックス展開
	}
	
}
