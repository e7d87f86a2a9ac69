/*
 * Routes battle affects, keyed by integer affect ID, to static handlers that either change a
 * hunter or monster at once or enqueue a battle command on the BattleMaster. The constructor fills
 * one table per target side, pairing each ID with a handler and an integer option that the handler
 * casts to a factor enum. The Dispatch overload picked by the target's static type runs shared
 * guards, then calls the handler with that option. Most handlers roll Judgment.DecideWithRoulette
 * unless forced, queue a command only when the target is responsible, and return the roll result.
 * Monster conditions also keep a per-factor counter that raises later resistance.
 */
using System.Collections.Generic;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle {
/// <summary>
/// Its only instance state is the two lookup tables built in the constructor. Every handler is
/// static and receives the BattleMaster, target and affect record as arguments, so a handler's
/// result depends only on those arguments and the table entry that selected it. Within this class
/// the tables are written only during construction and read afterwards.
/// </summary>
public class AffectDispatcher {
	//================================================================
	/// ハンター向けアフェクトハンドラデータ
	public class HunterAffectInfo
	{
		/// <summary>
		/// Per-ID constant passed to the handler as its optionParam argument. Handlers cast it to
		/// the enum they work on (ConditionFactor, BuffStatusFactor, MultiBuffFactor, EnchantFactor
		/// or ConditionFlagFactor), so the same number means different things depending on the
		/// handler it is paired with. Entries that leave it out get the int default of 0, which
		/// handlers such as the clear-all, heal and whole-set ones never read.
		/// </summary>
		public int optionParam;
		/// <summary>
		/// Invoked by Dispatch with the table's optionParam appended. Its boolean result goes
		/// straight back to Dispatch's caller, so it must report whether the affect took hold on
		/// the target.
		/// </summary>
		public HunterAffectHandler handler = null;
	}

	/// <summary>
	/// Hunter-side table from affect ID to handler and option, filled once in the constructor and
	/// read through GetHunterAffectInfo. Its IDs are independent of monsterHandlerDict, so one ID
	/// can select different behaviour per side: 9 is a good-condition extension for hunters but a
	/// plain condition (factor 4) for monsters.
	/// </summary>
	private Dictionary<int, HunterAffectInfo> hunterHandlerDict;

	//================================================================
	/// モンスター向けアフェクトハンドラデータ
	public class MonsterAffectInfo
	{
		/// <summary>
		/// Same role as the hunter option, but cast to Monster.ConditionFactor or
		/// Monster.BuffStatusFactor, whose numbering differs from the hunter enums for the same
		/// label.
		/// </summary>
		public int optionParam;
		/// <summary>
		/// Monster handlers get a Monster target, so they can read tolerance values and the
		/// monster's condition counters that hunter handlers have no access to.
		/// </summary>
		public MonsterAffectHandler handler = null;
	}

	/// <summary>
	/// Monster-side table read through GetMonsterAffectInfo. An ID present only in the hunter table
	/// (for example 222 or 121) makes the monster Dispatch return false.
	/// </summary>
	private Dictionary<int, MonsterAffectInfo> monsterHandlerDict;

	//================================================================
	public AffectDispatcher()
	{
		//================================================================
		hunterHandlerDict = new Dictionary<int, HunterAffectInfo>();

		// Dictionary.Add throws on a duplicate key, so each affect ID may be registered once per
		// table; a repeated ID makes construction fail instead of overwriting. Heal and
		// resurrection read their amounts from the affect record, so their optionParam of 0 is not
		// used as a factor.
		hunterHandlerDict.Add(2, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterHeal});					// 体力回復(回復量)
		hunterHandlerDict.Add(222, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterResurrection});		// 蘇生(蘇生残り秒数、体力)

		// These IDs go to AffectHunterConditionGood, which takes the shared hunter condition path
		// with isGood set to true. optionParam is the Hunter.ConditionFactor to apply, so several
		// entries with the same label (44 to 48, 54) still apply different factors; the number,
		// not the label, decides the effect.
		hunterHandlerDict.Add(119, new HunterAffectInfo(){optionParam = 20, handler = AffectHunterConditionGood});	// 容姿(延長時間)
		hunterHandlerDict.Add(120, new HunterAffectInfo(){optionParam = 21, handler = AffectHunterConditionGood});	// 筋力(延長時間)
		hunterHandlerDict.Add(213, new HunterAffectInfo(){optionParam = 36, handler = AffectHunterConditionGood});	// 琴線(延長時間)
		hunterHandlerDict.Add(268, new HunterAffectInfo(){optionParam = 22, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(302, new HunterAffectInfo(){optionParam = 54, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(278, new HunterAffectInfo(){optionParam = 44, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(279, new HunterAffectInfo(){optionParam = 45, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(280, new HunterAffectInfo(){optionParam = 46, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(281, new HunterAffectInfo(){optionParam = 47, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(282, new HunterAffectInfo(){optionParam = 48, handler = AffectHunterConditionGood});	// 加護(延長時間)
		hunterHandlerDict.Add(9, new HunterAffectInfo(){optionParam = 6, handler = AffectHunterConditionGood});		// 狂化(延長時間)

		// Harmful hunter conditions: AffectHunterCondition casts optionParam to
		// Hunter.ConditionFactor, so the option numbers follow that enum, not the affect IDs.
		// Affect 4 applies factor 1, and affect 19 skips to 17 because factor 16 belongs to affect
		// 270 further down.
		hunterHandlerDict.Add(4, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterCondition});			// 毒(判定率+、回復量、時間)
		hunterHandlerDict.Add(5, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterCondition});			// 暗黒(判定率+、回復量、時間)
		hunterHandlerDict.Add(6, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterCondition});			// 衰弱(判定率+、回復量、時間)
		hunterHandlerDict.Add(7, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterCondition});			// 畏怖(判定率+、回復量、時間)
		hunterHandlerDict.Add(8, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterCondition});			// 気絶(判定率+、回復量、時間)
		hunterHandlerDict.Add(10, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterCondition});			// 炎上(判定率+、回復量、時間)
		hunterHandlerDict.Add(11, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterCondition});			// 痺れ(判定率+、回復量、時間)
		hunterHandlerDict.Add(12, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterCondition});			// 凍結(判定率+、回復量、時間)
		hunterHandlerDict.Add(13, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterCondition});		// 拘束(判定率+、回復量、時間)
		hunterHandlerDict.Add(14, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterCondition});		// 石化(判定率+、回復量、時間)
		hunterHandlerDict.Add(15, new HunterAffectInfo(){optionParam = 12, handler = AffectHunterCondition});		// 熱暑(判定率+、回復量、時間)
		hunterHandlerDict.Add(16, new HunterAffectInfo(){optionParam = 13, handler = AffectHunterCondition});		// 極寒(判定率+、回復量、時間)
		hunterHandlerDict.Add(17, new HunterAffectInfo(){optionParam = 14, handler = AffectHunterCondition});		// 魅惑(判定率+、回復量、時間)
		hunterHandlerDict.Add(18, new HunterAffectInfo(){optionParam = 15, handler = AffectHunterCondition});		// 動揺(判定率+、回復量、時間)
		hunterHandlerDict.Add(19, new HunterAffectInfo(){optionParam = 17, handler = AffectHunterCondition}); 	// 錯乱(判定率+、回復量、時間)
		hunterHandlerDict.Add(20, new HunterAffectInfo(){optionParam = 18, handler = AffectHunterCondition}); 	// 振動(判定率+、回復量、時間)
		// 112 and 113 share factor 19 and one handler. AffectHunterRegeneration tells them apart
		// with affectId == 113, which keeps the stored value's sign, while 112 has its value
		// negated before the condition is applied.
		hunterHandlerDict.Add(112, new HunterAffectInfo(){optionParam = 19, handler = AffectHunterRegeneration}); 	// 再生(判定率+、回復量、時間)
		hunterHandlerDict.Add(113, new HunterAffectInfo(){optionParam = 19, handler = AffectHunterRegeneration}); 	// 再生(判定率+、回復量、時間)
		hunterHandlerDict.Add(169, new HunterAffectInfo(){optionParam = 25, handler = AffectHunterCondition}); 	// 邪毒(判定率+、回復量、時間)
		hunterHandlerDict.Add(171, new HunterAffectInfo(){optionParam = 26, handler = AffectHunterCondition}); 	// 襲撃(判定率+、回復量、時間)
		hunterHandlerDict.Add(187, new HunterAffectInfo(){optionParam = 27, handler = AffectHunterCondition}); 	// 泡沫(判定率+、回復量、時間)
		hunterHandlerDict.Add(189, new HunterAffectInfo(){optionParam = 28, handler = AffectHunterCondition}); 	// 睨視(判定率+、回復量、時間)
		hunterHandlerDict.Add(194, new HunterAffectInfo(){optionParam = 29, handler = AffectHunterCondition}); 	// 威圧(判定率+、回復量、時間)
		hunterHandlerDict.Add(202, new HunterAffectInfo(){optionParam = 33, handler = AffectHunterCondition}); 	// かまいたち(判定率+、回復量、時間)
		hunterHandlerDict.Add(198, new HunterAffectInfo(){optionParam = 31, handler = AffectHunterCondition}); 	// 瘴気(判定率+、回復量、時間)
		hunterHandlerDict.Add(204, new HunterAffectInfo(){optionParam = 34, handler = AffectHunterCondition}); 	// 凶刃(判定率+、回復量、時間)
		hunterHandlerDict.Add(200, new HunterAffectInfo(){optionParam = 32, handler = AffectHunterCondition}); 	// 腐食(判定率+、回復量、時間)
		hunterHandlerDict.Add(196, new HunterAffectInfo(){optionParam = 30, handler = AffectHunterCondition}); 	// 吐息(判定率+、回復量、時間)
		hunterHandlerDict.Add(212, new HunterAffectInfo(){optionParam = 35, handler = AffectHunterCondition}); 	// 鮮血(判定率+、回復量、時間)
		hunterHandlerDict.Add(214, new HunterAffectInfo(){optionParam = 37, handler = AffectHunterCondition}); 	// 滑落(判定率+、回復量、時間)
		hunterHandlerDict.Add(216, new HunterAffectInfo(){optionParam = 38, handler = AffectHunterCondition}); 	// 光波(判定率+、回復量、時間)
		hunterHandlerDict.Add(218, new HunterAffectInfo(){optionParam = 39, handler = AffectHunterCondition}); 	// 浄波(判定率+、回復量、時間)
		hunterHandlerDict.Add(220, new HunterAffectInfo(){optionParam = 40, handler = AffectHunterCondition}); 	// 拘束(判定率+、回復量、時間)
		hunterHandlerDict.Add(265, new HunterAffectInfo(){optionParam = 41, handler = AffectHunterCondition}); 	// 心壊(判定率+、回復量、時間)
		hunterHandlerDict.Add(270, new HunterAffectInfo(){optionParam = 16, handler = AffectHunterCondition});		// 疲労(判定率+、回復量、時間)
		hunterHandlerDict.Add(271, new HunterAffectInfo(){optionParam = 42, handler = AffectHunterCondition});		// 残光(判定率+、回復量、時間)
		hunterHandlerDict.Add(272, new HunterAffectInfo(){optionParam = 43, handler = AffectHunterCondition});		// 残光(判定率+、回復量、時間)
		hunterHandlerDict.Add(288, new HunterAffectInfo(){optionParam = 49, handler = AffectHunterCondition});		// 呪符(判定率+、回復量、時間)
		hunterHandlerDict.Add(289, new HunterAffectInfo(){optionParam = 50, handler = AffectHunterCondition});		// 死穢(判定率+、回復量、時間)
		hunterHandlerDict.Add(290, new HunterAffectInfo(){optionParam = 51, handler = AffectHunterCondition});		// 屍転(判定率+、回復量、時間)
		hunterHandlerDict.Add(298, new HunterAffectInfo(){optionParam = 52, handler = AffectHunterCondition});		// 蠱惑(判定率+、回復量、時間)
		hunterHandlerDict.Add(301, new HunterAffectInfo(){optionParam = 53, handler = AffectHunterCondition});		// シモン(判定率+、回復量、時間)

		// Extension IDs reach AffectHunterExtendCondition, which only lengthens a factor already
		// active on the target. The options are Hunter.ConditionFactor values, so a number here
		// names the same factor as in the block above: factor 1 is applied by affect 4 and
		// extended by affect 96.
		hunterHandlerDict.Add(96, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterExtendCondition});	// 出血(時間(秒数))
		hunterHandlerDict.Add(97, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterExtendCondition});	// 闇出血(時間(秒数))
		hunterHandlerDict.Add(98, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterExtendCondition});	// 幻惑(時間(秒数))
		hunterHandlerDict.Add(291, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterExtendCondition});	// 瘴気(時間(秒数))
		hunterHandlerDict.Add(292, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterExtendCondition});	// かまいたち(時間(秒数))
		hunterHandlerDict.Add(293, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterExtendCondition});	// 暈し(時間(秒数))
		hunterHandlerDict.Add(294, new HunterAffectInfo(){optionParam = 18, handler = AffectHunterExtendCondition});	// 糸目(時間(秒数))
		hunterHandlerDict.Add(295, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterExtendCondition});	// 畏怖(時間(秒数))
		hunterHandlerDict.Add(297, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterExtendCondition});	// 衰弱(時間(秒数))

		// Single-factor clears: the option names the Hunter.ConditionFactor to remove, matching
		// the numbers used when applying. Affect 160 clears factor 5, the factor that affect 8
		// applies, and affect 75 clears factor 12 even though its ID sits outside this ID range.
		hunterHandlerDict.Add(156, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterClearCondition});	// 出血(状態枠)
		hunterHandlerDict.Add(157, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterClearCondition});	// 闇出血(状態枠)
		hunterHandlerDict.Add(158, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterClearCondition});	// 衰弱(状態枠)
		hunterHandlerDict.Add(159, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterClearCondition});	// 畏怖(状態枠)
		hunterHandlerDict.Add(160, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterClearCondition});	// 気絶(状態枠)
		hunterHandlerDict.Add(161, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterClearCondition});	// 炎上(状態枠)	
		hunterHandlerDict.Add(162, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterClearCondition});	// 痺れ(状態枠)
		hunterHandlerDict.Add(163, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterClearCondition});	// 凍結(状態枠)
		hunterHandlerDict.Add(164, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterClearCondition});	// 拘束(状態枠)
		hunterHandlerDict.Add(165, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterClearCondition});	// 石化(状態枠)
		hunterHandlerDict.Add(75, new HunterAffectInfo(){optionParam = 12, handler = AffectHunterClearCondition});	// 熱暑(状態枠)
		hunterHandlerDict.Add(166, new HunterAffectInfo(){optionParam = 13, handler = AffectHunterClearCondition});	// 極寒(状態枠)
		hunterHandlerDict.Add(167, new HunterAffectInfo(){optionParam = 17, handler = AffectHunterClearCondition});	// 錯乱(状態枠)
		hunterHandlerDict.Add(168, new HunterAffectInfo(){optionParam = 18, handler = AffectHunterClearCondition});	// 振動(状態枠)
		hunterHandlerDict.Add(170, new HunterAffectInfo(){optionParam = 25, handler = AffectHunterClearCondition});	// 邪毒(状態枠)
		hunterHandlerDict.Add(172, new HunterAffectInfo(){optionParam = 26, handler = AffectHunterClearCondition});	// 襲撃(状態枠)
		hunterHandlerDict.Add(188, new HunterAffectInfo(){optionParam = 27, handler = AffectHunterClearCondition});	// 泡沫(状態枠)
		hunterHandlerDict.Add(190, new HunterAffectInfo(){optionParam = 28, handler = AffectHunterClearCondition});	// 睨視(状態枠)
		hunterHandlerDict.Add(195, new HunterAffectInfo(){optionParam = 29, handler = AffectHunterClearCondition});	// 威圧(状態枠)
		hunterHandlerDict.Add(203, new HunterAffectInfo(){optionParam = 33, handler = AffectHunterClearCondition});	// かまいたち(状態枠)
		hunterHandlerDict.Add(199, new HunterAffectInfo(){optionParam = 31, handler = AffectHunterClearCondition});	// 瘴気(状態枠)
		hunterHandlerDict.Add(205, new HunterAffectInfo(){optionParam = 34, handler = AffectHunterClearCondition});	// 凶刃(状態枠)
		hunterHandlerDict.Add(201, new HunterAffectInfo(){optionParam = 32, handler = AffectHunterClearCondition});	// 腐食(状態枠)
		hunterHandlerDict.Add(197, new HunterAffectInfo(){optionParam = 30, handler = AffectHunterClearCondition});	// 吐息(状態枠)
		hunterHandlerDict.Add(215, new HunterAffectInfo(){optionParam = 37, handler = AffectHunterClearCondition});	// 鮮血(状態枠)
		hunterHandlerDict.Add(217, new HunterAffectInfo(){optionParam = 38, handler = AffectHunterClearCondition});	// 滑落(状態枠)
		hunterHandlerDict.Add(219, new HunterAffectInfo(){optionParam = 39, handler = AffectHunterClearCondition});	// 光波(状態枠)
		hunterHandlerDict.Add(221, new HunterAffectInfo(){optionParam = 40, handler = AffectHunterClearCondition});	// 浄波(状態枠)

		// The clear-all handler sets IsAllFactor on its command, so this entry leaves optionParam
		// at 0 and the handler never reads it.
		hunterHandlerDict.Add(88, new HunterAffectInfo(){handler = AffectHunterClearConditionAll});			// 妙薬(薬草系)

		// Flag entries cast optionParam to Hunter.ConditionFlagFactor. 192 and 266 set flag
		// factors 1 and 2; 193 uses the separate clear handler with factor 1, so setting and
		// clearing that flag share one number.
		hunterHandlerDict.Add(192, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterConditionFlag});									// 光壁(操作時間ゼロ化耐性)
		hunterHandlerDict.Add(266, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterConditionFlag});									// 黒壁(操作時間ゼロ化耐性)
		hunterHandlerDict.Add(193, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterClearConditionFlag});								// 光壁(操作時間ゼロ化耐性)解除

		// Buff pairs share one Hunter.BuffStatusFactor; the odd ID goes to the Up handler and the
		// even ID to the Down handler. The Down handler negates the value and passes false as the
		// direction, so direction comes from the handler choice, not from optionParam.
		hunterHandlerDict.Add(23, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterBuffStatusUp});			// 変身(攻防上昇)
		hunterHandlerDict.Add(24, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterBuffStatusDown});			// 退化(攻防下降)
		hunterHandlerDict.Add(25, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterBuffStatusUp});			// 超変身(攻上昇)
		hunterHandlerDict.Add(26, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterBuffStatusDown});			// 超退化(攻下降)
		hunterHandlerDict.Add(27, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterBuffStatusUp});			// 塗変身(防上昇)
		hunterHandlerDict.Add(28, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterBuffStatusDown});			// 塗退化(防下降)
		hunterHandlerDict.Add(29, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterBuffStatusUp});			// 魔変身()
		hunterHandlerDict.Add(30, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterBuffStatusDown});			// 魔化()
		hunterHandlerDict.Add(31, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterBuffStatusUp});			// 鎧変身()
		hunterHandlerDict.Add(32, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterBuffStatusDown});			// 鎧退化()
		hunterHandlerDict.Add(33, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterBuffStatusUp});			// 力変身()
		hunterHandlerDict.Add(34, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterBuffStatusDown});			// 力変退化()
		hunterHandlerDict.Add(35, new HunterAffectInfo(){optionParam = 6, handler = AffectHunterBuffStatusUp});			// 剛変身(斬撃攻撃力上昇)
		hunterHandlerDict.Add(36, new HunterAffectInfo(){optionParam = 6, handler = AffectHunterBuffStatusDown});			// 剛退化(斬撃攻撃力下降)
		hunterHandlerDict.Add(37, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterBuffStatusUp});			// 影変身()
		hunterHandlerDict.Add(38, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterBuffStatusDown});			// 影退化()
		hunterHandlerDict.Add(39, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterBuffStatusUp});			// 闇変身(打撃攻撃力上昇)
		hunterHandlerDict.Add(40, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterBuffStatusDown});			// 闇退化(打撃攻撃力下降)
		hunterHandlerDict.Add(41, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterBuffStatusUp});			// 持変身(斬撃耐性上昇)
		hunterHandlerDict.Add(42, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterBuffStatusDown});			// 持退化(斬撃耐性下降)
		hunterHandlerDict.Add(43, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterBuffStatusUp});			// 幻変身(打撃耐性上昇)
		hunterHandlerDict.Add(44, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterBuffStatusDown});			// 幻退化(打撃耐性下降)
		hunterHandlerDict.Add(45, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterBuffStatusUp});			// 守変身(魔法耐性上昇)
		hunterHandlerDict.Add(46, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterBuffStatusDown});			// 守退化(魔法耐性下降)
		hunterHandlerDict.Add(47, new HunterAffectInfo(){optionParam = 12, handler = AffectHunterBuffStatusUp});			// 遁変身(回避力上昇)
		hunterHandlerDict.Add(48, new HunterAffectInfo(){optionParam = 12, handler = AffectHunterBuffStatusDown});			// 遁退化(回避力下降)
		hunterHandlerDict.Add(49, new HunterAffectInfo(){optionParam = 13, handler = AffectHunterBuffStatusUp});			// 回変身(行動速度上昇)
		hunterHandlerDict.Add(50, new HunterAffectInfo(){optionParam = 13, handler = AffectHunterBuffStatusDown});			// 回退化(行動速度下降)
		hunterHandlerDict.Add(51, new HunterAffectInfo(){optionParam = 14, handler = AffectHunterBuffStatusUp});			// 雷変身()
		hunterHandlerDict.Add(52, new HunterAffectInfo(){optionParam = 14, handler = AffectHunterBuffStatusDown});			// 雷退化()

		// Whole-set buff and tolerance changes ignore optionParam; each enqueues one command that
		// covers every factor of its kind, with Down variants negating the value as the
		// single-factor ones do.
		hunterHandlerDict.Add(133, new HunterAffectInfo(){handler = AffectHunterBuffPowerUpAll});                    // 全般変身(攻防向上)
		hunterHandlerDict.Add(134, new HunterAffectInfo(){handler = AffectHunterBuffPowerDownAll});                  // 全般退化(攻防低下)
		hunterHandlerDict.Add(135, new HunterAffectInfo(){handler = AffectHunterBuffToleranceUpAll});                // 全般変換(状態異常耐性向上)
		hunterHandlerDict.Add(136, new HunterAffectInfo(){handler = AffectHunterBuffToleranceDownAll});              // 全般退換(状態異常耐性低下)

		// 89 clears every raised buff and 90 every lowered one; the handler choice decides whether
		// the command gets IsAllUpFactor or IsAllDownFactor.
		hunterHandlerDict.Add(89, new HunterAffectInfo(){handler = AffectHunterClearBuffStatusUpAll});               // 全般戻し(状態異常耐性向上)
		hunterHandlerDict.Add(90, new HunterAffectInfo(){handler = AffectHunterClearBuffStatusDownAll});             // 全般戻換(状態異常耐性低下)

		// Aura IDs go to AffectHunterAura, which makes the same call as the good-condition
		// handler: optionParam is a Hunter.ConditionFactor applied with isGood true.
		hunterHandlerDict.Add(125, new HunterAffectInfo(){optionParam = 23, handler = AffectHunterAura});			// 樹海(樹海の加護の残り時間を...)
		hunterHandlerDict.Add(126, new HunterAffectInfo(){optionParam = 24, handler = AffectHunterAura});			// 砂塵(砂塵の加護の残り時間を...)

		// optionParam is cast to Hunter.MultiBuffFactor; the ten entries use 0 to 9 in ID order.
		hunterHandlerDict.Add(177, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterMultiBuffUp});		// 攻印(u-攻にする人数上限)
		hunterHandlerDict.Add(178, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterMultiBuffUp});		// 防印(u-防にする人数上限)
		hunterHandlerDict.Add(179, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterMultiBuffUp});		// 斬印(u-斬啓にする人数上限)
		hunterHandlerDict.Add(180, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterMultiBuffUp});		// 打印(u-打啓にする人数上限)
		hunterHandlerDict.Add(181, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterMultiBuffUp});		// 魔印(u-魔啓にする人数上限)
		hunterHandlerDict.Add(182, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterMultiBuffUp});		// 守印(u-銘啓にする人数上限)
		hunterHandlerDict.Add(183, new HunterAffectInfo(){optionParam = 6, handler = AffectHunterMultiBuffUp});		// 遁印(き矢避にする人数上限)
		hunterHandlerDict.Add(184, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterMultiBuffUp});		// 回印(u-速にする人数上限)
		hunterHandlerDict.Add(185, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterMultiBuffUp});		// 斬変身(u-斬する人数上限)
		hunterHandlerDict.Add(186, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterMultiBuffUp});		// 打変身(u-打する人数上限)

		// optionParam is cast to Hunter.EnchantFactor, 0 to 17. The handler also copies the
		// affect's affectOption into the command as LimitValue, so enchant records need that field
		// filled.
		hunterHandlerDict.Add(137, new HunterAffectInfo(){optionParam = 0, handler = AffectHunterEnchantUp});			// 攻付与(エンチャ使用)
		hunterHandlerDict.Add(138, new HunterAffectInfo(){optionParam = 1, handler = AffectHunterEnchantUp});			// 防付与(エンチャ使用)
		hunterHandlerDict.Add(139, new HunterAffectInfo(){optionParam = 2, handler = AffectHunterEnchantUp});			// 斬付与(エンチャ使用)
		hunterHandlerDict.Add(140, new HunterAffectInfo(){optionParam = 3, handler = AffectHunterEnchantUp});			// 打付与(エンチャ使用)
		hunterHandlerDict.Add(141, new HunterAffectInfo(){optionParam = 4, handler = AffectHunterEnchantUp});			// 魔付与(エンチャ使用)
		hunterHandlerDict.Add(142, new HunterAffectInfo(){optionParam = 5, handler = AffectHunterEnchantUp});			// 守付与(エンチャ使用)
		hunterHandlerDict.Add(143, new HunterAffectInfo(){optionParam = 6, handler = AffectHunterEnchantUp});			// 回付与(エンチャ使用)
		hunterHandlerDict.Add(144, new HunterAffectInfo(){optionParam = 7, handler = AffectHunterEnchantUp});			// 熱付与(エンチャ使用)
		hunterHandlerDict.Add(145, new HunterAffectInfo(){optionParam = 8, handler = AffectHunterEnchantUp});			// 冷付与(エンチャ使用)
		hunterHandlerDict.Add(146, new HunterAffectInfo(){optionParam = 9, handler = AffectHunterEnchantUp});			// 衝付与(エンチャ使用)
		hunterHandlerDict.Add(147, new HunterAffectInfo(){optionParam = 10, handler = AffectHunterEnchantUp});		    // 呪付与(エンチャ使用)
		hunterHandlerDict.Add(148, new HunterAffectInfo(){optionParam = 11, handler = AffectHunterEnchantUp});		    // 闇付与(エンチャ使用)
		hunterHandlerDict.Add(151, new HunterAffectInfo(){optionParam = 12, handler = AffectHunterEnchantUp});			// 叩付与(エンチャ使用)
		hunterHandlerDict.Add(152, new HunterAffectInfo(){optionParam = 13, handler = AffectHunterEnchantUp});			// 麻付与(エンチャ使用)
		hunterHandlerDict.Add(153, new HunterAffectInfo(){optionParam = 14, handler = AffectHunterEnchantUp});			// 毒付与(エンチャ使用)
		hunterHandlerDict.Add(154, new HunterAffectInfo(){optionParam = 15, handler = AffectHunterEnchantUp});			// 睡付与(エンチャ使用)
		hunterHandlerDict.Add(155, new HunterAffectInfo(){optionParam = 16, handler = AffectHunterEnchantUp});			// 錯付与(エンチャ使用)
		hunterHandlerDict.Add(191, new HunterAffectInfo(){optionParam = 17, handler = AffectHunterEnchantUp});			// 剛付与(エンチャ使用)

		// Both whole-set enchant handlers enqueue commands without a factor, so the default
		// optionParam of 0 here has no effect on the command.
		hunterHandlerDict.Add(149, new HunterAffectInfo(){handler = AffectHunterEnchantPowerUpAll});				// 全般威光(攻防エンチャ使用)
		hunterHandlerDict.Add(150, new HunterAffectInfo(){handler = AffectHunterEnchantToleranceUpAll});			// 全般神光(状態異常エンチャ使用)

		// Combo and gear changes act on the shared Judgment combo counters; their handlers never
		// read the target hunter, and they queue only when MonsterCommon is responsible.
		hunterHandlerDict.Add(110, new HunterAffectInfo(){handler = AffectHunterComboUp});				        	// 連輪(コンボ数)
		hunterHandlerDict.Add(95, new HunterAffectInfo(){handler = AffectHunterGearUp});							// 輪転(ギアリング上昇)

		// 121 and 122 change life immediately through BattleMaster's judge methods instead of
		// through a queued command, so they take effect whether or not the target is responsible.
		hunterHandlerDict.Add(121, new HunterAffectInfo(){handler = AffectHunterDamage});							// ３割削り
		hunterHandlerDict.Add(122, new HunterAffectInfo(){handler = AffectHunterSetLife});							// 万能薬

		// 123 and 124 share one handler, which passes isRate true only for affectId 124; the two
		// entries differ only in that flag.
		hunterHandlerDict.Add(123, new HunterAffectInfo(){handler = AffectHunterGearBurstCharge});					// ０．３ゲージ
		hunterHandlerDict.Add(124, new HunterAffectInfo(){handler = AffectHunterGearBurstCharge});					// ３割ゲージ

		//================================================================
		monsterHandlerDict = new Dictionary<int, MonsterAffectInfo>();

		// Monster table: many IDs repeat hunter IDs for the same label, but optionParam follows
		// Monster.ConditionFactor or Monster.BuffStatusFactor, so factor numbers differ between
		// sides; poison is factor 1 for hunters and 0 for monsters.
		monsterHandlerDict.Add(2, new MonsterAffectInfo(){optionParam = 0, handler = AffectMonsterHeal});				// 体力回復(回復量)

		// Poison, blind, weak, stun, sleep, flames, freeze, bind and shock each have a wrapper
		// that adds a hunter affecter's gear-potential bonus to the success rate before entering
		// the shared monster condition path.
		monsterHandlerDict.Add(4, new MonsterAffectInfo(){optionParam = 0, handler = AffectMonsterPoison});			// 毒(判定率+、回復量、時間)
		monsterHandlerDict.Add(5, new MonsterAffectInfo(){optionParam = 1, handler = AffectMonsterBlind});			// 暗黒(判定率+、回復量、時間)
		monsterHandlerDict.Add(6, new MonsterAffectInfo(){optionParam = 2, handler = AffectMonsterWeak});			// 衰弱(判定率+、回復量、時間)
		monsterHandlerDict.Add(21, new MonsterAffectInfo(){optionParam = 3, handler = AffectMonsterCondition});		// 激昂(判定率+、回復量、時間)
		monsterHandlerDict.Add(9, new MonsterAffectInfo(){optionParam = 4, handler = AffectMonsterCondition});		// 極毒(判定率+、回復量、時間)
		monsterHandlerDict.Add(22, new MonsterAffectInfo(){optionParam = 5, handler = AffectMonsterCondition});		// 非道(判定率+、回復量、時間)
		monsterHandlerDict.Add(91, new MonsterAffectInfo(){optionParam = 6, handler = AffectMonsterCondition});		// 地獄(判定率+、回復量、時間)
		monsterHandlerDict.Add(10, new MonsterAffectInfo(){optionParam = 7, handler = AffectMonsterStun});			// 気絶(判定率+、回復量、時間)
		monsterHandlerDict.Add(11, new MonsterAffectInfo(){optionParam = 8, handler = AffectMonsterSleep});			// 睡眠(判定率+、回復量、時間)
		monsterHandlerDict.Add(12, new MonsterAffectInfo(){optionParam = 9, handler = AffectMonsterFlames});			// 炎上(判定率+、回復量、時間)
		monsterHandlerDict.Add(13, new MonsterAffectInfo(){optionParam = 10, handler = AffectMonsterFreeze});			// 凍結(判定率+、回復量、時間)
		monsterHandlerDict.Add(14, new MonsterAffectInfo(){optionParam = 11, handler = AffectMonsterBind});			// 拘束(判定率+、回復量、時間)
		monsterHandlerDict.Add(20, new MonsterAffectInfo(){optionParam = 12, handler = AffectMonsterShock});			// 振動(判定率+、回復量、時間)
		// As on the hunter side, 112 and 113 share factor 13 and are told apart by affectId inside
		// AffectMonsterRegeneration.
		monsterHandlerDict.Add(112, new MonsterAffectInfo(){optionParam = 13, handler = AffectMonsterRegeneration});	// 再生(判定率+、回復量、時間)
		monsterHandlerDict.Add(113, new MonsterAffectInfo(){optionParam = 13, handler = AffectMonsterRegeneration});	// 再生(判定率+、回復量、時間)
		monsterHandlerDict.Add(114, new MonsterAffectInfo(){optionParam = 14, handler = AffectMonsterCondition});		// 灼刃(判定率+、回復量、時間)
		monsterHandlerDict.Add(115, new MonsterAffectInfo(){optionParam = 15, handler = AffectMonsterCondition});		// 氷刃(判定率+、回復量、時間)
		monsterHandlerDict.Add(116, new MonsterAffectInfo(){optionParam = 16, handler = AffectMonsterCondition});		// 縛刃(判定率+、回復量、時間)
		monsterHandlerDict.Add(265, new MonsterAffectInfo(){optionParam = 17, handler = AffectMonsterCondition});		// 祟り(判定率+、回復量、時間)
		monsterHandlerDict.Add(271, new MonsterAffectInfo(){optionParam = 18, handler = AffectMonsterCondition});		// 邪毒(判定率+、回復量、時間)
		monsterHandlerDict.Add(272, new MonsterAffectInfo(){optionParam = 19, handler = AffectMonsterCondition});		// 増進(判定率+、回復量、時間)
		monsterHandlerDict.Add(198, new MonsterAffectInfo(){optionParam = 20, handler = AffectMonsterCondition});		// 加護(判定率+、回復量、時間)
		monsterHandlerDict.Add(189, new MonsterAffectInfo(){optionParam = 21, handler = AffectMonsterCondition});		// 睨視(判定率+、回復量、時間)
		monsterHandlerDict.Add(216, new MonsterAffectInfo(){optionParam = 22, handler = AffectMonsterCondition});		// 光波(判定率+、回復量、時間)
		// Options 92 and 93 continue the Monster.ConditionFactor numbering past the values used by
		// the auras and replacement conditions below.
		monsterHandlerDict.Add(194, new MonsterAffectInfo(){optionParam = 92, handler = AffectMonsterCondition});	// 威圧(判定率+、回復量、時間)
		monsterHandlerDict.Add(220, new MonsterAffectInfo(){optionParam = 93, handler = AffectMonsterCondition});	// 拘束(判定率+、回復量、時間)

		// Monster extensions only lengthen an active factor. 296 and 297 share a label but extend
		// factors 5 and 2, which are different Monster.ConditionFactor values.
		monsterHandlerDict.Add(96, new MonsterAffectInfo(){optionParam = 0, handler = AffectMonsterExtendCondition});	// 出血(時間(秒数))
		monsterHandlerDict.Add(97, new MonsterAffectInfo(){optionParam = 1, handler = AffectMonsterExtendCondition});	// 闇出血(時間(秒数))
		monsterHandlerDict.Add(98, new MonsterAffectInfo(){optionParam = 8, handler = AffectMonsterExtendCondition});	// 幻惑(時間(秒数))
		monsterHandlerDict.Add(291, new MonsterAffectInfo(){optionParam = 9, handler = AffectMonsterExtendCondition});	// 瘴気(時間(秒数))
		monsterHandlerDict.Add(292, new MonsterAffectInfo(){optionParam = 10, handler = AffectMonsterExtendCondition});	// かまいたち(時間(秒数))
		monsterHandlerDict.Add(293, new MonsterAffectInfo(){optionParam = 11, handler = AffectMonsterExtendCondition});	// 暈し(時間(秒数))
		monsterHandlerDict.Add(294, new MonsterAffectInfo(){optionParam = 12, handler = AffectMonsterExtendCondition});	// 糸目(時間(秒数))
		monsterHandlerDict.Add(295, new MonsterAffectInfo(){optionParam = 7, handler = AffectMonsterExtendCondition});	// 畏怖(時間(秒数))
		monsterHandlerDict.Add(296, new MonsterAffectInfo(){optionParam = 5, handler = AffectMonsterExtendCondition});	// 衰弱(時間(秒数))
		monsterHandlerDict.Add(297, new MonsterAffectInfo(){optionParam = 2, handler = AffectMonsterExtendCondition});	// 衰弱(時間(秒数))

		// 111 clears factor 3 only; it is the one single-factor monster clear outside the aura
		// clears below.
		monsterHandlerDict.Add(111, new MonsterAffectInfo(){optionParam = 3, handler = AffectMonsterClearCondition});	// 出血(状態枠)

		monsterHandlerDict.Add(88, new MonsterAffectInfo(){handler = AffectMonsterClearConditionAll});			// 妙薬(薬草系)

		// Monster buff pairs mirror the hunter layout, but from factor 4 onward the IDs differ
		// from the hunter table (53/54 here against 31/32 there) while keeping the same factor
		// numbers.
		monsterHandlerDict.Add(23, new MonsterAffectInfo(){optionParam = 0, handler = AffectMonsterBuffStatusUp});				// 変身(攻防上昇)
		monsterHandlerDict.Add(24, new MonsterAffectInfo(){optionParam = 0, handler = AffectMonsterBuffStatusDown});				// 退化(攻防下降)
		monsterHandlerDict.Add(25, new MonsterAffectInfo(){optionParam = 1, handler = AffectMonsterBuffStatusUp});				// 超変身(攻上昇)
		monsterHandlerDict.Add(26, new MonsterAffectInfo(){optionParam = 1, handler = AffectMonsterBuffStatusDown});			// 超退化(攻下降)
		monsterHandlerDict.Add(27, new MonsterAffectInfo(){optionParam = 2, handler = AffectMonsterBuffStatusUp});			// 塗変身(防上昇)
		monsterHandlerDict.Add(28, new MonsterAffectInfo(){optionParam = 2, handler = AffectMonsterBuffStatusDown});				// 塗退化(防下降)
		monsterHandlerDict.Add(29, new MonsterAffectInfo(){optionParam = 3, handler = AffectMonsterBuffStatusUp});				// 魔変身()
		monsterHandlerDict.Add(30, new MonsterAffectInfo(){optionParam = 3, handler = AffectMonsterBuffStatusDown});				// 魔化()
		monsterHandlerDict.Add(53, new MonsterAffectInfo(){optionParam = 4, handler = AffectMonsterBuffStatusUp});				// 鎧変身()
		monsterHandlerDict.Add(54, new MonsterAffectInfo(){optionParam = 4, handler = AffectMonsterBuffStatusDown});				// 鎧退化()
		monsterHandlerDict.Add(55, new MonsterAffectInfo(){optionParam = 5, handler = AffectMonsterBuffStatusUp});			// 力変身()
		monsterHandlerDict.Add(56, new MonsterAffectInfo(){optionParam = 5, handler = AffectMonsterBuffStatusDown});			// 力変退化()
		monsterHandlerDict.Add(93, new MonsterAffectInfo(){optionParam = 6, handler = AffectMonsterBuffStatusUp});				// 剛変身(斬撃攻撃力上昇)
		monsterHandlerDict.Add(94, new MonsterAffectInfo(){optionParam = 6, handler = AffectMonsterBuffStatusDown});			// 剛退化(斬撃攻撃力下降)
		monsterHandlerDict.Add(57, new MonsterAffectInfo(){optionParam = 7, handler = AffectMonsterBuffStatusUp});			// 影変身()
		monsterHandlerDict.Add(58, new MonsterAffectInfo(){optionParam = 7, handler = AffectMonsterBuffStatusDown});			// 影退化()
		monsterHandlerDict.Add(59, new MonsterAffectInfo(){optionParam = 8, handler = AffectMonsterBuffStatusUp});			// 闇変身(打撃攻撃力上昇)
		monsterHandlerDict.Add(60, new MonsterAffectInfo(){optionParam = 8, handler = AffectMonsterBuffStatusDown});			// 闇退化(打撃攻撃力下降)
		monsterHandlerDict.Add(61, new MonsterAffectInfo(){optionParam = 9, handler = AffectMonsterBuffStatusUp});			// 持変身(斬撃耐性上昇)
		monsterHandlerDict.Add(62, new MonsterAffectInfo(){optionParam = 9, handler = AffectMonsterBuffStatusDown});				// 持退化(斬撃耐性下降)
		monsterHandlerDict.Add(63, new MonsterAffectInfo(){optionParam = 10, handler = AffectMonsterBuffStatusUp});			// 幻変身(打撃耐性上昇)
		monsterHandlerDict.Add(64, new MonsterAffectInfo(){optionParam = 10, handler = AffectMonsterBuffStatusDown});			// 幻退化(打撃耐性下降)
		monsterHandlerDict.Add(65, new MonsterAffectInfo(){optionParam = 11, handler = AffectMonsterBuffStatusUp});			// 守変身(魔法耐性上昇)
		monsterHandlerDict.Add(66, new MonsterAffectInfo(){optionParam = 11, handler = AffectMonsterBuffStatusDown});			// 守退化(魔法耐性下降)
		monsterHandlerDict.Add(67, new MonsterAffectInfo(){optionParam = 12, handler = AffectMonsterBuffStatusUp});				// 遁変身(回避力上昇)
		monsterHandlerDict.Add(68, new MonsterAffectInfo(){optionParam = 12, handler = AffectMonsterBuffStatusDown});			// 遁退化(回避力下降)
		monsterHandlerDict.Add(69, new MonsterAffectInfo(){optionParam = 13, handler = AffectMonsterBuffStatusUp});			// 回変身(行動速度上昇)
		monsterHandlerDict.Add(70, new MonsterAffectInfo(){optionParam = 13, handler = AffectMonsterBuffStatusDown});			// 回退化(行動速度下降)
		monsterHandlerDict.Add(71, new MonsterAffectInfo(){optionParam = 14, handler = AffectMonsterBuffStatusUp});			// 雷変身()
		monsterHandlerDict.Add(72, new MonsterAffectInfo(){optionParam = 14, handler = AffectMonsterBuffStatusDown});			// 雷退化()
		// Factor 15 appears only in the monster buff table; hunter buff entries stop at 14.
		monsterHandlerDict.Add(73, new MonsterAffectInfo(){optionParam = 15, handler = AffectMonsterBuffStatusUp});			// 色変身(ブレイク状態異常耐性)
		monsterHandlerDict.Add(74, new MonsterAffectInfo(){optionParam = 15, handler = AffectMonsterBuffStatusDown});			// 色退化(ブレイク状態異常耐性)

		// Unlike the hunter table, these two IDs reach the monster clear-all-buff handlers; 89
		// clears raised buffs, 90 lowered ones.
		monsterHandlerDict.Add(89, new MonsterAffectInfo(){handler = AffectMonsterClearBuffStatusUpAll});			// 全般変身(攻防上昇)
		monsterHandlerDict.Add(90, new MonsterAffectInfo(){handler = AffectMonsterClearBuffStatusDownAll});			// 全般退化(攻防下降)

		// Each aura factor here has a matching clear entry in the next block with the same
		// optionParam, for example 76 sets factor 29 and 80 clears it, so the pair always names
		// the same Monster.ConditionFactor.
		monsterHandlerDict.Add(76, new MonsterAffectInfo(){optionParam = 29, handler = AffectMonsterAura});		// 樹海(樹海の加護の残り時間を...)
		monsterHandlerDict.Add(77, new MonsterAffectInfo(){optionParam = 30, handler = AffectMonsterAura});		// 砂塵(砂塵の加護の残り時間を...)
		monsterHandlerDict.Add(78, new MonsterAffectInfo(){optionParam = 31, handler = AffectMonsterAura});		// 永久(死の舞踏の残り時間を...)
		monsterHandlerDict.Add(79, new MonsterAffectInfo(){optionParam = 32, handler = AffectMonsterAura});		// 暴君(絶対の構えの残り時間を...)
		monsterHandlerDict.Add(267, new MonsterAffectInfo(){optionParam = 40, handler = AffectMonsterAura});		// 祟り(祟りの加護の残り時間を...)
		monsterHandlerDict.Add(299, new MonsterAffectInfo(){optionParam = 91, handler = AffectMonsterAura});		// 地獄(地獄の加護の残り時間を...)
		monsterHandlerDict.Add(273, new MonsterAffectInfo(){optionParam = 44, handler = AffectMonsterAura});		// 加護(加護の残り時間を...)
		monsterHandlerDict.Add(274, new MonsterAffectInfo(){optionParam = 45, handler = AffectMonsterAura});		// 加護(加護の残り時間を...)
		monsterHandlerDict.Add(275, new MonsterAffectInfo(){optionParam = 46, handler = AffectMonsterAura});		// 加護(加護の残り時間を...)
		monsterHandlerDict.Add(276, new MonsterAffectInfo(){optionParam = 47, handler = AffectMonsterAura});		// 加護(加護の残り時間を...)
		monsterHandlerDict.Add(277, new MonsterAffectInfo(){optionParam = 48, handler = AffectMonsterAura});		// 加護(加護の残り時間を...)
		monsterHandlerDict.Add(101, new MonsterAffectInfo(){optionParam = 33, handler = AffectMonsterAura});		// 寿ぎ(寿ぎの加護の残り時間を...)
		monsterHandlerDict.Add(102, new MonsterAffectInfo(){optionParam = 34, handler = AffectMonsterAura});		// 冥加(冥加の残り時間を...)
		monsterHandlerDict.Add(103, new MonsterAffectInfo(){optionParam = 35, handler = AffectMonsterAura}); 		// 心臓(剛健の加護の残り時間を...)
		monsterHandlerDict.Add(104, new MonsterAffectInfo(){optionParam = 36, handler = AffectMonsterAura}); 		// 四肢(斬劇の残り時間を...)
		monsterHandlerDict.Add(117, new MonsterAffectInfo(){optionParam = 37, handler = AffectMonsterAura}); 		// 百戦(剛撃の残り時間を...)
		monsterHandlerDict.Add(173, new MonsterAffectInfo(){optionParam = 38, handler = AffectMonsterAura}); 		// 湖畔(彷徨う亡霊の残り時間を...)
		monsterHandlerDict.Add(175, new MonsterAffectInfo(){optionParam = 39, handler = AffectMonsterAura}); 		// 眼球(転がる眼球の残り時間を...)
		monsterHandlerDict.Add(206, new MonsterAffectInfo(){optionParam = 41, handler = AffectMonsterAura}); 		// 食虫(荒れ狂う口の残り時間を...)
		monsterHandlerDict.Add(208, new MonsterAffectInfo(){optionParam = 42, handler = AffectMonsterAura}); 		// 勢爪(荒ぶる爪の残り時間を...)
		monsterHandlerDict.Add(210, new MonsterAffectInfo(){optionParam = 43, handler = AffectMonsterAura}); 		// 武尻(蠢く尻尾の残り時間を...)

		// Aura clears reuse the aura factor numbers so that AffectMonsterClearCondition removes
		// exactly the factor the matching aura sets; adding a new aura means adding a clear with
		// the same option.
		monsterHandlerDict.Add(80, new MonsterAffectInfo(){optionParam = 29, handler = AffectMonsterClearCondition});		// 妙薬(樹海の加護の残り時間をゼロ)
		monsterHandlerDict.Add(81, new MonsterAffectInfo(){optionParam = 30, handler = AffectMonsterClearCondition});		// 妙薬(砂塵の加護の残り時間をゼロ)
		monsterHandlerDict.Add(82, new MonsterAffectInfo(){optionParam = 31, handler = AffectMonsterClearCondition});		// 妙薬(死の舞踏の残り時間をゼロ)
		monsterHandlerDict.Add(83, new MonsterAffectInfo(){optionParam = 32, handler = AffectMonsterClearCondition});		// 妙薬(絶対の構えの残り時間をゼロ)
		monsterHandlerDict.Add(269, new MonsterAffectInfo(){optionParam = 40, handler = AffectMonsterClearCondition});		// 妙薬(祟りの加護の残り時間をゼロ)
		monsterHandlerDict.Add(300, new MonsterAffectInfo(){optionParam = 91, handler = AffectMonsterClearCondition});		// 妙薬(地獄の加護の残り時間をゼロ)
		monsterHandlerDict.Add(105, new MonsterAffectInfo(){optionParam = 33, handler = AffectMonsterClearCondition});		// 妙薬(寿ぎの加護の残り時間をゼロ)
		monsterHandlerDict.Add(106, new MonsterAffectInfo(){optionParam = 34, handler = AffectMonsterClearCondition});		// 妙薬(冥加の残り時間をゼロ)
		monsterHandlerDict.Add(107, new MonsterAffectInfo(){optionParam = 35, handler = AffectMonsterClearCondition});		// 妙薬(剛健の加護の残り時間をゼロ)
		monsterHandlerDict.Add(108, new MonsterAffectInfo(){optionParam = 36, handler = AffectMonsterClearCondition});		// 妙薬(斬劇の残り時間をゼロ)
		monsterHandlerDict.Add(118, new MonsterAffectInfo(){optionParam = 37, handler = AffectMonsterClearCondition});		// 妙薬(剛撃の残り時間をゼロ)
		monsterHandlerDict.Add(174, new MonsterAffectInfo(){optionParam = 38, handler = AffectMonsterClearCondition});		// 妙薬(彷徨う亡霊の残り時間をゼロ)
		monsterHandlerDict.Add(176, new MonsterAffectInfo(){optionParam = 39, handler = AffectMonsterClearCondition});		// 妙薬(転がる眼球の残り時間をゼロ)
		monsterHandlerDict.Add(207, new MonsterAffectInfo(){optionParam = 41, handler = AffectMonsterClearCondition});		// 妙薬(荒れ狂う口の残り時間をゼロ)
		monsterHandlerDict.Add(209, new MonsterAffectInfo(){optionParam = 42, handler = AffectMonsterClearCondition});		// 妙薬(荒ぶる爪の残り時間をゼロ)
		monsterHandlerDict.Add(211, new MonsterAffectInfo(){optionParam = 43, handler = AffectMonsterClearCondition});		// 妙薬(蠢く尻尾の残り時間をゼロ)
		monsterHandlerDict.Add(283, new MonsterAffectInfo(){optionParam = 44, handler = AffectMonsterClearCondition});		// 妙薬(加護の残り時間をゼロ)
		monsterHandlerDict.Add(284, new MonsterAffectInfo(){optionParam = 45, handler = AffectMonsterClearCondition});		// 妙薬(加護の残り時間をゼロ)
		monsterHandlerDict.Add(285, new MonsterAffectInfo(){optionParam = 46, handler = AffectMonsterClearCondition});		// 妙薬(加護の残り時間をゼロ)
		monsterHandlerDict.Add(286, new MonsterAffectInfo(){optionParam = 47, handler = AffectMonsterClearCondition});		// 妙薬(加護の残り時間をゼロ)
		monsterHandlerDict.Add(287, new MonsterAffectInfo(){optionParam = 48, handler = AffectMonsterClearCondition});		// 妙薬(加護の残り時間をゼロ)

		// These apply the same factors as some auras above, but AffectMonsterAuraByMaxHP first
		// replaces affectOption with a life amount computed from the monster's max life.
		monsterHandlerDict.Add(127, new MonsterAffectInfo(){optionParam = 29, handler = AffectMonsterAuraByMaxHP});				// 樹海(樹海モンの体力をゼロ)
		monsterHandlerDict.Add(128, new MonsterAffectInfo(){optionParam = 30, handler = AffectMonsterAuraByMaxHP});				// 砂塵(砂塵モンの体力をゼロ)
		monsterHandlerDict.Add(129, new MonsterAffectInfo(){optionParam = 33, handler = AffectMonsterAuraByMaxHP});				// 寿ぎ(寿ぎモンの体力をゼロ)
		monsterHandlerDict.Add(130, new MonsterAffectInfo(){optionParam = 34, handler = AffectMonsterAuraByMaxHP});				// 逢魔(逢魔モンの体力をゼロ)
		monsterHandlerDict.Add(131, new MonsterAffectInfo(){optionParam = 35, handler = AffectMonsterAuraByMaxHP});				// 心臓(心臓モンの体力をゼロ)
		monsterHandlerDict.Add(132, new MonsterAffectInfo(){optionParam = 36, handler = AffectMonsterAuraByMaxHP});				// 四肢(四肢モンの体力をゼロ)

		// From here on, IDs apply further Monster.ConditionFactor values through the plain
		// condition path. The options follow the enum, not ID order: 228 takes 49 while 223 takes
		// 52.
		monsterHandlerDict.Add(109, new MonsterAffectInfo(){optionParam = 23, handler = AffectMonsterCondition});		// 邪眼(邪眼に変更)
		monsterHandlerDict.Add(84, new MonsterAffectInfo(){optionParam = 24, handler = AffectMonsterCondition});		// 毒霧(毒霧に変更)
		monsterHandlerDict.Add(85, new MonsterAffectInfo(){optionParam = 25, handler = AffectMonsterCondition});		// 死武(死武に変更)
		monsterHandlerDict.Add(86, new MonsterAffectInfo(){optionParam = 26, handler = AffectMonsterCondition});		// 祝砲(祝砲に変更)
		monsterHandlerDict.Add(99, new MonsterAffectInfo(){optionParam = 27, handler = AffectMonsterCondition});		// 鬼口(鬼口に変更)
		monsterHandlerDict.Add(100, new MonsterAffectInfo(){optionParam = 28, handler = AffectMonsterCondition});		// 征撃(征撃に変更)

		monsterHandlerDict.Add(228, new MonsterAffectInfo(){optionParam = 49, handler = AffectMonsterCondition});		// 筒口(筒口に変更)
		monsterHandlerDict.Add(229, new MonsterAffectInfo(){optionParam = 50, handler = AffectMonsterCondition});		// 鉤爪(鉤爪に変更)
		monsterHandlerDict.Add(230, new MonsterAffectInfo(){optionParam = 51, handler = AffectMonsterCondition});		// 穿歯(穿歯に変更)
		monsterHandlerDict.Add(223, new MonsterAffectInfo(){optionParam = 52, handler = AffectMonsterCondition});		// 口牙(口牙に変更)
		monsterHandlerDict.Add(234, new MonsterAffectInfo(){optionParam = 53, handler = AffectMonsterCondition});		// 猛毒(猛毒に変更)
		monsterHandlerDict.Add(235, new MonsterAffectInfo(){optionParam = 54, handler = AffectMonsterCondition});		// 吐息(吐息に変更)
		monsterHandlerDict.Add(231, new MonsterAffectInfo(){optionParam = 55, handler = AffectMonsterCondition});		// 招来(招来に変更)
		monsterHandlerDict.Add(232, new MonsterAffectInfo(){optionParam = 56, handler = AffectMonsterCondition});		// 虫目(虫目に変更)
		monsterHandlerDict.Add(224, new MonsterAffectInfo(){optionParam = 57, handler = AffectMonsterCondition});		// 呪念(呪念に変更)
		monsterHandlerDict.Add(236, new MonsterAffectInfo(){optionParam = 58, handler = AffectMonsterCondition});		// 吸血(吸血に変更)
		monsterHandlerDict.Add(233, new MonsterAffectInfo(){optionParam = 59, handler = AffectMonsterCondition});		// 邪刃(邪刃)
		monsterHandlerDict.Add(226, new MonsterAffectInfo(){optionParam = 60, handler = AffectMonsterCondition});		// 邪剣(邪剣に変更)
		monsterHandlerDict.Add(237, new MonsterAffectInfo(){optionParam = 61, handler = AffectMonsterCondition});		// 酸毒(酸毒に変更)
		monsterHandlerDict.Add(238, new MonsterAffectInfo(){optionParam = 62, handler = AffectMonsterCondition});		// 病苦(病苦に変更)
		monsterHandlerDict.Add(225, new MonsterAffectInfo(){optionParam = 63, handler = AffectMonsterCondition});		// 弱尾(弱尾に変更)
		monsterHandlerDict.Add(227, new MonsterAffectInfo(){optionParam = 64, handler = AffectMonsterCondition});		// 強咬(強咬に変更)
		monsterHandlerDict.Add(239, new MonsterAffectInfo(){optionParam = 65, handler = AffectMonsterCondition});		// 打咬(打咬に変更)
		monsterHandlerDict.Add(240, new MonsterAffectInfo(){optionParam = 66, handler = AffectMonsterCondition});		// 呑鱗(呑鱗に変更)
		monsterHandlerDict.Add(241, new MonsterAffectInfo(){optionParam = 67, handler = AffectMonsterCondition});		// 毒呪(毒呪に変更)
		monsterHandlerDict.Add(242, new MonsterAffectInfo(){optionParam = 68, handler = AffectMonsterCondition});		// 毒刃(毒刃に変更)
		monsterHandlerDict.Add(243, new MonsterAffectInfo(){optionParam = 69, handler = AffectMonsterCondition});		// 毒剣(毒剣に変更)
		monsterHandlerDict.Add(244, new MonsterAffectInfo(){optionParam = 70, handler = AffectMonsterCondition});		// 暗呪(暗呪に変更)
		monsterHandlerDict.Add(245, new MonsterAffectInfo(){optionParam = 71, handler = AffectMonsterCondition});		// 暗刃(暗刃に変更)
		monsterHandlerDict.Add(246, new MonsterAffectInfo(){optionParam = 72, handler = AffectMonsterCondition});		// 暗剣(暗剣に変更)
		monsterHandlerDict.Add(247, new MonsterAffectInfo(){optionParam = 73, handler = AffectMonsterCondition});		// 怨嗟(怨嗟に変更)
		monsterHandlerDict.Add(248, new MonsterAffectInfo(){optionParam = 74, handler = AffectMonsterCondition});		// 魅毒(魅毒に変更)
		monsterHandlerDict.Add(249, new MonsterAffectInfo(){optionParam = 75, handler = AffectMonsterCondition});		// 猛乱(猛乱に変更)
		monsterHandlerDict.Add(250, new MonsterAffectInfo(){optionParam = 76, handler = AffectMonsterCondition});		// 乱打(乱打に変更)
		monsterHandlerDict.Add(251, new MonsterAffectInfo(){optionParam = 77, handler = AffectMonsterCondition});		// 悲嘆(悲嘆に変更)
		monsterHandlerDict.Add(252, new MonsterAffectInfo(){optionParam = 78, handler = AffectMonsterCondition});		// 怨毒(怨毒に変更)
		monsterHandlerDict.Add(253, new MonsterAffectInfo(){optionParam = 79, handler = AffectMonsterCondition});		// 邪槍(邪槍に変更)
		monsterHandlerDict.Add(254, new MonsterAffectInfo(){optionParam = 80, handler = AffectMonsterCondition});		// 槍撃(槍撃に変更)
		monsterHandlerDict.Add(255, new MonsterAffectInfo(){optionParam = 81, handler = AffectMonsterCondition});		// 邪魔(邪魔に変更)
		monsterHandlerDict.Add(256, new MonsterAffectInfo(){optionParam = 82, handler = AffectMonsterCondition});		// 怨海(怨海に変更)
		monsterHandlerDict.Add(257, new MonsterAffectInfo(){optionParam = 83, handler = AffectMonsterCondition});		// 邪轟(邪轟に変更)
		monsterHandlerDict.Add(258, new MonsterAffectInfo(){optionParam = 84, handler = AffectMonsterCondition});		// 轟咆(轟咆に変更)
		monsterHandlerDict.Add(259, new MonsterAffectInfo(){optionParam = 85, handler = AffectMonsterCondition});		// 毒咆(毒咆に変更)
		monsterHandlerDict.Add(260, new MonsterAffectInfo(){optionParam = 86, handler = AffectMonsterCondition});		// 邪視(邪視に変更)
		monsterHandlerDict.Add(261, new MonsterAffectInfo(){optionParam = 87, handler = AffectMonsterCondition});		// 呪視(呪視に変更)
		monsterHandlerDict.Add(262, new MonsterAffectInfo(){optionParam = 88, handler = AffectMonsterCondition});		// 怨視(怨視に変更)
		monsterHandlerDict.Add(263, new MonsterAffectInfo(){optionParam = 89, handler = AffectMonsterCondition});		// 邪爪(邪爪に変更)
		monsterHandlerDict.Add(264, new MonsterAffectInfo(){optionParam = 90, handler = AffectMonsterCondition});		// 呪爪(呪爪に変更)
	}

	public HunterAffectInfo GetHunterAffectInfo(int affectId)
	{
		// TryGetValue leaves affectInfo null when the ID is absent, so an unknown ID yields null
		// rather than an exception; Dispatch turns that null into a false result.
		HunterAffectInfo affectInfo = null;
		hunterHandlerDict.TryGetValue(affectId, out affectInfo);
		return affectInfo;
	}

	public MonsterAffectInfo GetMonsterAffectInfo(int affectId)
	{
		// Same lookup against the monster table; an ID registered only for hunters returns null
		// here.
		MonsterAffectInfo affectInfo = null;
		monsterHandlerDict.TryGetValue(affectId, out affectInfo);
		return affectInfo;
	}

	public bool Dispatch(BattleMaster battleMaster, Battler affecter, Hunter target, int roulette, Simulation.SimJsonAffectParamData affect, bool isForce = false)
	{
		// The guards run in this order and each returns false without changing state: null affect,
		// dead target, invincible target hit by a monster, and an ID absent from the hunter table.
		// They apply even when isForce is true, so forcing only skips the rolls inside handlers.
		if(affect == null)
		{
			return false;
		}

		var status = target.Status;
		if(!status.IsAlive)
		{
			return false;
		}

		// Invincibility blocks only monster affecters. Hunter-to-hunter affects such as heals and
		// buffs, and a null affecter, still reach the handler.
		if (target.IsInvincible && affecter is Monster)
		{
			return false;
		}

		var affectInfo = this.GetHunterAffectInfo(affect.affectId);
		if (affectInfo == null)
		{
			return false;
		}

		// The table's optionParam is supplied here, so handlers never consult the table themselves
		// and can also be called directly with their own factor.
		return affectInfo.handler(battleMaster, affecter, target, roulette, affect, affectInfo.optionParam, isForce);
	}

	public bool Dispatch(BattleMaster battleMaster, Battler affecter, Monster target, int roulette, Simulation.SimJsonAffectParamData affect, bool isForce = false)
	{
		// Mirror of the hunter overload, chosen at compile time by the Monster static type of
		// target; the guards run in the same order.
		if(affect == null)
		{
			return false;
		}

		var status = target.Status;
		if(!status.IsAlive)
		{
			return false;
		}

		// Here invincibility blocks only hunter affecters; a monster affecting another monster
		// still passes.
		if (target.IsInvincible && affecter is Hunter)
		{
			return false;
		}

		var affectInfo = this.GetMonsterAffectInfo(affect.affectId);
		if (affectInfo == null)
		{
			return false;
		}

		return affectInfo.handler(battleMaster, affecter, target, roulette, affect, affectInfo.optionParam, isForce);
	}

	public bool DispatchMonsterAll(BattleMaster battleMaster, Battler affecter, int roulette, Simulation.SimJsonAffectParamData affect)
	{
		// One roll decides for the whole list: the affect's rate is checked once with the given
		// roulette, and every monster is then dispatched with isForce true so no handler rolls
		// again.
		if(affect == null)
		{
			return false;
		}

		bool result = false;
		var judgment = battleMaster.Judgment;
		if (judgment.DecideWithRoulette(roulette, affect.affectRate))
		{
			// |= does not short-circuit, so every monster is visited even after one has succeeded;
			// the result is true when at least one accepted. An empty list or a failed roll
			// returns false.
			foreach(var monster in battleMaster.MonsterList)
			{
				// Forcing also skips AffectMonsterCondition's AuraInfinity check and tolerance
				// roll for each monster, while Dispatch's alive, invincible and unknown-ID guards
				// still filter per monster.
				result |= this.Dispatch(battleMaster, affecter, monster, roulette, affect, true);
			}
		}
		return result;
	}

