/*
 * Builds the present-receive HTTP request and holds its reply. Each optional parameter (the
 * present id, the page and a set of boolean filters) is stored with a flag that records whether it
 * was assigned, and setupField_ adds only assigned ones to the SysHttpRequest. In Deserialize,
 * SimJsonPresentRecvSerializer parses the reply text; in dummy-server mode, the reply is taken
 * from SimSeqDummyServerPresentRecv over two phases. Either way it is stored in __jsonResult,
 * which jsonResult exposes and the GetResCode, GetErrorMessage and GetResStatus overrides read.
 */
using DRAROTEC;

namespace Simulation{
	/**
	 * プレゼントボックス一度受け取り
	 */
	public class SimSeqHttpRequestPresentRecv : SimSeqHttpRequestBase {
		/// <summary>
		/// Each backing field is paired with a __set flag. The flag, not the value, decides whether
		/// the parameter is sent, so an explicit 0 or false is sent, while a parameter never
		/// assigned is omitted.
		/// </summary>
		private long __id;
		private bool __id__set;
		private int __page;
		private bool __page__set;
		private bool __isNotGear;
		private bool __isNotGear__set;
		private bool __isNormal;
		private bool __isNormal__set;
		private bool __isExp;
		private bool __isExp__set;
		private bool __isGold;
		private bool __isGold__set;
		private bool __isEvolve;
		private bool __isEvolve__set;
		private bool __isBreed;
		private bool __isBreed__set;
		private bool __isR12;
		private bool __isR12__set;
		private bool __isR3;
		private bool __isR3__set;
		private bool __isR4;
		private bool __isR4__set;
		private bool __isR5;
		private bool __isR5__set;
		private bool __isR6;
		private bool __isR6__set;
		private bool __isR7;
		private bool __isR7__set;
		private bool __isFire;
		private bool __isFire__set;
		private bool __isWater;
		private bool __isWater__set;
		private bool __isWood;
		private bool __isWood__set;
		private bool __isLight;
		private bool __isLight__set;
		private bool __isDark;
		private bool __isDark__set;
		private bool __isBeast;
		private bool __isBeast__set;
		private bool __isAquatic;
		private bool __isAquatic__set;
		private bool __isDragon;
		private bool __isDragon__set;
		private bool __isGodBeast;
		private bool __isGodBeast__set;
		private bool __isInsect;
		private bool __isInsect__set;
		private bool __isGenesis;
		private bool __isGenesis__set;
		private bool __isHead;
		private bool __isHead__set;
		private bool __isLimbs;
		private bool __isLimbs__set;
		private bool __isBody;
		private bool __isBody__set;
		private bool __isWeapon;
		private bool __isWeapon__set;
		/// <summary>
		/// Null until Deserialize or the dummy-server path stores a reply. The getters at the end
		/// treat null as no reply.
		/// </summary>
		private SimJsonPresentRecv __jsonResult = null;
		private SysCommandRequest request_;
		//========================================================
		//request
		//========================================================
		/**	プレゼントID	*/
		public long id {
			// Assigning id, even to 0, marks it for sending, and nothing in this class clears the
			// flag again.
			set { 
				__id = value;
				__id__set = true;
			}
			get { 
				return __id;
			}
		}
		/**	ターゲットページ番号	*/
		public int page {
			set { 
				__page = value;
				__page__set = true;
			}
			get { 
				return __page;
			}
		}
		/**	通常ギア以外	*/
		public bool isNotGear {
			// Every filter property from here on follows the same pattern: only assigned ones
			// reach the request, each sent as the text from bool.ToString.
			set { 
				__isNotGear = value;
				__isNotGear__set = true;
			}
			get { 
				return __isNotGear;
			}
		}
		/**	通常ギア	*/
		public bool isNormal {
			set { 
				__isNormal = value;
				__isNormal__set = true;
			}
			get { 
				return __isNormal;
			}
		}
		/**	exp上げ	*/
		public bool isExp {
			set { 
				__isExp = value;
				__isExp__set = true;
			}
			get { 
				return __isExp;
			}
		}
		/**	金策	*/
		public bool isGold {
			set { 
				__isGold = value;
				__isGold__set = true;
			}
			get { 
				return __isGold;
			}
		}
		/**	進化素材	*/
		public bool isEvolve {
			set { 
				__isEvolve = value;
				__isEvolve__set = true;
			}
			get { 
				return __isEvolve;
			}
		}
		/**	交配	*/
		public bool isBreed {
			set { 
				__isBreed = value;
				__isBreed__set = true;
			}
			get { 
				return __isBreed;
			}
		}
		/**	R1,R2	*/
		public bool isR12 {
			set { 
				__isR12 = value;
				__isR12__set = true;
			}
			get { 
				return __isR12;
			}
		}
		/**	R3	*/
		public bool isR3 {
			set { 
				__isR3 = value;
				__isR3__set = true;
			}
			get { 
				return __isR3;
			}
		}
		/**	R4	*/
		public bool isR4 {
			set { 
				__isR4 = value;
				__isR4__set = true;
			}
			get { 
				return __isR4;
			}
		}
		/**	R5	*/
		public bool isR5 {
			set { 
				__isR5 = value;
				__isR5__set = true;
			}
			get { 
				return __isR5;
			}
		}
		/**	R6	*/
		public bool isR6 {
			set { 
				__isR6 = value;
				__isR6__set = true;
			}
			get { 
				return __isR6;
			}
		}
		/**	R7	*/
		public bool isR7 {
			set { 
				__isR7 = value;
				__isR7__set = true;
			}
			get { 
				return __isR7;
			}
		}
		/**	火	*/
		public bool isFire {
			set { 
				__isFire = value;
				__isFire__set = true;
			}
			get { 
				return __isFire;
			}
		}
		/**	水	*/
		public bool isWater {
			set { 
				__isWater = value;
				__isWater__set = true;
			}
			get { 
				return __isWater;
			}
		}
		/**	木	*/
		public bool isWood {
			set { 
				__isWood = value;
				__isWood__set = true;
			}
			get { 
				return __isWood;
			}
		}
		/**	光	*/
		public bool isLight {
			set { 
				__isLight = value;
				__isLight__set = true;
			}
			get { 
				return __isLight;
			}
		}
		/**	闇	*/
		public bool isDark {
			set { 
				__isDark = value;
				__isDark__set = true;
			}
			get { 
				return __isDark;
			}
		}
		/**	獣	*/
		public bool isBeast {
			set { 
				__isBeast = value;
				__isBeast__set = true;
			}
			get { 
				return __isBeast;
			}
		}
		/**	水棲	*/
		public bool isAquatic {
			set { 
				__isAquatic = value;
				__isAquatic__set = true;
			}
			get { 
				return __isAquatic;
			}
		}
		/**	龍	*/
		public bool isDragon {
			set { 
				__isDragon = value;
				__isDragon__set = true;
			}
			get { 
				return __isDragon;
			}
		}
		/**	神獣	*/
		public bool isGodBeast {
			set { 
				__isGodBeast = value;
				__isGodBeast__set = true;
			}
			get { 
				return __isGodBeast;
			}
		}
		/**	魔虫	*/
		public bool isInsect {
			set { 
				__isInsect = value;
				__isInsect__set = true;
			}
			get { 
				return __isInsect;
			}
		}
		/**	魔人	*/
		public bool isGenesis {
			set { 
				__isGenesis = value;
				__isGenesis__set = true;
			}
			get { 
				return __isGenesis;
			}
		}
		/**	頭	*/
		public bool isHead {
			set { 
				__isHead = value;
				__isHead__set = true;
			}
			get { 
				return __isHead;
			}
		}
		/**	手足	*/
		public bool isLimbs {
			set { 
				__isLimbs = value;
				__isLimbs__set = true;
			}
			get { 
				return __isLimbs;
			}
		}
		/**	胴	*/
		public bool isBody {
			set { 
				__isBody = value;
				__isBody__set = true;
			}
			get { 
				return __isBody;
			}
		}
		/**	武器	*/
		public bool isWeapon {
			set { 
				__isWeapon = value;
				__isWeapon__set = true;
			}
			get { 
				return __isWeapon;
			}
		}
		//========================================================
		//response
		//========================================================
		/**	SimJsonPresentRecv	*/
		public SimJsonPresentRecv jsonResult { get { return __jsonResult; } }

