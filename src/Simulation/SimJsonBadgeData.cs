/*
 * Holds the home-screen badge counters and flags as plain fields. SimJsonBadgeDataSerializer fills
 * these fields key by key and writes them back in the same order. SimJsonBadgeInfo carries an
 * instance of this class in its badgeData field. A key absent from the response leaves 0 or false.
 */
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///		<import file="SimParam.cs" />
	///	</generate>
	///	<summary>バッジ情報</summary>
	//-------------------------------------------------------------------------
	public class SimJsonBadgeData
	{
		/// <summary>
		/// Read from JSON as a long and narrowed to int; only 0 and 1 are given a meaning.
		/// </summary>
		public int		 				eventMission		= (int) 0;		//!< $PARAM=0：墓魔女ミッションなし、1：墓魔女ミッションあり。
		public int		 				missionReward		= (int) 0;		//!< $PARAM=0：報酬受け取り済み。1：未受け取りの報酬あり。
		public bool		 				eventQuest			= (bool) false;	//!< $PARAM=true：報酬未受け取り、false：受け取り済み。
		public int		 				newMonster			= (int) 0;		//!< $PARAM=1以上：未読の新着モンスター数。
		public int		 				fp					= (int) 0;		//!< $PARAM=1以上：未受け取りのフレンドポイント数。
		public bool		 				shop				= (bool) false;	//!< $PARAM=true：メガショップで受け取っていない報酬あり。false：なし。
		public int		 				friendRequest		= (int) 0;		//!< $PARAM=1以上：未読のフレンド申請数。
		public bool		 				isFree				= (bool) false;	//!< $PARAM=true：きまぐれガチャが無料で回せる。false：できない。
		public int		 				freeTime			= (int) 0;		//!< $PARAM=1以上：きまぐれガチャが無料で回せるまでの時間(秒)、0でplay可能
		public bool		 				isInvasion			= (bool) false;	//!< $PARAM=true：魔女の侵略に挑戦できる。false：できない。
		public int		 				invasionTime		= (int) 0;		//!< $PARAM=1以上：魔女の侵略に挑戦できるまでの時間（秒）
		public int		 				missionNo			= (int) 0;		//!< $PARAM integer:ミッションの開始可能数
		public int		 				gift				= (int) 0;		//!< $PARAM integer:受け取っていないプレゼント数
		public bool		 				isFrog				= (bool) false;	// [true]の場合20分経過したのでかえるに戻します
		public bool		 				guildScout			= (bool) false;	//!< $PARAM=true：ギルドスカウト、false:なし
		public bool		 				guildJoinRequest	= (bool) false;	//!< $PARAM=true：ギルド加入リクエストあり、false:なし
		public bool		 				guildLodge			= (bool) false;	//!< $PARAM=true：ギルザボ、false:なし
		public int		 				guildLog			= (int) 0;		//!< $PARAM integer:ギルドログ(プレゼント申請と犯罪申請)
		public int		 				gvgStatus			= (int) 0;		//!< $PARAM integer:0表示しない 1マッチング中 9終了
		/// <summary>
		/// The only long field. The serializer stores it without the int narrowing used for the
		/// other numbers.
		/// </summary>
		public long		 				gvgStartTime		= (long) 0;		//!< $PARAM long:gvg開始時間（カウントダウン中に短縮する可能性あり）
		public bool		 				gvgMyMonster		= (bool) false;	//!< $PARAM boolean:true:gvg対戦モンスターの交代を促すバッジ,false:なし
		public int		 				gvgGuildLog			= (int) 0;		//!< $PARAM integer:gvgギルドログ（未読あれば1）
		/// <summary>
		/// Serialized last, after gvgGuildLog.
		/// </summary>
		public bool		 				pvp					= (bool) false;	// true:PVPデイリー報酬受け取り可能
	}
}
