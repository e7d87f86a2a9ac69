using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// 戦闘基本画面用モンスターデータ.
	/// </summary>
	public class SimJsonBattleMonsterData {
		/// <summary>
		/// モンスターマスターid.
		/// </summary>
		public int monsterId;
		/// <summary>
		/// レベル.
		/// </summary>
		public int level;
		/// <summary>
		/// HP.
		/// </summary>
		public long hp;
		/// <summary>
		/// 攻撃力.
		/// </summary>
		public int power;
		/// <summary>
		/// 守備力.
		/// </summary>
		public int defence;
		/// <summary>
		/// 部位情報.
		/// </summary>
		public SimJsonBattleMonsterPartsData[] parts = new SimJsonBattleMonsterPartsData[]{};
		/// <summary>
		/// 毒.
		/// </summary>
		public int defencePoison;
		/// <summary>
		/// 暗闇.
		/// </summary>
		public int defenceDarkness;
		/// <summary>
		/// 激昂.
		/// </summary>
		public int defenceProvoke;
		/// <summary>
		/// 虚弱.
		/// </summary>
		public int defenceWeak;
		/// <summary>
		/// 沈黙.
		/// </summary>
		public int defenceSilence;
		/// <summary>
		/// 朦朧.
		/// </summary>
		public int defenceKnockout;
		/// <summary>
		/// 苦悶.
		/// </summary>
		public int defenceAgony;
		/// <summary>
		/// 睡眠.
		/// </summary>
		public int defenceSleep;
		/// <summary>
		/// 炎上.
		/// </summary>
		public int defenceFrame;
		/// <summary>
		/// 凍結.
		/// </summary>
		public int defenceFreeze;
		/// <summary>
		/// 魔力.
		/// </summary>
		public int defenceSpell;
		/// <summary>
		/// 電撃.
		/// </summary>
		public int defenceShock;
		/// <summary>
		/// 火災.
		/// </summary>
		public int defenceBurn;
		/// <summary>
		/// 凍傷.
		/// </summary>
		public int defenceFrostbite;
		/// <summary>
		/// ふんじばり.
		/// </summary>
		public int defenceTangle;
		/// <summary>
		/// 吸収.
		/// </summary>
		public int defenceAbsorb;
		/// <summary>
		/// 病気.
		/// </summary>
		public int defenceSick;
		/// <summary>
		/// 発熱.
		/// </summary>
		public int defenceFever;
		/// <summary>
		/// 目眩.
		/// </summary>
		public int defenceGlare;
		/// <summary>
		/// 失血.
		/// </summary>
		public int defenceBleed;
		/// <summary>
		/// 呪い.
		/// </summary>
		public int defenceCurse;
		/// <summary>
		/// ひるみ耐性.
		/// </summary>
		public int flinches;
		/// <summary>
		/// 怒り.
		/// </summary>
		public int angry;
		/// <summary>
		/// 攻撃時の怒り.
		/// </summary>
		public int attackAngry;
		/// <summary>
		/// 被ダメージ時の怒り.
		/// </summary>
		public int defenceAngry;
		/// <summary>
		/// クリティカル.
		/// </summary>
		public int critical;
		/// <summary>
		/// 体長表示テキスト.
		/// </summary>
		public string lengthText = string.Empty;
		/// <summary>
		/// 体重表示テキスト.
		/// </summary>
		public string weightText = string.Empty;
		/// <summary>
		/// ドロップアイテム.
		/// </summary>
		public SimJsonDropItemData[] dropItems = new SimJsonDropItemData[]{};
		/// <summary>
		/// モンスター行動パラメータ.
		/// </summary>
		public SimJsonMonsterActionParamData[] actionParams = new SimJsonMonsterActionParamData[]{};
		/// <summary>
		/// モンスター行動順定義.
		/// </summary>
		public SimJsonMonsterActionOrderData[] actionOrders = new SimJsonMonsterActionOrderData[]{};
		/// <summary>
		/// モンスター行動判定定義.
		/// </summary>
		public SimJsonMonsterActionJudgeData[] actionJudges = new SimJsonMonsterActionJudgeData[]{};
		/// <summary>
		/// モンスター出現時の行動定義.
		/// </summary>
		public SimJsonMonsterStartActionData[] startActions = new SimJsonMonsterStartActionData[]{};
		/// <summary>
		/// モンスターオプション.
		/// </summary>
		public SimJsonMonsterOptionData option = new SimJsonMonsterOptionData();
		/// <summary>
		/// AIブロックID.
		/// </summary>
		public int aiBlockId;
		/// <summary>
		/// 滞在時間.
		/// </summary>
		public float stayTime;
		/// <summary>
		/// 怪記パッシブ.
		/// </summary>
		public int[] monsterPassiveIds = new int[]{};
		/// <summary>
		/// ギルド名.
		/// </summary>
		public string gvgGuildName = string.Empty;
		/// <summary>
		/// ハンター名.
		/// </summary>
		public string gvgHunterName = string.Empty;
		/// <summary>
		/// ギルドポジション.
		/// </summary>
		public int gvgPosition = -1;
		/// <summary>
		/// ニックネーム.
		/// </summary>
		public string gvgMonsterNickName = string.Empty;
	}
}
