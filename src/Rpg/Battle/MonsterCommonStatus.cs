namespace Rpg.Battle {
	/// <summary>
	/// モンスターの共通ステータスを保持するクラス.
	/// </summary>
	public class MonsterCommonStatus {
		/// <summary>
		/// 生存中のフラグ.
		/// </summary>
		public bool		IsAlive					{ get { return Life > 0; } }

		/// <summary>
		/// 責任者フラグ.
		/// </summary>
		public bool		IsResponsible		{ get; private set; }
		/// <summary>
		/// ボスフラグ.
		/// </summary>
		public bool		IsBoss					{ get; private set; }

		/// <summary> リーダーモンスターのID </summary>
		public int		LeaderId			{ get; private set; }
		/// <summary> 最大ライフ </summary>
		public long 	MaxLife				{ get; private set; }
		/// <summary> 現在ライフ </summary>
		public long 	Life				{ get; set; }
		/// <summary> 【行動用】気絶値 </summary>
		public int		StunRate			{ get; set; }
		/// <summary> 【行動用】怒り値 </summary>
		public int		AngryRate			{ get; set; }
		/// <summary> ハンター側の怒り推定値(毎フレーム経過で減少) </summary>
		public int		EstimateAngryRate	{ get; set; }
		/// <summary>
		/// 同時スポーン数.
		/// </summary>
		public int MonsterNum				{ get; private set; }
		/// <summary> 戦闘ダメージ </summary>
		public long 	TotalDamage			{ get; set; }
		/// <summary>
		/// 怒り値リストアを開始した時間
		/// </summary>
		public float ReduceAngryStartTime { get; set; }
		/// <summary>
		/// ダメージ数(エスケープ対策演出用)
		/// </summary>
		public long DamageCount { get; set; }
		/// <summary>
		/// 脱走フェーズ
		/// </summary>
		public EscapePhase	NowEscapePhase		{ get; set; }
		/// <summary> 滞在時間 </summary>
		public float		StayTime			{ get; set; }

		/// <summary>
		/// 状態異常発動回数
		/// </summary>
		public int AffectConditionNum		{ get; set; }
		/// <summary>
		/// 気絶付与発動回数
		/// </summary>
		public int AffectStunNum			{ get; set; }

		/// <summary>
		/// 脱走フェーズ
		/// </summary>
		public enum EscapePhase {
			Stay, /// 滞在
			Standby, /// 脱走待機
			Escaping, /// 脱走中
			Escaped, /// 脱走完了
		}

		/// <summary>
		/// 弱点ダメージ情報
		/// </summary>
		public struct WeakDamageInfo {
			public float damage;
		}

		public void SetResponsibility(bool isResponsible) {
			IsResponsible = isResponsible;
		}

		/// <summary> 生成 </summary>
		public MonsterCommonStatus(bool isResponsible) {
			SetResponsibility(isResponsible);
		}

		/// <summary> 初期化 </summary>
		public void Initialize(int leaderId, long maxLife, int monsterNum, bool isBoss, float stayTime = 0) {
			this.LeaderId	= leaderId;
			// Life starts full, so GetLifeRate returns 100 right after Initialize.
			this.Life		= this.MaxLife = maxLife;
			this.MonsterNum	= monsterNum;
			this.IsBoss		= isBoss;

			StunRate		= 0;
			AngryRate		= 0;
			EstimateAngryRate = 0;
			TotalDamage		= 0;

			this.StayTime = stayTime;
			// A positive stay time starts the monster in Standby; zero or less leaves it in Stay.
			NowEscapePhase = this.StayTime > 0f ? EscapePhase.Standby : EscapePhase.Stay;
		}
		
		/// <summary> クリア </summary>
		public void Clear() {
			// Passing zero max life makes IsAlive false and every rate getter return 0.
			Initialize(0, (long)0, 0, false);
		}

		/// <summary> 残ライフ%の取得 </summary>
		public int GetLifeRate() {
			if(MaxLife == 0)
				return 0;
			// Multiplies before dividing so the integer result keeps precision; Life 37, MaxLife
			// 200 gives 18.
			return (int)((Life * 100) / MaxLife);
		}

		/// <summary> 残ライフ%の取得(float) </summary>
		public float GetLifeRateFloat() {
			if(MaxLife == 0)
				return 0f;
			return ( (float) Life * 100f ) / ( (float) MaxLife );
		}

		/// <summary> 残ライフゲージ本数を取得 </summary>
		public float GetLifeGaugeCount() {
			if(MaxLife == 0)
				return 0f;

			// 1本10億として本数を算出
			return ( (float) MaxLife ) / 1000000000f;
		}
		/// <summary>
		/// 現在HPに指定した分数を掛けた値を得る
		/// </summary>
		public long GetLifeWithRate(long rate, long denom = 100) {
			if(denom == 0) {
				return 0;	//0割防止
			}

			// A zero denominator returns 0 instead of throwing. Life 500 at rate 30 over 100 gives
			// 150.
			long val = (Life * rate) / denom;

			return val;
		}
		/// <summary>
		/// 1倍時最大HPを指定した分数で割った値を得る
		/// </summary>
		public long GetMaxLifeWithRate(long rate, long denom = 100) {
			if(denom == 0) {
				return 0;	//0割防止
			}

			long val = (MaxLife * rate) / denom;

			return val;
		}
	}

}
