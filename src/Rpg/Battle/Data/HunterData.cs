/*
 * Keeps per-weapon hunter profiles, which hold hit and combo data plus options, and
 * per-weapon-type custom data as a LocalDatabase table, reached through a lazily created shared
 * instance. GetProfile returns the profile whose option.weaponId matches and falls back to the
 * first profile. ImportProfileFromJson reads a JSON export with a "Sheets" list and builds one
 * Profile per sheet from named tables under that sheet's "Datas" node. It merges the results into
 * the existing profiles by weaponId. Make*CustomData each fill one weapon type's custom field from
 * a "Datas" node; because of the Conditional attribute, calls to these methods are dropped unless
 * UNITY_EDITOR is defined.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle.Data
{
	/// <summary>
	/// ハンターキャラクターデータ
	/// </summary>
	public class HunterData : LocalDatabase.Table
	{
		/// <summary>
		/// プロファイル取得
		/// </summary>
		public Profile GetProfile(int weaponId)
		{
			UnityEngine.Debug.LogFormat("GetProfile: weaponId={0}", weaponId);
			UnityEngine.Debug.LogFormat("GetProfile: profiles={0}", profiles);
			// profiles must be non-null here, since Length is read before the assertion below.
			UnityEngine.Debug.LogFormat("GetProfile: profiles.Length={0}", profiles.Length);
			foreach (var idata in profiles){
				UnityEngine.Debug.LogFormat("GetProfile: profile.option={0} ", idata.option);
				UnityEngine.Debug.LogFormat("GetProfile: profile.option.weaponId={0} ", idata.option.weaponId);
			}
			// Precondition: at least one profile exists, so the fallback below has an element to
			// return.
			SysDebug.Assert(profiles.Length > 0);
			var profile = System.Array.Find(this.profiles, p => p.option.weaponId == weaponId);
			// With profiles for weaponIds 101 and 102, asking for 999 finds nothing, so the call
			// returns the profile for 101.
			return (profile != null) ? profile : this.profiles[0];
		}

		// JSON読込み
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportProfileFromJson(string path)
		{
			// A missing file returns at once and leaves the table untouched.
			if (!System.IO.File.Exists(path))
			{
				return;
			}
			var table = LocalDatabase.CreateTable<HunterData>();


			// ファイルから文字列を読み込む
			System.IO.StreamReader reader = new System.IO.StreamReader(path);
			string textData = reader.ReadToEnd();
			var json = SysJsonData.CreateFromJsonText(textData);
			var sheets = json.dictionary["Sheets"];
			// Starting from a copy of the current profiles keeps any weapon that the file does not
			// mention.
			var profiles =  (table.profiles != null) ? new List<Profile>(table.profiles) : new List<Profile>();
			foreach (var sheet in sheets.list) {

				var datas = sheet.dictionary["Datas"];

				// BiAttackData
				var paramInfoList = new List<BiAttackData.ParamInfo>();
				{
					var kindInfoTable = JsonUtils.FindTable(datas, "biAttackBase");
					foreach (var p in kindInfoTable.list)
					{
						var paramInfo = JsonUtils.Import<BiAttackData.ParamInfo>(p);
						{
							var hitInfoList = new List<BiAttackData.HitInfo>();
							// Hit frames come from columns frame1 to frame10; reading stops at the
							// first missing column or at the -999 sentinel.
							for (int i = 1; i <= maxHitInfoNum; ++i)
							{
								SysJsonData data = null;
								if (!p.dictionary.TryGetValue("frame" + i, out data)) {
									break;
								}
								if (data.intValue == -999) {
									break;
								}
								var hitInfo = new BiAttackData.HitInfo {
									frame = data.intValue,
								};
								hitInfoList.Add(hitInfo);
							}
							SysJsonData hitFrameData = null;
							int[] hitFrames = null;
							if (p.dictionary.TryGetValue("hitFrame", out hitFrameData)) {
								hitFrames = JsonUtils.Import<int[]>(hitFrameData);
							}
							if (hitFrames != null) {
								// The hitFrame array only adds entries past those already read.
								// For example, frame1=5, frame2=12 and frame3=-999 give two
								// entries; hitFrame [5,12,20,30] then adds 20 and 30, for four
								// entries.
								for (int i = hitInfoList.Count; i < hitFrames.Length; ++i) {
									var hitInfo = new BiAttackData.HitInfo {
										frame = hitFrames[i],
									};
									hitInfoList.Add(hitInfo);
								}
							}
							// The rateN, shrinkRateN and downRateN columns apply to the Nth entry
							// (1-based), so they match the combined list. A missing column leaves
							// that field at its default.
							for (int i = 0; i < hitInfoList.Count; ++i){
								if (p.dictionary.TryGetValue("rate"+(i+1), out hitFrameData)) {
									hitInfoList[i].rate = hitFrameData.intValue;
								}
								if (p.dictionary.TryGetValue("shrinkRate"+(i+1), out hitFrameData)) {
									hitInfoList[i].shrinkRate = hitFrameData.intValue;
								}
								if (p.dictionary.TryGetValue("downRate"+(i+1), out hitFrameData)) {
									hitInfoList[i].downRate = hitFrameData.intValue;
								}
							}
							paramInfo.hitInfos = hitInfoList.ToArray();
						}
						paramInfoList.Add(paramInfo);
					}
				}
				var biAttackBase = paramInfoList.ToArray();

				var hunterProfileTable = JsonUtils.FindTable(datas, "hunterProfile");
				// Only the first row of hunterProfile is used for the options.
				var profileData = hunterProfileTable.list[0];
				var profile = new Profile {
					biAttack = new BiAttackData(	// 部位攻撃データ
						biAttackBase,
						JsonUtils.Import<BiAttackData.OptionInfo[]>(JsonUtils.FindTable(datas, "biAttackCombo")), new BiAttackData.ComboInfo[][]{
							JsonUtils.Import<BiAttackData.ComboInfo[]>(JsonUtils.FindTable(datas, "biAttackNormal")),
							JsonUtils.Import<BiAttackData.ComboInfo[]>(JsonUtils.FindTable(datas, "biAttackSpecial")),
							JsonUtils.Import<BiAttackData.ComboInfo[]>(JsonUtils.FindTable(datas, "biAttackSpecial1")),
							JsonUtils.Import<BiAttackData.ComboInfo[]>(JsonUtils.FindTable(datas, "biAttackSpecial2"))
						}
					),
					option = JsonUtils.Import<HunterOption>(profileData),
				};
				HunterOption option = profile.option;
				{
					var effectNodeList = new List<string>();
					// Reads effectNode1 to effectNode30 and stops at the first missing or empty
					// value, so any node after a gap is dropped.
					for (int i = 1; i <= maxEffectNodeNum; ++i)
					{
						SysJsonData data = null;
						if (!profileData.dictionary.TryGetValue("effectNode"+(i), out data)) {
							break;
						}
						if (string.IsNullOrEmpty(data.stringValue)) {
							break;
						}
						effectNodeList.Add(data.stringValue);
					}
					// Set after Import, so this list replaces any effectNodes value from the row.
					option.effectNodes = effectNodeList.ToArray();
				}

				switch (option.weaponType)
				{
					case BattleWeapon.Sword:
						break;
					case BattleWeapon.Hammer:
						break;
					case BattleWeapon.Dagger:
						break;
					case BattleWeapon.Cannon:
						break;
					case BattleWeapon.Rod:
						break;
				}

				// 既にプロファイルが登録済みであれば上書き、未登録なら追加する
				var index = profiles.FindIndex(p => p.option.weaponId == profile.option.weaponId);
				if (index < 0)
				{
					profiles.Add(profile);
				}
				else
				{
					profiles[index] = profile;
				}
			}
			// The table is only replaced after every sheet is processed. If two sheets share a
			// weaponId, the later sheet wins.
			table.profiles = profiles.ToArray();
		}

		#region 詳細データファイル読込み
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeSwordCustomData(HunterData table, SysJsonData datas)
		{
			// ポーション
			var guideList = new List<SwordCustomData.MagicPotionGuide>();
			{
				var guideTable = JsonUtils.FindTable(datas, "magicPotionGuide");
				foreach (var p in guideTable.list)
				{
					// マスター上の呼出率は順に「バランス型」「攻撃型」「守備型」になっているので注意する
					var guide = JsonUtils.Import<SwordCustomData.MagicPotionGuide>(p);
					int[] invokeRates = {
						p.dictionary["balance"].intValue,
						p.dictionary["attack"].intValue,
						p.dictionary["defence"].intValue,
					};
					// Assigned after Import, so this three-element array replaces any invokeRates
					// value from the row.
					guide.invokeRates = invokeRates;
					guideList.Add(guide);
				}
			}

			table.swordData = new SwordCustomData {
				potionGuides = guideList.ToArray(),
			};
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeHammerCustomData(HunterData table, SysJsonData datas)
		{
			// 力溜め斬り
			var pwrAtk = new HammerCustomData.PowerAttackInfo {
			};
			{
				var pwrAtkTable = JsonUtils.FindTable(datas, "powerAttack");
				// Only the first row is used: the loop always breaks after one pass. It breaks
				// earlier if any of the four columns is missing, which leaves pwrAtk at its
				// defaults.
				foreach (var p in pwrAtkTable.list)
				{
					SysJsonData gaugeMaxValue = null;
					if (!p.dictionary.TryGetValue("gaugeMax", out gaugeMaxValue)) {
						break;
					}
					SysJsonData stockMaxValue = null;
					if (!p.dictionary.TryGetValue("stockMax", out stockMaxValue)) {
						break;
					}
					SysJsonData coolTimeValue = null;
					if (!p.dictionary.TryGetValue("coolTime", out coolTimeValue)) {
						break;
					}
					SysJsonData aiRateValue = null;
					if (!p.dictionary.TryGetValue("AIRate", out aiRateValue)) {
						break;
					}
					pwrAtk.gaugeMax = gaugeMaxValue.intValue;
					pwrAtk.stockMax = stockMaxValue.intValue;
					pwrAtk.AIRate = aiRateValue.intValue;
					// coolTime is read as a float, while the other three values are ints.
					pwrAtk.coolTime = coolTimeValue.floatValue;
					// The combo fields are imported from the same row as the gauge values.
					pwrAtk.comboInfo = JsonUtils.Import<BiAttackData.ComboInfo>(p);
					break;
				}
			}


			// 気力溜め斬り
			var chargePwrAtk = new HammerCustomData.ChargePowerAttackInfo {
			};
			{
				var chargePwrAtkTable = JsonUtils.FindTable(datas, "chargePowerAttack");
				// Same first-row-only pattern: a missing indicatorTime, awakeNum, exp or
				// expLimitStockNum leaves chargePwrAtk at its defaults.
				foreach (var p in chargePwrAtkTable.list)
				{
					SysJsonData indicatorTimeValue = null;
					if (!p.dictionary.TryGetValue("indicatorTime", out indicatorTimeValue)) {
						break;
					}
					SysJsonData awakeNumValue = null;
					if (!p.dictionary.TryGetValue("awakeNum", out awakeNumValue)) {
						break;
					}
					SysJsonData expValue = null;
					if (!p.dictionary.TryGetValue("exp", out expValue)) {
						break;
					}
					SysJsonData expLimitStockNumValue = null;
					if (!p.dictionary.TryGetValue("expLimitStockNum", out expLimitStockNumValue)) {
						break;
					}
					chargePwrAtk.indicatorTime = indicatorTimeValue.floatValue;
					chargePwrAtk.awakeNum = awakeNumValue.intValue;
					// exp is read as a float, like indicatorTime.
					chargePwrAtk.exp = expValue.floatValue;
					chargePwrAtk.expLimitStockNum = expLimitStockNumValue.intValue;
					chargePwrAtk.comboInfo = JsonUtils.Import<BiAttackData.ComboInfo>(p);
					break;
				}
			}

			table.hammerData = new HammerCustomData {
				powerAtkInfo = pwrAtk,
				chargePowerAtkInfo = chargePwrAtk,
			};
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeDaggerCustomData(HunterData table, SysJsonData datas)
		{
			// 心パターン
			var heartPtn = JsonUtils.Import<HunterData.HeartPattern[]>(JsonUtils.FindTable(datas, "heartPattern"));

			// 心ループパターン
			var heartLoopPtn = JsonUtils.Import<HunterData.HeartPattern[]>(JsonUtils.FindTable(datas, "heartLoopPattern"));

			// isDrop is turned into a bool, where any non-zero value is true; rows with isDrop 0,
			// 1 and 2 give false, true, true.
			table.daggerData = new DaggerCustomData {

				heartTable = (from p in heartPtn select p.isDrop != 0).ToArray(),
				heartLoopTable = (from p in heartLoopPtn select p.isDrop != 0).ToArray(),
			};
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeCannonCustomData(HunterData table, SysJsonData datas)
		{
			// optionInfo and coolTime take only the first row of their tables; the remaining
			// fields import whole tables as arrays.
			table.cannonData = new CannonCustomData {

				timingList = JsonUtils.Import<CannonCustomData.TimingInfo[]>(JsonUtils.FindTable(datas, "timingInfo")),	// AIタイミングリスト
				cannonTimingList = JsonUtils.Import<CannonCustomData.CannonTimingInfo[]>(JsonUtils.FindTable(datas, "cannonTimingInfo")),	// AIキャノンタイミングリスト
				gatlingChargeList = JsonUtils.Import<CannonCustomData.GatlingChargeInfo[]>(JsonUtils.FindTable(datas, "gatlingChargeInfo")),	// AIガトリングチャージリスト
				gatlingShotList = JsonUtils.Import<CannonCustomData.GatlingShotInfo[]>(JsonUtils.FindTable(datas, "gatlingShotInfo")),	// AIガトリングショットリスト

				optionInfo = JsonUtils.Import<CannonCustomData.OptionInfo>(JsonUtils.FindTable(datas, "optionInfo").list[0]),	// オプション情報
				guideList = JsonUtils.Import<CannonCustomData.ModeChangeGuide[]>(JsonUtils.FindTable(datas, "modeChangeGuide")),	// モード変更ガイドリスト

				coolTime = JsonUtils.Import<CannonCustomData.NpcModeChangeCoolTime>(JsonUtils.FindTable(datas, "npcModeChangeCoolTime").list[0]),	// NPCモード変更クールタイム
			};
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeBowCustomData(HunterData table, SysJsonData datas)
		{
			// Only the first row of optionInfo is used.
			table.bowData = new BowCustomData {
				optionInfo = JsonUtils.Import<BowCustomData.OptionInfo>(JsonUtils.FindTable(datas, "optionInfo").list[0]),
			};
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		static void MakeRodCustomData(HunterData table, SysJsonData datas)
		{
			// スキル選択ガイドリスト
			var guideList = new List<RodCustomData.SkillSelectGuide>();
			{
				var guideTable = JsonUtils.FindTable(datas, "skillSelectGuide");
				foreach (var p in guideTable.list)
				{
					var guide = JsonUtils.Import<RodCustomData.SkillSelectGuide>(p);
					{
						var genreIdList = new List<int>();
						// Reads genre1 to genre6 and stops at a missing column or a value of 0.
						// For example, genre1=3, genre2=7 and genre3=0 give genreIds [3,7].
						for (int i = 1; i <= maxSkillGenreNum; ++i)
						{
							SysJsonData data = null;
							if (!p.dictionary.TryGetValue("genre" + i, out data)) {
								break;
							}
							if (data.intValue == 0) {
								break;
							}
							genreIdList.Add(data.intValue);
						}
						guide.genreIds = genreIdList.ToArray();
					}
					guideList.Add(guide);
				}
			}
			table.rodData = new RodCustomData {
				optionInfo = JsonUtils.Import<RodCustomData.OptionInfo>(JsonUtils.FindTable(datas, "optionInfo").list[0]),
				skillGuides = guideList.ToArray(),
			};
		}
		/// <summary>
		/// ヒット情報設定配列の最大数
		/// </summary>
		const int maxHitInfoNum = 10;
		/// <summary>
		/// エフェクトノード設定配列の最大数
		/// </summary>
		const int maxEffectNodeNum = 30;
		/// <summary>
		/// スキルジャンル数の最大数
		/// </summary>
		const int maxSkillGenreNum = 6;
		#endregion

		/// <summary>
		/// プロファイル
		/// </summary>
		[System.Serializable]
		public class Profile
		{
			public BiAttackData biAttack;	// 部位攻撃データ
			public HunterOption option;	// ハンターオプション
		}

		/// <summary>
		/// 心パターン
		/// </summary>
		public class HeartPattern
		{
			/// <summary>
			/// Any non-zero value counts as a drop when MakeDaggerCustomData converts it.
			/// </summary>
			public int isDrop;
		}

		static HunterData instance;

		/// <summary>
		/// Unlike HunterBaseData, no index is built here; GetProfile searches profiles linearly on
		/// each call.
		/// </summary>
		public static HunterData Instance
		{
			get
			{
				if (instance == null)
				{
					instance = LocalDatabase.CreateTable<HunterData>();
				}
				return instance;
			}
		}
		/// <summary>
		/// The next Instance access creates the table again.
		/// </summary>
		public static void ClearInstance()
		{
			instance = null;
		}

		// プロファイル
		public Profile[] profiles;
		// 武器ごとの詳細データ
		public SwordCustomData swordData;
		/// <summary>
		/// Each of these fields is filled only by its matching Make*CustomData method.
		/// </summary>
		public HammerCustomData hammerData;
		public DaggerCustomData daggerData;
		public CannonCustomData cannonData;
		public BowCustomData bowData;
		public RodCustomData rodData;
	}
}
