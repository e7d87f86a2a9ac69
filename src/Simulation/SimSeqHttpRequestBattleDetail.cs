/*
 * Collects battle statistics as optional form fields for one HTTP request and holds the parsed
 * server response. Each public property writes a backing field and sets a matching __set flag.
 * setupField_ sends only the fields whose flag is true, so a property never assigned is left out
 * instead of being sent as zero. The response reaches __jsonResult through Deserialize on a real
 * reply, or through the two-phase path in cmdDummyServer. GetResCode, GetErrorMessage and
 * GetResStatus read that response back and fall back to fixed values while it is still null.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// HttpAPI:戦闘詳細送信.
	/// </summary>
	public class SimSeqHttpRequestBattleDetail : SimSeqHttpRequestBase
	{
		/// <summary>
		/// 順位.
		/// </summary>
		public int order {
			// The setter is the only place the flag turns true, and nothing here resets it. Once
			// assigned, even to 0, the field is sent on every later setupField_ call on this
			// instance.
			set {
				__order = value;
				__order__set = true;
			}
			get {
				return __order;
			}
		}	int __order;
		/// <summary>
		/// Starts false, so an untouched property is left out of the request entirely.
		/// </summary>
		bool __order__set = false;
		/// <summary>
		/// コンボ最大数.
		/// </summary>
		public int comboMax {
			set {
				__comboMax = value;
				__comboMax__set = true;
			}
			get {
				return __comboMax;
			}
		}	int __comboMax;
		bool __comboMax__set = false;
		/// <summary>
		/// 金朱攻撃ヒット数.
		/// </summary>
		public int mAttack {
			set {
				__mAttack = value;
				__mAttack__set = true;
			}
			get {
				return __mAttack;
			}
		}	int __mAttack;
		bool __mAttack__set = false;
		/// <summary>
		/// ガード成功数.
		/// </summary>
		public int guard {
			set {
				__guard = value;
				__guard__set = true;
			}
			get {
				return __guard;
			}
		}	int __guard;
		bool __guard__set = false;
		/// <summary>
		/// ジャストガード回数.
		/// </summary>
		public int justGuard {
			set {
				__justGuard = value;
				__justGuard__set = true;
			}
			get {
				return __justGuard;
			}
		}	int __justGuard;
		bool __justGuard__set = false;
		/// <summary>
		/// 最大ダメージ.
		/// </summary>
		public long dmgMax {
			// dmgMax is a long, unlike dmgTotal, so its text form carries the full 64-bit value.
			set {
				__dmgMax = value;
				__dmgMax__set = true;
			}
			get {
				return __dmgMax;
			}
		}	long __dmgMax;
		bool __dmgMax__set = false;
		/// <summary>
		/// スタン回数.
		/// </summary>
		public int stun {
			set {
				__stun = value;
				__stun__set = true;
			}
			get {
				return __stun;
			}
		}	int __stun;
		bool __stun__set = false;
		/// <summary>
		/// 集会参加フラグ.
		/// </summary>
		public int gbJoin {
			set {
				__gbJoin = value;
				__gbJoin__set = true;
			}
			get {
				return __gbJoin;
			}
		}	int __gbJoin;
		bool __gbJoin__set = false;
		/// <summary>
		/// ガードカウンター回数.
		/// </summary>
		public int counter {
			set {
				__counter = value;
				__counter__set = true;
			}
			get {
				return __counter;
			}
		}	int __counter;
		bool __counter__set = false;
		/// <summary>
		/// ハンマー回転.
		/// </summary>
		public int hammerSpin {
			set {
				__hammerSpin = value;
				__hammerSpin__set = true;
			}
			get {
				return __hammerSpin;
			}
		}	int __hammerSpin;
		bool __hammerSpin__set = false;
		/// <summary>
		/// 武器変更回数(ハンマー).
		/// </summary>
		public int gbNumH {
			set {
				__gbNumH = value;
				__gbNumH__set = true;
			}
			get {
				return __gbNumH;
			}
		}	int __gbNumH;
		bool __gbNumH__set = false;
		/// <summary>
		/// 武器変更回数(ボウガン).
		/// </summary>
		public int gbNumB {
			set {
				__gbNumB = value;
				__gbNumB__set = true;
			}
			get {
				return __gbNumB;
			}
		}	int __gbNumB;
		bool __gbNumB__set = false;
		/// <summary>
		/// 武器変更回数(アクションタンク).
		/// </summary>
		public int gbNumA {
			set {
				__gbNumA = value;
				__gbNumA__set = true;
			}
			get {
				return __gbNumA;
			}
		}	int __gbNumA;
		bool __gbNumA__set = false;
		/// <summary>
		/// 武器変更回数(トゥワインブースター).
		/// </summary>
		public int gbNumW {
			set {
				__gbNumW = value;
				__gbNumW__set = true;
			}
			get {
				return __gbNumW;
			}
		}	int __gbNumW;
		bool __gbNumW__set = false;
		/// <summary>
		/// ジャスト回避でHackポイントを獲得したかどうか.
		/// </summary>
		public string justDamage {
			// This is a string, so whatever text is assigned is sent unchanged, with no formatting
			// applied here.
			set {
				__justDamage = value;
				__justDamage__set = true;
			}
			get {
				return __justDamage;
			}
		}	string __justDamage;
		bool __justDamage__set = false;
		/// <summary>
		/// 与ダメージ量.
		/// </summary>
		public int dmgTotal {
			set {
				__dmgTotal = value;
				__dmgTotal__set = true;
			}
			get {
				return __dmgTotal;
			}
		}	int __dmgTotal;
		bool __dmgTotal__set = false;
		/// <summary>
		/// 被ダメージ.
		/// </summary>
		public int attack {
			set {
				__attack = value;
				__attack__set = true;
			}
			get {
				return __attack;
			}
		}	int __attack;
		bool __attack__set = false;
		/// <summary>
		/// ハンターID1.
		/// </summary>
		public int userId1 {
			set {
				__userId1 = value;
				__userId1__set = true;
			}
			get {
				return __userId1;
			}
		}	int __userId1;
		bool __userId1__set = false;
		/// <summary>
		/// 力尽きた回数1.
		/// </summary>
		public int deadCount1 {
			set {
				__deadCount1 = value;
				__deadCount1__set = true;
			}
			get {
				return __deadCount1;
			}
		}	int __deadCount1;
		bool __deadCount1__set = false;
		/// <summary>
		/// ハンターID2.
		/// </summary>
		public int userId2 {
			set {
				__userId2 = value;
				__userId2__set = true;
			}
			get {
				return __userId2;
			}
		}	int __userId2;
		bool __userId2__set = false;
		/// <summary>
		/// 力尽きた回数2.
		/// </summary>
		public int deadCount2 {
			set {
				__deadCount2 = value;
				__deadCount2__set = true;
			}
			get {
				return __deadCount2;
			}
		}	int __deadCount2;
		bool __deadCount2__set = false;
		/// <summary>
		/// ハンターID3.
		/// </summary>
		public int userId3 {
			set {
				__userId3 = value;
				__userId3__set = true;
			}
			get {
				return __userId3;
			}
		}	int __userId3;
		bool __userId3__set = false;
		/// <summary>
		/// 力尽きた回数3.
		/// </summary>
		public int deadCount3 {
			set {
				__deadCount3 = value;
				__deadCount3__set = true;
			}
			get {
				return __deadCount3;
			}
		}	int __deadCount3;
		bool __deadCount3__set = false;
		/// <summary>
		/// ハンターID4.
		/// </summary>
		public int userId4 {
			set {
				__userId4 = value;
				__userId4__set = true;
			}
			get {
				return __userId4;
			}
		}	int __userId4;
		bool __userId4__set = false;
		/// <summary>
		/// 力尽きた回数4.
		/// </summary>
		public int deadCount4 {
			set {
				__deadCount4 = value;
				__deadCount4__set = true;
			}
			get {
				return __deadCount4;
			}
		}	int __deadCount4;
		bool __deadCount4__set = false;
		/// <summary>
		/// 部位攻撃時間.
		/// </summary>
		public string mTimes {
			// setupField_ passes this string through as it is, so its format is set entirely by
			// the caller.
			set {
				__mTimes = value;
				__mTimes__set = true;
			}
			get {
				return __mTimes;
			}
		}	string __mTimes;
		bool __mTimes__set = false;
		/// <summary>
		/// 部位ダメージ・部位破壊.
		/// </summary>
		public string mDamages {
			set {
				__mDamages = value;
				__mDamages__set = true;
			}
			get {
				return __mDamages;
			}
		}	string __mDamages;
		bool __mDamages__set = false;
		/// <summary>
		/// ジャスト回避回数.
		/// </summary>
		public int justCounterSum {
			set {
				__justCounterSum = value;
				__justCounterSum__set = true;
			}
			get {
				return __justCounterSum;
			}
		}	int __justCounterSum;
		bool __justCounterSum__set = false;
		/// <summary>
		/// 集中攻撃回数.
		/// </summary>
		public int powerAttackSum {
			set {
				__powerAttackSum = value;
				__powerAttackSum__set = true;
			}
			get {
				return __powerAttackSum;
			}
		}	int __powerAttackSum;
		bool __powerAttackSum__set = false;
		/// <summary>
		/// 乱れ斬り全体ヒット数.
		/// </summary>
		public int bulkAttackSum {
			set {
				__bulkAttackSum = value;
				__bulkAttackSum__set = true;
			}
			get {
				return __bulkAttackSum;
			}
		}	int __bulkAttackSum;
		bool __bulkAttackSum__set = false;
		/// <summary>
		/// 乱れ斬り1ヒット最大.
		/// </summary>
		public int bulkAttackTapMax {
			set {
				__bulkAttackTapMax = value;
				__bulkAttackTapMax__set = true;
			}
			get {
				return __bulkAttackTapMax;
			}
		}	int __bulkAttackTapMax;
		bool __bulkAttackTapMax__set = false;
		/// <summary>
		/// 乱れ斬り1ヒットあたり回数の回数.
		/// </summary>
		public int bulkAttackTapSum {
			set {
				__bulkAttackTapSum = value;
				__bulkAttackTapSum__set = true;
			}
			get {
				return __bulkAttackTapSum;
			}
		}	int __bulkAttackTapSum;
		bool __bulkAttackTapSum__set = false;
		/// <summary>
		/// 魔撃発動回数.
		/// </summary>
		public int magicAttackSum {
			set {
				__magicAttackSum = value;
				__magicAttackSum__set = true;
			}
			get {
				return __magicAttackSum;
			}
		}	int __magicAttackSum;
		bool __magicAttackSum__set = false;
		/// <summary>
		/// ポーション使用数.
		/// </summary>
		public int potionSum {
			set {
				__potionSum = value;
				__potionSum__set = true;
			}
			get {
				return __potionSum;
			}
		}	int __potionSum;
		bool __potionSum__set = false;
		/// <summary>
		/// サーバレスポンスデータ.
		/// </summary>
		public SimJsonBattleDetail jsonResult {
			// Callers can only read this. It stays null until Deserialize or cmdDummyServer stores
			// a result, and the three status overrides check for that null.
			get {
				return __jsonResult;
			}
		}	SimJsonBattleDetail __jsonResult;

		protected override string url{ get{ return "/socialsv/game/result/BattleDetail.do"; } }
		/// <summary>
		/// Adds fields in a fixed order, one for each flagged property, as text from ToString. For
		/// example, with only order = 3 and stun = 0 assigned, exactly two fields are added:
		/// "order" = "3" and "stun" = "0".
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest){
			// A value of 0 set through the property still passes, because the flag decides, not
			// the value.
			if (__order__set){
				httpRequest.AddField("order", __order.ToString());
			}
			if (__comboMax__set){
				httpRequest.AddField("comboMax", __comboMax.ToString());
			}
			if (__mAttack__set){
				httpRequest.AddField("mAttack", __mAttack.ToString());
			}
			if (__guard__set){
				httpRequest.AddField("guard", __guard.ToString());
			}
			if (__justGuard__set){
				httpRequest.AddField("justGuard", __justGuard.ToString());
			}
			if (__dmgMax__set){
				httpRequest.AddField("dmgMax", __dmgMax.ToString());
			}
			if (__stun__set){
				httpRequest.AddField("stun", __stun.ToString());
			}
			if (__gbJoin__set){
				httpRequest.AddField("gbJoin", __gbJoin.ToString());
			}
			if (__counter__set){
				httpRequest.AddField("counter", __counter.ToString());
			}
			if (__hammerSpin__set){
				httpRequest.AddField("hammerSpin", __hammerSpin.ToString());
			}
			if (__gbNumH__set){
				httpRequest.AddField("gbNumH", __gbNumH.ToString());
			}
			if (__gbNumB__set){
				httpRequest.AddField("gbNumB", __gbNumB.ToString());
			}
			if (__gbNumA__set){
				httpRequest.AddField("gbNumA", __gbNumA.ToString());
			}
			if (__gbNumW__set){
				httpRequest.AddField("gbNumW", __gbNumW.ToString());
			}
			if (__justDamage__set){
				// Assigning null to justDamage still sets the flag, and calling ToString on that
				// null here throws NullReferenceException. The same holds for mTimes and mDamages.
				httpRequest.AddField("justDamage", __justDamage.ToString());
			}
			if (__dmgTotal__set){
				httpRequest.AddField("dmgTotal", __dmgTotal.ToString());
			}
			if (__attack__set){
				httpRequest.AddField("attack", __attack.ToString());
			}
			if (__userId1__set){
				httpRequest.AddField("userId1", __userId1.ToString());
			}
			if (__deadCount1__set){
				httpRequest.AddField("deadCount1", __deadCount1.ToString());
			}
			if (__userId2__set){
				httpRequest.AddField("userId2", __userId2.ToString());
			}
			if (__deadCount2__set){
				httpRequest.AddField("deadCount2", __deadCount2.ToString());
			}
			if (__userId3__set){
				httpRequest.AddField("userId3", __userId3.ToString());
			}
			if (__deadCount3__set){
				httpRequest.AddField("deadCount3", __deadCount3.ToString());
			}
			if (__userId4__set){
				httpRequest.AddField("userId4", __userId4.ToString());
			}
			if (__deadCount4__set){
				httpRequest.AddField("deadCount4", __deadCount4.ToString());
			}
			if (__mTimes__set){
				httpRequest.AddField("mTimes", __mTimes.ToString());
			}
			if (__mDamages__set){
				httpRequest.AddField("mDamages", __mDamages.ToString());
			}
			if (__justCounterSum__set){
				httpRequest.AddField("justCounterSum", __justCounterSum.ToString());
			}
			if (__powerAttackSum__set){
				httpRequest.AddField("powerAttackSum", __powerAttackSum.ToString());
			}
			if (__bulkAttackSum__set){
				httpRequest.AddField("bulkAttackSum", __bulkAttackSum.ToString());
			}
			if (__bulkAttackTapMax__set){
				httpRequest.AddField("bulkAttackTapMax", __bulkAttackTapMax.ToString());
			}
			if (__bulkAttackTapSum__set){
				httpRequest.AddField("bulkAttackTapSum", __bulkAttackTapSum.ToString());
			}
			if (__magicAttackSum__set){
				httpRequest.AddField("magicAttackSum", __magicAttackSum.ToString());
			}
			if (__potionSum__set){
				// potionSum is the last field added. A new property needs its own flag check here,
				// or it is never sent.
				httpRequest.AddField("potionSum", __potionSum.ToString());
			}
		}
		/// <summary>
		/// Parses the whole response text with a new SysJsonReader and keeps the result in
		/// __jsonResult, so the status overrides read the same object that is returned.
		/// </summary>
		protected override object Deserialize(string __jsonText){
			__jsonResult = SimJsonBattleDetailSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		/// <summary>
		/// Steps through phase across calls. With phase 0 it starts a SimSeqDummyServerBattleDetail
		/// built from this request and moves phase to 1. A later call with phase 1 takes the dummy
		/// server's result and finishes. Any other phase value does nothing.
		/// </summary>
		protected override void cmdDummyServer(){
			switch (phase){
			case 0:
				// The dummy server gets this instance, and setupDummyServer_ is applied to it
				// before it goes to WaitSequence.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerBattleDetail(this)));
				// Advanced after starting the wait, so the next call reaches case 1 instead of
				// starting a second dummy server.
				phase++;
				break;
			case 1:
				// The as-cast gives null when lastRequest.result is not a SimJsonBattleDetail.
				// Done then receives null, and GetResCode and GetResStatus return -1.
				__jsonResult = lastRequest.result as SimJsonBattleDetail;
				Done(__jsonResult);
				break;
			}
		}
		/// <summary>
		/// Returns -1 while no response is stored. A response could carry -1 itself, so -1 alone
		/// does not show whether a reply arrived.
		/// </summary>
		protected override int GetResCode(){ return __jsonResult == null ? -1 : __jsonResult.res; }
		/// <summary>
		/// Returns an empty string rather than null when no response is stored, so the message can
		/// be used without a null check.
		/// </summary>
		protected override string GetErrorMessage(){ return __jsonResult == null ? string.Empty : __jsonResult.msg; }
		/// <summary>
		/// Same null fallback as GetResCode, but reads stat instead of res.
		/// </summary>
		protected override int GetResStatus(){ return __jsonResult == null ? -1 : __jsonResult.stat; }
	}
}