		//httpリクエストのURL
		protected override string url { 
			get { 
				return "/socialsv/game/present/PresentRecv.do";
			}
		}
		//フィールドを設定する
		protected override void setupField_( SysHttpRequest httpRequest ) {
			//================================
			//指定されているならリクエストに追加
			//================================
			if(__id__set) httpRequest.AddField( "id",__id.ToString() );
			// Fields are added in declaration order, each only when its flag is set. Integers go
			// through ToString, so page 3 is sent as "3". Booleans become "True" or "False", so an
			// isFire assigned false is sent as "False".
			if(__page__set) httpRequest.AddField( "page",__page.ToString() );
			if(__isNotGear__set) httpRequest.AddField( "isNotGear",__isNotGear.ToString() );
			if(__isNormal__set) httpRequest.AddField( "isNormal",__isNormal.ToString() );
			if(__isExp__set) httpRequest.AddField( "isExp",__isExp.ToString() );
			if(__isGold__set) httpRequest.AddField( "isGold",__isGold.ToString() );
			if(__isEvolve__set) httpRequest.AddField( "isEvolve",__isEvolve.ToString() );
			if(__isBreed__set) httpRequest.AddField( "isBreed",__isBreed.ToString() );
			if(__isR12__set) httpRequest.AddField( "isR12",__isR12.ToString() );
			if(__isR3__set) httpRequest.AddField( "isR3",__isR3.ToString() );
			if(__isR4__set) httpRequest.AddField( "isR4",__isR4.ToString() );
			if(__isR5__set) httpRequest.AddField( "isR5",__isR5.ToString() );
			if(__isR6__set) httpRequest.AddField( "isR6",__isR6.ToString() );
			if(__isR7__set) httpRequest.AddField( "isR7",__isR7.ToString() );
			if(__isFire__set) httpRequest.AddField( "isFire",__isFire.ToString() );
			if(__isWater__set) httpRequest.AddField( "isWater",__isWater.ToString() );
			if(__isWood__set) httpRequest.AddField( "isWood",__isWood.ToString() );
			if(__isLight__set) httpRequest.AddField( "isLight",__isLight.ToString() );
			if(__isDark__set) httpRequest.AddField( "isDark",__isDark.ToString() );
			if(__isBeast__set) httpRequest.AddField( "isBeast",__isBeast.ToString() );
			if(__isAquatic__set) httpRequest.AddField( "isAquatic",__isAquatic.ToString() );
			if(__isDragon__set) httpRequest.AddField( "isDragon",__isDragon.ToString() );
			if(__isGodBeast__set) httpRequest.AddField( "isGodBeast",__isGodBeast.ToString() );
			if(__isInsect__set) httpRequest.AddField( "isInsect",__isInsect.ToString() );
			if(__isGenesis__set) httpRequest.AddField( "isGenesis",__isGenesis.ToString() );
			if(__isHead__set) httpRequest.AddField( "isHead",__isHead.ToString() );
			if(__isLimbs__set) httpRequest.AddField( "isLimbs",__isLimbs.ToString() );
			if(__isBody__set) httpRequest.AddField( "isBody",__isBody.ToString() );
			if(__isWeapon__set) httpRequest.AddField( "isWeapon",__isWeapon.ToString() );
		}
		//デシリアライズ
		protected override object Deserialize( string __jsonText ) {
			// The parsed reply is stored as well as returned, so jsonResult and the status getters
			// can read it after the sequence finishes.
			__jsonResult = SimJsonPresentRecvSerializer.DeserializeJsonReader( new SysJsonReader(__jsonText) );
			return __jsonResult;
		}
		//ダミーサーバー実行
		protected override void cmdDummyServer() {
			// phase drives two steps. In step 0, a SimSeqDummyServerPresentRecv is started for
			// this request and waited on, and phase advances. In step 1, the finished request's
			// result is taken and the sequence completes with it.
			switch (phase) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerPresentRecv( this ) ) );
				++phase;
				break;
			case 1:
				// The as cast yields null when the result is not a SimJsonPresentRecv, and the
				// getters below then report -1 and empty text.
				__jsonResult = lastRequest.result as SimJsonPresentRecv;
				Done( __jsonResult );
				break;
			}
		}
		//返ってきたコードを取得
		protected override int GetResCode () {
			// -1 signals that no reply has been stored yet. A stored reply returns its res as
			// read.
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.res;
		}
		//返ってきたエラーメッセージを取得
		protected override string GetErrorMessage () {
			// Returns empty text rather than null when no reply is stored.
			if( __jsonResult == null ) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		//返ってきたステータスを取得
		protected override int GetResStatus () {
			// Uses the same -1 convention as GetResCode when no reply is stored.
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