//----------------------------------------------------------------

	public delegate bool HunterAffectHandler(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulrtte,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce);

	///  (運命バーストなどで使用)直接ダメージ
	public static bool AffectHunterDamage(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Table-facing overload that unpacks rate and value from the affect record; optionParam is
		// not used by the damage path.
		return AffectHunterDamage(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);
	}

	///  (運命バーストなどで使用)直接ダメージ
	public static bool AffectHunterDamage(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		int affectRate,
		long affectValue,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// isForce short-circuits the ||, so DecideWithRoulette is not called at all when forcing;
		// the roulette value is then irrelevant.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// affectValue is handed to GetMaxLifeWithRate with a base of 100, so the damage scales
			// with the target's max life rather than being a flat figure. It is applied at once
			// through JudgeHunterDamage as Normal damage, with no IsResponsible gate.
			var damage = target.Status.GetMaxLifeWithRate(affectValue, 100);
			battleMaster.JudgeHunterDamage(affecter, target, DamageType.Normal, damage);
		}
		return result;
	}

	///  体力回復
	///  - 2:体力回復(回復量)
	public static bool AffectHunterHeal(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam is ignored; the record's rate and value are the only inputs besides the
		// roll.
		return AffectHunterHeal(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);
	}

	///  体力回復
	public static bool AffectHunterHeal(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		int affectRate,
		long affectValue,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// The heal is rolled before the gear bonus is added, so the bonus changes the amount
		// healed but never the chance of healing.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// 連輪輪転などの特性
			var hunter = affecter as Hunter;
			// Only a hunter affecter adds its gear-potential heal bonus; a monster or null
			// affecter heals by the raw value.
			if(hunter != null)
			{
				// The sum is floored at 0 so a negative bonus cannot turn the heal into damage:
				// value 20 with bonus -30 gives max(0, -10) = 0, while a bonus of +5 gives 25.
				affectValue = DRAROTEC.SysUtil.Max(0, affectValue + hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_HEAL));
			}
			// The adjusted value is read against max life with base 100 and applied at once
			// through JudgeHunterHeal, without the IsResponsible gate that queued handlers use.
			var healLife = target.Status.GetMaxLifeWithRate(affectValue, 100);
			battleMaster.JudgeHunterHeal(affecter, target, healLife);
		}
		return result;
	}

	///  蘇生
	///  - 222:蘇生(蘇生残り秒数、体力)
	public static bool AffectHunterResurrection(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// affectTime becomes the resurrection time and affectValue the life figure; optionParam is
		// not used.
		return AffectHunterResurrection(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectTime,
			affect.affectValue,
			isForce
		);
	}

	///  蘇生
	public static bool AffectHunterResurrection(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		int affectRate,
		float affectTime,
		long affectValue,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// Dispatch has already required the target to be alive before this roll runs.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// target is not forwarded: ApplyResurrection receives the BattleMaster, the time and
			// affectValue cast to int, so it decides on its own which hunters are revived.
			battleMaster.ApplyResurrection(battleMaster, affectTime, (int)affectValue);
		}
		return result;
	}

	///  ハンター状態異常付与許可
	///  - 4:毒(診断枠チェックのみ)
	///  - 5:暗黒(診断枠チェックのみ)
	///  - 6:衰弱(診断枠チェックのみ)
	///  - 7:畏怖(診断枠チェックのみ)
	///  - 8:気絶(診断枠チェックのみ)
	public static bool AffectHunterCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Entry for harmful conditions: isGood false is passed, while ConditionGood, Aura and
		// Regeneration reach the same full overload with true.
		return AffectHunterCondition(
			battleMaster,
			affecter, 
			target, 
			(Hunter.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce,
			false
		);
	}

	///  ハンター状態異常良効果延長
	///  - 119:容姿(延長時間)
	///  - 120:筋力(延長時間)
	///  - 213:琴線(延長時間)
	public static bool AffectHunterConditionGood(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Identical to the harmful path except that isGood is true; that flag is only copied onto
		// the queued command and does not change shields, rolls or tolerance here.
		return AffectHunterCondition(
			battleMaster,
			affecter, 
			target, 
			(Hunter.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce,
			true
		);	
	}

	///  オーラ用ハンター状態異常良効果
	///  - 125:樹海
	///  - 126:砂塵
	public static bool AffectHunterAura(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Makes the same call as AffectHunterConditionGood; aura IDs 125 and 126 are routed here
		// so they have their own entry point in the table.
		return AffectHunterCondition(
			battleMaster,
			affecter, 
			target, 
			(Hunter.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce,
			true
		);	
	}

	///  ハンター状態異常付与許可
	public static bool AffectHunterCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isForce)
	{
		// Defaults isGood to false and forwards; it gives callers with a factor in hand the
		// harmful-condition behaviour without the extra argument.
		return AffectHunterCondition(
			battleMaster,
			affecter,
			target,
			factor,
			roulette,
			affectRate,
			affectValue,
			affectOption,
			affectTime,
			isForce,
			false
		);	
	}

	///  ハンター状態異常付与許可
	public static bool AffectHunterCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isForce,
		bool isGood)
	{
		// Order matters: the ConditionShield flag rejects first, before any roll and even when
		// forced; then the roll; then the ability hook; then a shield charge may absorb the
		// condition; only then is a command queued.
		var judgment = battleMaster.Judgment;
		if(target.ConditionFlag.Check(Hunter.ConditionFlagFactor.ConditionShield))
		{
			return false;
		}

		if (!isForce)
		{
			// affecter as Monster is null for a hunter or null affecter, and that null is passed
			// on to Ability.Affect in the tolerance lookup.
			var monster = affecter as Monster;
			// For factors GetHunterConditionReduce does not list, reduce is 0 and only the rate
			// decides the roll.
			int reduce = GetHunterConditionReduce(battleMaster, target, monster, factor);
			// The tolerance is given to DecideWithRoulette as a third argument next to the rate,
			// so a higher reduce makes the condition less likely to land.
			if(!judgment.DecideWithRoulette(roulette, affectRate, reduce))
			{
				return false;
			}
		}

		// ハンターに状態異常付与時の特性発動（移動速度上昇等）
		target.Ability.AffectAny(battleMaster, target, battleMaster.LeaderMonster, 56);

		// The ability hook has already fired at this point, so it triggers even when a shield
		// charge absorbs the condition. Each absorbed condition spends one charge and reports
		// false: with 2 charges, the next two conditions that pass the roll are absorbed and the
		// third goes through. Forcing does not bypass this.
		if (target.Status.ConditionShieldCount > 0)
		{
			// 状態異常シールドの残不正で状態異常を防ぐ
			target.Status.ConditionShieldCount--;
			return false;
		}

		// When the target is not responsible nothing is queued but true is still returned, so the
		// result reflects the roll and shields, not whether a command was enqueued.
		if (target.Status.IsResponsible)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterCondition>();
			// A null affecter is recorded as AffecterId -1; every queued handler in this class
			// uses the same convention.
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.EffectValue = affectValue;
			proc.OptionValue = affectOption;
			proc.EffectTime = affectTime;
			// IsConditionShield records the ConditionAllShield flag at queue time; it is a
			// different flag from the ConditionShield one that rejected at the top.
			proc.IsConditionShield = target.ConditionFlag.Check(Hunter.ConditionFlagFactor.ConditionAllShield);
			proc.IsForce = isForce;
			proc.IsGood = isGood;
		}
		return true;
	}

	///  ハンター状態異常効果延長
	///  - 96:出血(時間(秒数))
	///  - 97:闇出血(時間(秒数))
	///  - 98:幻惑(時間(秒数))
	///  - 291:瘴気(時間(秒数))
	///  - 292:かまいたち(時間(秒数))
	///  - 293:暈し(時間(秒数))
	///  - 294:糸目(時間(秒数))
	///  - 295:畏怖(時間(秒数))
	///  - 297:衰弱(時間(秒数))
	public static bool AffectHunterExtendCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Extension has no roll: the full overload reads neither the rate, the roulette nor
		// isForce, so success depends only on whether the factor is already active.
		return AffectHunterExtendCondition(
			battleMaster,
			affecter,
			target,
			(Hunter.ConditionFactor)optionParam,
			roulette, 
			affect.affectRate,
			affect.affectTime,
			isForce
		);	
	}

	///  ハンター状態異常効果延長
	public static bool AffectHunterExtendCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.ConditionFactor factor,
		int roulette,
		int affectRate,
		float affectTime,
		bool isForce)
	{
		// Only an active factor can be extended; an inactive one returns false and queues nothing,
		// even when forced.
		var result = target.Condition.Check(factor);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterCondition>();
			proc.AffecterId = -1;
			proc.TargetId = target.Id;
			proc.Factor = factor;
			// The command re-applies the current effect and option values with a longer time;
			// remaining 4.5 s plus affectTime 3 gives EffectTime 7.5. AffecterId is -1 whichever
			// battler triggered the extension.
			proc.EffectValue = target.Condition.GetEffectValue(factor);
			proc.OptionValue = target.Condition.GetOptionValue(factor);
			proc.EffectTime = target.Condition.GetRemainTime(factor) + affectTime;
			proc.IsConditionShield = target.ConditionFlag.Check(Hunter.ConditionFlagFactor.ConditionAllShield);
		}
		return result;
	}

	///  ハンター状態異常解除
	///  - 156:出血(状態枠)
	///  - 157:闇出血(状態枠)
	///  - 158:衰弱(状態枠)
	///  - 159:畏怖(状態枠)
	///  - 160:気絶(状態枠)
	///  - 167:錯乱(状態枠)
	///  - 168:振動(状態枠)
	///  - 170:邪毒(状態枠)
	///  - 195:威圧(状態枠)
	public static bool AffectHunterClearCondition(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam is cast to Hunter.ConditionFactor and names the single factor to remove.
		return AffectHunterClearCondition(
			battleMaster,
			affecter,
			target,
			(Hunter.ConditionFactor)optionParam, 
			roulette,
			affect.affectRate,
			isForce
		);	
	}

	///  ハンター状態異常解除
	public static bool AffectHunterClearCondition(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		Hunter.ConditionFactor factor,  
		int roulette,
		int affectRate,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// As in most handlers, the roll result is returned even when the command is not queued
		// because the target is not responsible.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// The command carries only affecter, target and factor; removing the condition is left
			// to HunterClearCondition when it runs.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearCondition>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
		}
		return result;
	}

	///  ハンター状態異常解除
	///  - 88:妙薬(薬草系)
	public static bool AffectHunterClearConditionAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// No factor is passed; the full overload marks the command as covering every factor
		// instead.
		return AffectHunterClearConditionAll(
			battleMaster,
			affecter, 
			target,
			roulette,
			affect.affectRate,
			isForce
		);
	}

	///  ハンター状態異常解除
	public static bool AffectHunterClearConditionAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		int affectRate,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearCondition>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			// IsAllFactor tells the command to clear every condition, so Factor is left unset on
			// this path.
			proc.IsAllFactor = true;
		}
		return result;
	}

	///  出血時間かDoTのパーセントを直接入れる（これだけ特化で良いので一行でオーバーロードを作る）
	///  - 112:再生(A112:パーセント,B分秒,C0)
	///  - 113:再生(A113:パーセント,B分秒,C0)
	public static bool AffectHunterRegeneration(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// affectId 113 selects isRate; any other ID routed here, including 112, has its value
		// negated before it is applied.
		return AffectHunterRegeneration(
			battleMaster,
			affecter,
			target,
			(Hunter.ConditionFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			affect.affectId == 113,
			isForce
		);
	}

	///  出血時間かDoTのパーセントを直接入れる（これだけ特化で良いので一行でオーバーロードを作る）
	public static bool AffectHunterRegeneration(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		Hunter.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isRate,
		bool isForce)
	{
		// affectValue 10 is sent as 10 for 113 and as -10 for 112. It then takes the full
		// condition path with isGood true, so without isForce the tolerance roll applies, and
		// shield flag and charges apply in every case.
		return AffectHunterCondition(
			battleMaster,
			affecter,
			target,
			factor,
			roulette,
			affectRate,
			isRate ? affectValue : -affectValue,
			affectOption,
			affectTime,
			isForce,
			true
		);
	}

	///  ハンター状態異常フラグ付与（ターゲットが光壁、黒壁状態）
	///  - 192:操作時間ゼロ化(9:光の動きを禁ずる)
	///  - 266:操作時間ゼロ化(10:黒の動きを禁ずる)
	public static bool AffectHunterConditionFlag(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam is cast to Hunter.ConditionFlagFactor; affectValue and affectOption are
		// carried to the command unchanged.
		return AffectHunterConditionFlag(
			battleMaster,
			affecter,
			target,
			(Hunter.ConditionFlagFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			isForce
		);	
	}

	///  ハンター状態異常フラグ付与（ターゲットが光壁、黒壁状態）
	public static bool AffectHunterConditionFlag(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.ConditionFlagFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// Unlike condition application, flags are not checked against shields or tolerance; only
		// the plain rate roll gates them.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterConditionFlag>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			// Value and option are copied verbatim; their meaning is left to HunterConditionFlag.
			proc.EffectValue = affectValue;
			proc.OptionValue = affectOption;
		}
		return result;
	}

	///  ハンター状態異常フラグ付与解除（ターゲットが光壁、黒壁状態）
	///  - 193:操作時間ゼロ化(9:光の動きを禁ずる)
	public static bool AffectHunterClearConditionFlag(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Clears the flag named by optionParam; 193 uses factor 1, the same flag that 192 sets.
		return AffectHunterClearConditionFlag(
			battleMaster,
			affecter,
			target,
			(Hunter.ConditionFlagFactor)optionParam, 
			roulette,
			affect.affectRate,
			isForce
		);	
	}

	///  ハンター状態異常フラグ付与解除（ターゲットが光壁、黒壁状態）
	public static bool AffectHunterClearConditionFlag(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		Hunter.ConditionFlagFactor factor,  
		int roulette,
		int affectRate,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		// Clearing a flag is rolled like any other affect, so a failed roll leaves the flag in
		// place.
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearConditionFlag>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
		}
		return result;
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 23:変身(攻防上昇)
	///  - 31:鎧変身(守備力上昇)
	///  - 33:力変身(攻撃力上昇)
	///  - 35:剛変身(斬撃攻撃力上昇)
	///  - 37:影変身(衝撃攻撃力上昇)
	///  - 39:闇変身(打撃攻撃力上昇)
	///  - 41:持変身(斬撃耐性上昇)
	///  - 43:幻変身(打撃耐性上昇)
	///  - 45:守変身(魔法耐性上昇)
	///  - 47:遁変身(回避力上昇)
	///  - 49:回変身(行動速度上昇)
	///  - 51:雷変身(状態異常発動率上昇)
	public static bool AffectHunterBuffStatusUp(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Raise variant: passes the value as is with direction true.
		return AffectHunterBuffStatus(
			battleMaster,
			affecter,
			target,
			(Hunter.BuffStatusFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			true,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 24:退化(攻防下降)
	///  - 32:鎧退化(守備力下降)
	///  - 34:力変退化(攻撃力下降)
	///  - 36:剛退化(斬撃攻撃力下降)
	///  - 38:影退化(衝撃攻撃力下降)
	///  - 40:闇退化(打撃攻撃力下降)
	///  - 42:持退化(斬撃耐性下降)
	///  - 44:幻退化(打撃耐性下降)
	///  - 46:守退化(魔法耐性下降)
	///  - 48:遁退化(回避力下降)
	///  - 50:回退化(行動速度下降)
	///  - 52:雷退化(状態異常発動率低下)
	public static bool AffectHunterBuffStatusDown(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Lower variant: negates affectValue and passes direction false, so 15 arrives as -15 with
		// Status false on the command.
		return AffectHunterBuffStatus(
			battleMaster,
			affecter,
			target,
			(Hunter.BuffStatusFactor)optionParam,
			roulette,
			affect.affectRate,
			-affect.affectValue,
			affect.affectTime,
			false,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	public static bool AffectHunterBuffStatus(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.BuffStatusFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// The rate roll is the only gate; buffs do not consult tolerance or shields.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			// Status carries the direction alongside the already signed EffectValue, so the
			// command receives both forms.
			proc.Status = tf;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 133:全般変身(攻防上昇)
	public static bool AffectHunterBuffPowerUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Whole-set raise: optionParam is ignored and the value is sent unchanged with direction
		// true.
		return AffectHunterBuffPowerAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			true,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 134:全般退化(攻防下降)
	public static bool AffectHunterBuffPowerDownAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Whole-set lower: the value is negated and direction is false, matching the single-factor
		// Down handler.
		return AffectHunterBuffPowerAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			-affect.affectValue,
			affect.affectTime,
			false,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	public static bool AffectHunterBuffPowerAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// HunterBuffPowerAll has no Factor field set here; the command applies to the whole
			// set.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterBuffPowerAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Status = tf;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 135:全般変換(悪状態解除)
	public static bool AffectHunterBuffToleranceUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Tolerance counterpart of the whole-set raise; optionParam is ignored.
		return AffectHunterBuffToleranceAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			true,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	///  - 136:全般退換(良状態解除)
	public static bool AffectHunterBuffToleranceDownAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Negates the value and passes false, as the other Down handlers do.
		return AffectHunterBuffToleranceAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			-affect.affectValue,
			affect.affectTime,
			false,
			isForce
		);	
	}

	///  ハンター状態異常攻防強化付与許可
	public static bool AffectHunterBuffToleranceAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// Same fields as the power variant, enqueued as HunterBuffToleranceAll.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterBuffToleranceAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Status = tf;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  ハンター状態異常強化解除
	public static bool AffectHunterClearBuffStatus(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Clears a single BuffStatusFactor named by optionParam; the table's clear-all IDs use
		// AffectHunterClearBuffStatusAll instead.
		return AffectHunterClearBuffStatus(
			battleMaster,
			affecter,
			target,
			(Hunter.BuffStatusFactor)optionParam,
			roulette,
			affect.affectRate,
			isForce
		);	
	}

	///  ハンター状態異常強化解除
	public static bool AffectHunterClearBuffStatus(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		Hunter.BuffStatusFactor factor,
		int roulette,
		int affectRate,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// Enqueued as the same HunterClearBuffStatus command as the clear-all path; here only
			// Factor identifies what to remove.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
		}
		return result;
	}

	///  ハンター状態異常強化解除
	///  - 89:全般戻し(上昇解除)
	///  - 90:全般戻換(低下解除)
	public static bool AffectHunterClearBuffStatusUpAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Passes true, so the command clears every raised buff.
		return AffectHunterClearBuffStatusAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			true,
			isForce
		);	
	}

	///  ハンター状態異常強化解除
	///  - 89:全般戻し(上昇解除)
	///  - 90:全般戻換(低下解除)
	public static bool AffectHunterClearBuffStatusDownAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Passes false, so the command clears every lowered buff.
		return AffectHunterClearBuffStatusAll(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			false,
			isForce
		);	
	}

	///  ハンター状態異常強化解除
	public static bool AffectHunterClearBuffStatusAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		int affectRate,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			// Exactly one of the two all-flags is set per command, and Factor is left unset.
			if (tf)
			{
				proc.IsAllUpFactor = true;		
			}
			else
			{
				proc.IsAllDownFactor = true;		
			}
		}
		return result;
	}

	///  条件を満たした場合に実行できるバフ効果
	///  - 177:攻印(u-攻にする人数上限)
	///  - 178:防印(u-防にする人数上限)
	///  - 179:斬印(u-斬啓にする人数上限)
	///  - 180:打印(u-打啓にする人数上限)
	///  - 181:魔印(u-魔啓にする人数上限)
	///  - 182:守印(u-銘啓にする人数上限)
	///  - 183:遁印(き矢避にする人数上限)
	///  - 184:回印(u-速にする人数上限)
	///  - 185:斬変身(u-斬する人数上限)
	///  - 186:打変身(u-打する人数上限)
	public static bool AffectHunterMultiBuffUp(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam is cast to Hunter.MultiBuffFactor; the value and time go to the command
		// unchanged.
		return AffectHunterMultiBuffUp(
			battleMaster,
			affecter, 
			target,
			(Hunter.MultiBuffFactor)optionParam,
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			isForce
		);	
	}

	///  条件を満たした場合に実行できるバフ効果
	public static bool AffectHunterMultiBuffUp(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target, 
		Hunter.MultiBuffFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// The conditions for the multi-buff are left to HunterMultiBuffUp; this method only
			// rolls and records the request.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterMultiBuffUp>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  八門揃い踏み
	public static bool AffectHunterMultiBuffPowerUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Converts optionParam to a MultiBuffFactor and forwards the record's rate, value and
		// time.
		return AffectHunterMultiBuffPowerUpAll(
			battleMaster,
			affecter,
			target,
			(Hunter.MultiBuffFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			isForce
		);	
	}

	///  八門揃い踏み
	public static bool AffectHunterMultiBuffPowerUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		Hunter.MultiBuffFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// The command receives only affecter, target, value and time.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterMultiBuffPowerUpAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  八門揃い踏み
	public static bool AffectHunterMultiBuffToleranceUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Same unpacking as the power variant, for the tolerance multi-buff.
		return AffectHunterMultiBuffToleranceUpAll(
			battleMaster,
			affecter,
			target,
			(Hunter.MultiBuffFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			isForce
		);	
	}

	///  八門揃い踏み
	public static bool AffectHunterMultiBuffToleranceUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		Hunter.MultiBuffFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// Enqueued as HunterMultiBuffToleranceUpAll with the same four fields as the power
			// variant.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterMultiBuffToleranceUpAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  攻防付与系エンチャント付与
	public static bool AffectHunterEnchantUp(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam becomes the EnchantFactor and affectOption the limit, so an enchant record
		// uses all of rate, value, option and time.
		return AffectHunterEnchantUp(
			battleMaster,
			affecter,
			target,
			(Hunter.EnchantFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  攻防付与系エンチャント付与
	public static bool AffectHunterEnchantUp(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		Hunter.EnchantFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long limitValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterEnchantUp>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.EffectValue = affectValue;
			// LimitValue comes from affectOption; its use is left to HunterEnchantUp.
			proc.LimitValue = limitValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  威光エンチャント付与
	public static bool AffectHunterEnchantPowerUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Unpacks the record the same way as the single enchant, including the limit from
		// affectOption.
		return AffectHunterEnchantPowerUpAll(
			battleMaster,
			affecter,
			target,
			(Hunter.EnchantFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  威光エンチャント付与
	public static bool AffectHunterEnchantPowerUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		Hunter.EnchantFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long limitValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// The whole-set command carries value, limit and time without a factor.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterEnchantPowerUpAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.EffectValue = affectValue;
			proc.LimitValue = limitValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  威光エンチャント付与
	public static bool AffectHunterEnchantToleranceUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Tolerance counterpart of the whole-set enchant, unpacked the same way.
		return AffectHunterEnchantToleranceUpAll(
			battleMaster,
			affecter,
			target,
			(Hunter.EnchantFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
    	);	
	}		

	///  威光エンチャント付与
	public static bool AffectHunterEnchantToleranceUpAll(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		Hunter.EnchantFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long limitValue,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			// Enqueued as HunterEnchantToleranceUpAll with value, limit and time.
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.HunterEnchantToleranceUpAll>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.EffectValue = affectValue;
			proc.LimitValue = limitValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  コンボ数増加(下アビリティ連鎖解放)
	///  - 110:連輪輪(5:num+-のコンボ数余りを増加し回数を[7:＋１～ｰA0:-1)
	public static bool AffectHunterComboUp(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// target and optionParam are dropped; the combo count lives on Judgment, not on the
		// hunter.
		return AffectHunterComboUp(
			battleMaster,
			affecter,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);	
	}

	///  コンボ数増加(下アビリティ連鎖解放)
	public static bool AffectHunterComboUp(
		BattleMaster battleMaster,
		Battler affecter,
		int roulette,
		int affectRate,
		long comboUpNum,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		// Gated on MonsterCommon.IsResponsible rather than the target, because the counter being
		// changed is shared battle state.
		if (battleMaster.MonsterCommon.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.ComboUp>();
			// PrevComboCount is captured before the change so the command holds both the old and
			// the new count.
			proc.PrevComboCount = judgment.ChainComboCount;
			// The long value is capped at int.MaxValue before the cast; values below that,
			// including negatives, are cast unchanged.
			var affectValue = comboUpNum > int.MaxValue ? int.MaxValue : (int)comboUpNum;
			// ChainComboCount is changed here directly, not by the command; the command only
			// reports the before and after values.
			judgment.ChainComboCount += affectValue;
			proc.ComboCount = judgment.ChainComboCount;
		}
		return result;
	}

	///  コンボ数増加(下アビリティ連鎖解放)
	public static bool AffectHunterGearUp(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Like the combo handler, this drops target and optionParam and works on Judgment's shared
		// gear state.
		return AffectHunterGearUp(
			battleMaster,
			affecter,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);	
	}

	///  コンボ数増加(下アビリティ連鎖解放)
	public static bool AffectHunterGearUp(
		BattleMaster battleMaster,
		Battler affecter,
		int roulette,
		int affectRate,
		long gearUpNum,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (battleMaster.MonsterCommon.IsResponsible && result)
		{
			// The requested gear is capped at ChainComboMaxGearCount: current 2, gearUpNum 5 and
			// max 4 gives 4.
			var nextGear = DRAROTEC.SysUtil.Min(judgment.ChainComboGearCount + gearUpNum, judgment.ChainComboMaxGearCount);
			var nextNum = nextGear > int.MaxValue ? int.MaxValue : (int)nextGear;
			// If the gear cannot rise (already at max, or gearUpNum zero or negative), nothing is
			// queued, yet the roll result is still returned.
			if(nextNum > judgment.ChainComboGearCount)
			{
				// Both gear rows come from RpgComboTable; only their comboMin values are used.
				var curGear = Rpg.RpgComboTable.GetTable(judgment.ChainComboGearCount);
				var nextGearValue = Rpg.RpgComboTable.GetTable(nextNum);

				var proc = battleMaster.Enqueue<Rpg.Battle.Command.ComboUp>();
				proc.PrevComboCount = judgment.ChainComboCount;
				// The combo count jumps by the gap between the two rows' comboMin: gear 2 with
				// comboMin 10 to gear 3 with comboMin 20 adds 10. ChainComboGearCount itself is
				// not written here.
				judgment.ChainComboCount += nextGearValue.comboMin - curGear.comboMin;
				proc.ComboCount = judgment.ChainComboCount;
			}
		}
		return result;
	}

	///  ライフ加算アフェクト
	///  - 122:万能薬(体力を〇〇％〇〇回復させる)
	public static bool AffectHunterSetLife(
		BattleMaster battleMaster,
		Battler affecter, 
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Passes the record's rate and value; optionParam is not used.
		return AffectHunterSetLife(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);
	}

	///  ライフ加算アフェクト
	///  - 122:万能薬(体力を〇〇％〇〇回復させる)
	public static bool AffectHunterSetLife(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		int affectRate,
		long affectValue,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// checkLife is the life level the target should end at, read from max life with base
			// 100, not an amount to add.
			var checkLife = target.Status.GetMaxLifeWithRate(affectValue, 100);
			var diff =  checkLife - target.Status.Life;
			// The gap decides the direction: if checkLife is 500 and life is 300, diff 200 is
			// healed; if life is 800, diff -300 becomes 300 damage. Equal life heals 0. Both paths
			// apply at once, with no IsResponsible gate.
			if (diff >= 0)
			{
				// 回復
				battleMaster.JudgeHunterHeal(affecter, target, diff);
			}
			else
			{
				// ダメージ
				battleMaster.JudgeHunterDamage(affecter, target, DamageType.Normal, -diff);
			}
		}
		return result;
	}

	///  ギアバースト増加
	///  - 123:０．３ゲージ▼(所持ギアバースト量▼)
	///  - 124:３割ゲージ▼(所持ギアバースト量▼)
	public static bool AffectHunterGearBurstCharge(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// affectId 124 selects rate mode; 123 and any other ID pass false.
		return AffectHunterGearBurstCharge(
			battleMaster,
			affecter,
			target,
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectId == 124,
			isForce
		);
	}

	///  ギアバースト増加
	public static bool AffectHunterGearBurstCharge(
		BattleMaster battleMaster,
		Battler affecter,
		Hunter target,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		bool isRate,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// affectOption and affectValue go to JudgeGearBurstCharge with the rate flag and a
			// trailing false, and the charge is applied immediately.
			battleMaster.JudgeGearBurstCharge(target, affectOption, affectValue, isRate, false);
		}
		return result;
	}

//****************************************************************

	public delegate bool MonsterAffectHandler(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce);

	///  モンスターダメージ　未使用
	public static bool AffectMonsterDamage(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		return AffectMonsterDamage(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスターダメージ　未使用
	public static bool AffectMonsterDamage(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette, 
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isForce)
	{
		return false;
	}

	///  体力回復
	///  - 2:体力回復(回復量)
	public static bool AffectMonsterHeal(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Unpacks rate and value; optionParam is not used.
		return AffectMonsterHeal(
			battleMaster,
			affecter,
			target,
			roulette,
			affect.affectRate,
			affect.affectValue,
			isForce
		);
	}

	///  体力回復
	public static bool AffectMonsterHeal(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		int affectRate,
		long affectValue,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (result)
		{
			// The amount is read from the target's max life with base 100, but JudgeMonsterHeal
			// receives only the affecter and the amount, not the target.
			var healLife = target.Status.GetMaxLifeWithRate(affectValue, 100);
			battleMaster.JudgeMonsterHeal(affecter, healLife);
		}
		return result;
	}

	///  モンスター状態異常付与許可
	///  - 9:極毒(毒ダメージ増加)
	///  - 21:激昂(攻撃力増加)
	///  - 22:非道(高威力スキル時ターゲット数増加)
	///  - 85:死武(被ダメージ増加)
	///  - 91:地獄(被ダメージ増加)
	///  - 114:灼刃(炎上ダメージ増加)
	///  - 115:氷刃(凍結ダメージ増加)
	///  - 116:縛刃(拘束ダメージ増加)
	///  - 265:祟り(被ダメージ増加)
	///  - 271:邪毒(被ダメージ増加)
	///  - 272:増進(被ダメージ増加)
	///  - 198:加護（響き)(被ダメージ増加)
	///  - 189:睨視(被ダメージ増加)
	///  - 216:光波(被ダメージ増加)
	///  - 194:威圧(被ダメージ増加)
	///  - 220:拘束(被ダメージ増加)
	public static bool AffectMonsterCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Generic monster condition entry; unlike the dedicated wrappers below it adds no
		// gear-potential bonus to the rate.
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(毒)
	///  - 4:毒(判定率+、回復量、時間成長計算(撃注撃の矢１回１毒付与相殺対策))
	public static bool AffectMonsterPoison(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で毒成功率補正を実行
		int affectRate = affect.affectRate;
		// Only a hunter affecter can raise or lower the rate; monster and null affecters use the
		// stored rate.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_POISON_RATE);
			// The bonus is capped at int.MaxValue before the add, and the sum is floored at 0:
			// rate 40 with bonus 15 gives 55, with bonus -50 gives 0.
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(暗黒)
	///  - 5:暗黒(判定率+、回復量、時間)
	public static bool AffectMonsterBlind(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で暗黒成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the blind bonus from the hunter's gear
		// potential.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_BLIND_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(気絶)
	///  - 10;気絶(判定率+、回復量、時間)
	public static bool AffectMonsterStun(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で気絶成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the stun bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_STUN_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(睡眠)
	///  - 11:睡眠(判定率+、回復量、時間)
	public static bool AffectMonsterSleep(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で睡眠成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the sleep bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_SLEEP_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(炎上)
	///  - 12:炎上(判定率+、回復量、時間)
	public static bool AffectMonsterFlames(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で炎上成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the flames bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_FLAMES_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(凍結)
	///  - 13:凍結(判定率+、回復量、時間)
	public static bool AffectMonsterFreeze(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で凍結成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the freeze bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_FREEZE_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(拘束)
	///  - 14:拘束(判定率+、回復量、時間)
	public static bool AffectMonsterBind(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で拘束成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the bind bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_BIND_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);
	}

	///  モンスター状態異常付与許可(振動)
	///  - 20:振動
	public static bool AffectMonsterShock(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で振動成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the shock bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_SHOCK_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可(衰弱)
	///  - 6:衰弱(判定率+、回復量、時間)
	public static bool AffectMonsterWeak(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// ハンターの特性で衰弱成功率補正を実行
		int affectRate = affect.affectRate;
		// Same rate adjustment as the poison wrapper, using the weak bonus.
		var hunter = affecter as Hunter;
		if(hunter != null)
		{
			long value = hunter.GearPotential.Affect(GearPotentialAffectDef.GEAR_POTENTIAL_AFFECT_WEAK_RATE);
			affectRate = UnityEngine.Mathf.Max(0, affectRate + (value > int.MaxValue ? int.MaxValue : (int)value));
		}
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  オーラ付与
	///  - 76:樹海 
	///  - 77:砂塵 
	///  - 78:永久 
	///  - 79:暴君 
	///  - 101:寿ぎ 
	///  - 102:冥加 
	///  - 103:心臓 
	///  - 104:四肢 
	///  - 117:百戦 
	///  - 173:湖畔 
	///  - 175:眼球 
	///  - 206:食虫 
	///  - 208:勢爪 
	///  - 210:武尻 
	///  - 267:祟り 
	///  - 273:加護 
	///  - 274:加護 
	///  - 275:加護 
	///  - 276:加護 
	///  - 277:加護 
	///  - 299:地獄 
	public static bool AffectMonsterAura(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Auras go through the ordinary monster condition path, so tolerance, the resistance
		// counter and AuraInfinity apply to them unless forced.
		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  オーラ
	///  - 127:樹海 
	///  - 128:砂塵 
	///  - 129:寿ぎ 
	///  - 130:逢魔 
	///  - 131:心臓 
	///  - 132:四肢 
	public static bool AffectMonsterAuraByMaxHP(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// affectOption is used as a rate against the monster's max life, and the resulting life
		// amount replaces affectOption for the condition.
		var damage = target.Status.GetMaxLifeWithRate(affect.affectOption, 100);
		// The amount is capped at int.MaxValue before being passed on, so a very large max life
		// cannot exceed the int range.
		var option = damage > int.MaxValue ? int.MaxValue : (int)damage;

		return AffectMonsterCondition(
			battleMaster,
			affecter, 
			target, 
			(Monster.ConditionFactor)optionParam, 
			roulette, 
			affect.affectRate,
			affect.affectValue,
			option,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常付与許可
	public static bool AffectMonsterCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		Monster.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isForce)
	{
		// baseReduce is the monster's profile tolerance for the factor; reduce is its current
		// tolerance after abilities. Only baseReduce decides whether the resistance counter grows.
		int baseReduce = 0;
		var reduce = GetMonsterConditionReduce(battleMaster, affecter as Hunter, target, factor, out baseReduce);
		
		// Counters are keyed by the factor's enum name; a factor never counted reads as 0.
		var resistCount = target.Condition.ConditionCounterList.ContainsKey(factor.ToString()) ? target.Condition.ConditionCounterList[factor.ToString()] : 0;
		// Each counted application closes the gap to 100 by one step: reduce 20, count 1 and
		// resistUp 4 gives floor(20 + 80 * 0.25) = 40, and count 4 reaches 100.
		var rotReduce = Mathf.FloorToInt(reduce + (100 - reduce) * ((float)resistCount / (float)BattleRules.Instance.resistUp));

		if (affecter != null)
		{
			// When the affecter's previous state is the monster-burst state, tolerance, stacking
			// and counting are all set aside for this roll and its duration.
			if(affecter.PrevState == "OnMonsterBurst")
			{
				rotReduce = 0;
				reduce = 0;
				resistCount = 0;
			}
		}
	
		var hunter = affecter as Hunter;
		var judgment = battleMaster.Judgment;
		// An AuraInfinity monster rejects every non-forced affect before the roll, since &&
		// short-circuits; forcing bypasses both the aura check and tolerance.
		var result = isForce || (!target.Condition.Check(Monster.ConditionFactor.AuraInfinity) && judgment.DecideWithRoulette(roulette, affectRate, rotReduce));
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterCondition>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.EffectValue = affectValue;
			proc.OptionValue = affectOption;
			// The time cut uses reduce, not the stacked rotReduce: 10 s with reduce 20 gives 8 s.
			var resistTime = affectTime * (100 - reduce) * 0.01f;
			// Each earlier count shortens time by another power of conditionTimeCut, floored at
			// conditionTimeMin: 8 s with cut 0.5 and count 1 gives 4 s; with a minimum of 3 s it
			// stays 4.
			proc.EffectTime = Mathf.Max(BattleRules.Instance.conditionTimeMin, resistTime*Mathf.Pow(BattleRules.Instance.conditionTimeCut, resistCount));

			// Counting happens only after a queued success and only for factors with a positive
			// profile tolerance, so failed rolls and non-responsible sides never raise resistance.
			if (baseReduce > 0)
			{
				MonsterConditionResistCount(target, factor);
			}

			// A Struggle applied by a hunter also increments that hunter's StruggleCount, only
			// when the command is queued.
			if (factor == Monster.ConditionFactor.Struggle && hunter != null)
			{
				hunter.Status.StruggleCount += 1;
			}
		}
		return result;
	}

	///  モンスター状態異常効果延長
	///  - 96:出血(時間(秒数))
	///  - 97:闇出血(時間(秒数))
	///  - 98:幻惑(時間(秒数))
	///  - 291:瘴気(時間(秒数))
	///  - 292:かまいたち(時間(秒数))
	///  - 293:暈し(時間(秒数))
	///  - 294:糸目(時間(秒数))
	///  - 295:畏怖(時間(秒数))
	///  - 296:衰弱(時間(秒数))
	///  - 297:衰弱(時間(秒数))
	public static bool AffectMonsterExtendCondition(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Forwards with the factor cast from optionParam; the full overload does not roll.
		return AffectMonsterExtendCondition(
			battleMaster,
			affecter,
			target, 
			(Monster.ConditionFactor)optionParam,
			roulette, 
			affect.affectRate,
			affect.affectTime,
			isForce
		);	
	}

	///  モンスター状態異常効果延長
	public static bool AffectMonsterExtendCondition(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target, 
		Monster.ConditionFactor factor,
		int roulette,
		int affectRate,
		float affectTime,
		bool isForce)
	{
		// Only an active factor can be extended; an inactive one returns false even when forced.
		var result = target.Condition.Check(factor);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterCondition>();
			proc.AffecterId = -1;
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.EffectValue = target.Condition.GetEffectValue(factor);
			proc.OptionValue = target.Condition.GetOptionValue(factor);
			// Current value and option are kept and the time grows by affectTime on top of the
			// remaining time; no tolerance or counter applies to extensions.
			proc.EffectTime = target.Condition.GetRemainTime(factor) + affectTime;
		}
		return result;
	}

	///  モンスター状態異常解除
	///  - 111:出血(状態枠)
	///  - 80:妙薬(樹海の加護の残り時間をゼロ) 
	///  - 81:妙薬(砂塵の加護の残り時間をゼロ) 
	///  - 82:妙薬(死の舞踏の残り時間をゼロ) 
	///  - 83:妙薬(絶対の構えの残り時間をゼロ) 
	///  - 105:妙薬(寿ぎの加護の残り時間をゼロ) 
	///  - 106:妙薬(冥加の残り時間をゼロ) 
	///  - 107:妙薬(剛健の加護の残り時間をゼロ) 
	///  - 108:妙薬(斬劇の残り時間をゼロ) 
	///  - 118:妙薬(剛撃の残り時間をゼロ) 
	///  - 174:妙薬(彷徨う亡霊の残り時間をゼロ) 
	///  - 176:妙薬(転がる眼球の残り時間をゼロ) 
	///  - 207:妙薬(荒れ狂う口の残り時間をゼロ) 
	///  - 209:妙薬(荒ぶる爪の残り時間をゼロ) 
	///  - 211:妙薬(蠢く尻尾の残り時間をゼロ) 
	///  - 269:祟り(祟りの加護の残り時間をゼロ) 
	///  - 283:妙薬(加護の残り時間をゼロ) 
	///  - 284:妙薬(加護の残り時間をゼロ) 
	///  - 285:妙薬(加護の残り時間をゼロ) 
	///  - 286:妙薬(加護の残り時間をゼロ) 
	///  - 287:妙薬(加護の残り時間をゼロ) 
	///  - 300:妙薬(加護の残り時間をゼロ) 
	public static bool AffectMonsterClearCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// optionParam names the factor to remove; for aura clears it matches the aura's own factor
		// number.
		return AffectMonsterClearCondition(
			battleMaster,
			affecter,
			target,
			(Monster.ConditionFactor)optionParam,
			roulette,
			affect.affectRate, 
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			isForce
		);	
	}

	///  状態異常解除
	public static bool AffectMonsterClearCondition(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		Monster.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// Clears are rolled by rate only; tolerance and AuraInfinity are not consulted.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterClearCondition>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
		}
		return result;
	}

	///  全状態異常回復
	///  - 88:妙薬(薬草系)
	public static bool AffectMonsterClearConditionAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// No factor is passed; the full overload marks the command with IsAllFactor.
		return AffectMonsterClearConditionAll(
			battleMaster,
			affecter, 
			target,
			roulette,
			affect.affectRate,
			isForce
		);	
	}

	///  全状態異常回復
	public static bool AffectMonsterClearConditionAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		int affectRate,
		bool isForce)
	{
		// Rolls once and clears every condition through a single command.
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterClearCondition>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.IsAllFactor = true;
		}
		return result;
	}

	///  出血時間かDoTのパーセントを直接入れる（これだけ特化で良いので一行でオーバーロードを作る）
	///  - 112:再生(A112:パーセント,B分秒,C0)
	///  - 113:再生(A113:パーセント,B分秒,C0)
	public static bool AffectMonsterRegeneration(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// affectId 113 keeps the value's sign; 112 and any other ID routed here negate it.
		return AffectMonsterRegeneration(
			battleMaster,
			affecter,
			target,
			(Monster.ConditionFactor)optionParam,
			roulette,
			affect.affectRate,
			affect.affectValue,
			affect.affectOption,
			affect.affectTime,
			affect.affectId == 113,
			isForce
		);

	}

	///  出血時間かDoTのパーセントを直接入れる（これだけ特化で良いので一行でオーバーロードを作る）
	public static bool AffectMonsterRegeneration(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		Monster.ConditionFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		long affectOption,
		float affectTime,
		bool isRate,
		bool isForce)
	{
		// The signed value then goes through AffectMonsterCondition, so regeneration is subject to
		// tolerance, stacking and AuraInfinity unless forced.
		return AffectMonsterCondition(
			battleMaster,
			affecter,
			target,
			factor,
			roulette,
			affectRate,
			isRate ? affectValue : -affectValue,
			affectOption,
			affectTime,
			isForce
		);
	}

	///  モンスター状態異常攻防強化付与許可
	///  - 23:変身 
	///  - 29:魔変身 
	///  - 53:鎧変身 
	///  - 55:力変身 
	///  - 73:色変身 
	public static bool AffectMonsterBuffStatusUp(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Raise variant: value unchanged, direction true.
		return AffectMonsterBuffStatus(
			battleMaster,
			affecter, 
			target, 
			(Monster.BuffStatusFactor)optionParam,
			roulette, 
			affect.affectRate,
			affect.affectValue,
			affect.affectTime,
			true,
			isForce
		);	
	}

	///  モンスター状態異常攻防強化付与許可
	///  - 24:退化 
	///  - 30:魔化 
	///  - 54:鎧退化 
	///  - 56:力変退化 
	///  - 74:色退化 
	public static bool AffectMonsterBuffStatusDown(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Lower variant: 15 becomes -15 with direction false.
		return AffectMonsterBuffStatus(
			battleMaster,
			affecter, 
			target, 
			(Monster.BuffStatusFactor)optionParam,
			roulette, 
			affect.affectRate,
			-affect.affectValue,
			affect.affectTime,
			false,
			isForce
		);	
	}

	///  モンスター状態異常攻防強化付与許可
	public static bool AffectMonsterBuffStatus(
		BattleMaster battleMaster,
		Battler affecter,
		Monster target, 
		Monster.BuffStatusFactor factor,
		int roulette,
		int affectRate,
		long affectValue,
		float affectTime,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		// Buffs are gated by the rate roll alone, without tolerance or counters.
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
			proc.Status = tf;
			proc.EffectValue = affectValue;
			proc.EffectTime = affectTime;
		}
		return result;
	}

	///  モンスター状態異常强化解除
	public static bool AffectMonsterClearBuffStatus(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Clears a single BuffStatusFactor named by optionParam.
		return AffectMonsterClearBuffStatus(
			battleMaster,
			affecter, 
			target,
			(Monster.BuffStatusFactor)optionParam,
			roulette,
			affect.affectRate,
			isForce
		);	
	}

	///  モンスター状態異常强化解除
	public static bool AffectMonsterClearBuffStatus(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		Monster.BuffStatusFactor factor,
		int roulette,
		int affectRate,
		bool isForce)
	{
		// Rolled by rate only; the command carries the one factor to remove.
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterClearBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			proc.Factor = factor;
		}
		return result;
	}

	///  モンスター状態異常强化解除
	///  - 89:妙薬(薬草系) 
	///  - 90:変怪(悪魔系) 
	public static bool AffectMonsterClearBuffStatusUpAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Passes true so the command clears every raised buff.
		return AffectMonsterClearBuffStatusAll(
			battleMaster,
			affecter, 
			target,
			roulette,
			affect.affectRate,
			true,
			isForce
		);	
	}

	///  モンスター状態異常强化解除
	///  - 89:妙薬(薬草系) 
	///  - 90:変怪(悪魔系) 
	public static bool AffectMonsterClearBuffStatusDownAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		Simulation.SimJsonAffectParamData affect,
		int optionParam,
		bool isForce)
	{
		// Passes false so the command clears every lowered buff.
		return AffectMonsterClearBuffStatusAll(
			battleMaster,
			affecter, 
			target,
			roulette,
			affect.affectRate,
			false,
			isForce
		);	
	}

	///  モンスター状態異常强化解除
	public static bool AffectMonsterClearBuffStatusAll(
		BattleMaster battleMaster,
		Battler affecter, 
		Monster target,
		int roulette,
		int affectRate,
		bool tf,
		bool isForce)
	{
		var judgment = battleMaster.Judgment;
		var result = isForce || judgment.DecideWithRoulette(roulette, affectRate);
		if (target.Status.IsResponsible && result)
		{
			var proc = battleMaster.Enqueue<Rpg.Battle.Command.MonsterClearBuffStatus>();
			proc.AffecterId = (affecter == null ? -1 : affecter.Id );
			proc.TargetId = target.Id;
			// Exactly one of the two all-flags is set, and Factor is left unset.
			if (tf)
			{
				proc.IsAllUpFactor = true;		
			}
			else
			{
				proc.IsAllDownFactor = true;		
			}
		}
		return result;
	}

	///  ハンター状態異常耐性値
	private static int GetHunterConditionReduce(BattleMaster battleMaster, Hunter hunter, Monster monster, Hunter.ConditionFactor factor)
	{
		// Each listed factor asks the hunter's abilities for a tolerance, passing the same first
		// code and a factor-specific second code; hunter serves as both owner and target. The
		// result feeds the roll in AffectHunterCondition.
		switch (factor)
		{
		case Hunter.ConditionFactor.Poison:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 18);
		case Hunter.ConditionFactor.Blind:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 19);
		case Hunter.ConditionFactor.Weak:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 20);
		case Hunter.ConditionFactor.Seal:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 54);
		case Hunter.ConditionFactor.Fear:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 21);
		case Hunter.ConditionFactor.Stun:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 22);
		case Hunter.ConditionFactor.Flames:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 23);
		case Hunter.ConditionFactor.Freeze:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 24);
		case Hunter.ConditionFactor.Bind:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 25);
		case Hunter.ConditionFactor.Petrify:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 26);
		case Hunter.ConditionFactor.Heat:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 27);
		case Hunter.ConditionFactor.Cold:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 28);
		case Hunter.ConditionFactor.Confusion:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 29);
		case Hunter.ConditionFactor.Shock:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 30);
		case Hunter.ConditionFactor.Sleep:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 33);
		case Hunter.ConditionFactor.Quake:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 32);
		case Hunter.ConditionFactor.Berserk:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 124);
		case Hunter.ConditionFactor.Zombie:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 126);
		case Hunter.ConditionFactor.Suppression:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 136);
		case Hunter.ConditionFactor.Sick:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 138);
		case Hunter.ConditionFactor.Curse:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 147);
		case Hunter.ConditionFactor.Suffocation:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 149);
		case Hunter.ConditionFactor.Absorb:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 151);
		case Hunter.ConditionFactor.Slush:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 158);
		case Hunter.ConditionFactor.Panic:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 162);
		case Hunter.ConditionFactor.LifeSpan:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 168);
		case Hunter.ConditionFactor.Dark:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 160);
		case Hunter.ConditionFactor.Rot:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 164);
		case Hunter.ConditionFactor.Fever:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 166);
		case Hunter.ConditionFactor.Contrariness:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 171);
		case Hunter.ConditionFactor.Bleed:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 173);
		case Hunter.ConditionFactor.Bubble:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 187);
		case Hunter.ConditionFactor.Glare:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 189);
		case Hunter.ConditionFactor.Charm:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 191);
		case Hunter.ConditionFactor.Slip:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 215);
		case Hunter.ConditionFactor.Shackle:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 217);
		case Hunter.ConditionFactor.Bladespill:
			return hunter.Ability.Affect(battleMaster, hunter, monster, 4, 226);
		// Factors without a case have no tolerance, so only the affect's rate decides whether they
		// land.
		default:
			return 0;
		}
	}

	///  モンスター状態異常耐性値
	private static int GetMonsterConditionReduce(BattleMaster battleMaster, Hunter hunter, Monster monster, Monster.ConditionFactor factor, out int baseReduce)
	{
		// Every case sets both outputs: baseReduce from the monster's profile data, and the
		// current tolerance from the monster's tolerance members, some of which take the battle
		// and hunter.
		switch (factor)
		{
		case Monster.ConditionFactor.Poison:
			baseReduce = monster.Status.Profile.monsterData.defencePoison;
			return monster.PoisonTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Blind:
			baseReduce = monster.Status.Profile.monsterData.defenceDarkness;
			return monster.BlindTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Weak:
			baseReduce = monster.Status.Profile.monsterData.defenceWeak;
			return monster.WeakTolerance(battleMaster, hunter);
		// Angry tolerance is passed through the monster's passive abilities, which may adjust
		// AngryTolerance before it is returned.
		case Monster.ConditionFactor.Angry:
			baseReduce = monster.Status.Profile.monsterData.angry;
			var angryReduce = monster.PassiveAbility.Affect(battleMaster, hunter, monster, 44, monster.AngryTolerance);
			return angryReduce;
		// Struggle uses the agony profile value; the tolerance is a plain property that does not
		// depend on the hunter.
		case Monster.ConditionFactor.Struggle:
			baseReduce = monster.Status.Profile.monsterData.defenceAgony;
			return monster.StruggleTolerance;
		case Monster.ConditionFactor.StruggleOut:
			// A grounded monster returns 100 for both, so rotReduce is 100 and the duration factor
			// (100 - 100) drives EffectTime down to conditionTimeMin; because baseReduce is 100,
			// each success still adds to the counter.
			baseReduce = monster.Status.IsGround ? 100 : monster.Status.Profile.monsterData.defenceAgony;
			return monster.Status.IsGround ? 100 : monster.StruggleTolerance;
		case Monster.ConditionFactor.Stun:
			baseReduce = monster.Status.Profile.monsterData.defenceKnockout;
			return monster.StunTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Sleep:
			baseReduce = monster.Status.Profile.monsterData.defenceSleep;
			return monster.SleepTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Flames:
			baseReduce = monster.Status.Profile.monsterData.defenceFrame;
			return monster.FlamesTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Freeze:
			baseReduce = monster.Status.Profile.monsterData.defenceFreeze;
			return monster.FreezeTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Bind:
			baseReduce = monster.Status.Profile.monsterData.defenceSpell;
			return monster.BindTolerance(battleMaster, hunter);
		case Monster.ConditionFactor.Shock:
			baseReduce = monster.Status.Profile.monsterData.defenceShock;
			return monster.ShockTolerance(battleMaster, hunter);
		// The remaining factors use tolerance properties without battle or hunter arguments.
		case Monster.ConditionFactor.Burn:
			baseReduce = monster.Status.Profile.monsterData.defenceBurn;
			return monster.BurnTolerance;
		case Monster.ConditionFactor.Frostbite:
			baseReduce = monster.Status.Profile.monsterData.defenceFrostbite;
			return monster.FrostbiteTolerance;
		case Monster.ConditionFactor.Tangle:
			baseReduce = monster.Status.Profile.monsterData.defenceTangle;
			return monster.TangleTolerance;
		case Monster.ConditionFactor.Absorb:
			baseReduce = monster.Status.Profile.monsterData.defenceAbsorb;
			return monster.AbsorbTolerance;
		case Monster.ConditionFactor.Sick:
			baseReduce = monster.Status.Profile.monsterData.defenceSick;
			return monster.SickTolerance;
		case Monster.ConditionFactor.Fever:
			baseReduce = monster.Status.Profile.monsterData.defenceFever;
			return monster.FeverTolerance;
		case Monster.ConditionFactor.Glare:
			baseReduce = monster.Status.Profile.monsterData.defenceGlare;
			return monster.GlareTolerance;
		case Monster.ConditionFactor.Curse:
			baseReduce = monster.Status.Profile.monsterData.defenceCurse;
			return monster.CurseTolerance;
		case Monster.ConditionFactor.Bleed:
			baseReduce = monster.Status.Profile.monsterData.defenceBleed;
			return monster.BleedTolerance;
		// Unlisted factors report 0 for both, so they roll against the rate alone and are never
		// counted.
		default:
			baseReduce = 0;
			return 0;
		}
	}

	///  モンスター状態異常の耐性カウント加算
	private static void MonsterConditionResistCount(Monster monster, Monster.ConditionFactor factor)
	{
		// Reads the current count, treating a missing key as 0.
		var count = monster.Condition.ConditionCounterList.ContainsKey(factor.ToString()) ? monster.Condition.ConditionCounterList[factor.ToString()] : 0;
		count++;
		// The indexer adds the key on first use and overwrites it afterwards, so the first counted
		// application stores 1.
		monster.Condition.ConditionCounterList[factor.ToString()] = count;
	}
}}
