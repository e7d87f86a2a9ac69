/*
 * Holds one gacha lineup response. The res, msg and stat fields are read by the result getters of
 * SimSeqHttpRequestGachaLineup, and there is a hash string. There are also arrays of lineup,
 * trade, banner, ticker and item data and one alchemy list object, all defaulting to empty
 * instances rather than null.
 */
namespace Simulation {
	public class SimJsonGachaLineup {
		public int						res				= 0;      //リトライ判定
		public string					msg				= string.Empty; //メッセージ
		public int						stat			= 0;			//１の場合はデータ引っ張りに行った状態をしめす
		public string					hash			= string.Empty;	//ハッシュ値

		public SimJsonGachaLineupData[] gachaLineup	= new SimJsonGachaLineupData[0];  //プレミアムガチャの場合は空が返却く
		public SimJsonTradeLineupData[] tradeLineup	= new SimJsonTradeLineupData[0];  //プレミアムガチャの場合は空が返却く
		public SimJsonBannerData[]		banners			= new SimJsonBannerData[0];			//バナーデータ

		public string[]					tickers			= new string[0];		//全体チャットで返ってくる奴。マスターで固定だった奴を表示する形に変更(リニューアルで2015/04/09変更）


		public SimJsonAlchemyListData	alchemyListData	= new SimJsonAlchemyListData();    //錬成リストデータ。錬金が有効じゃなければ渡って来ないかも
		public SimJsonBannerData[]		alchemyBanners	= new SimJsonBannerData[0];		//錬成バナーデータ

		public SimJsonItemData[]		items	= new SimJsonItemData[0];		//ガチャ情報にアイテム情報が入る

	}
	
}
