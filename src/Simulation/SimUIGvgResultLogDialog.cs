/*
 * Fills a guild battle result dialog from one record: the win or lose object, names, rating, rank,
 * scores and rates, three rows of battle and guard figures, MVP names and the player's own
 * results. Setup is the only public entry point, and GetRating and GetPercent format the values it
 * needs. The animation, scroll view and buttons are exposed read-only.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIGvgResultLogDialog : MonoBehaviour
    {
        [SerializeField] Animation _anime;
        [SerializeField] SimUIScrollView _scrollView;
        [SerializeField] GameObject _goWin;
        [SerializeField] GameObject _goLose;
        [SerializeField] SimUIButton _buttonOk;
        [SerializeField] SimUIButton _buttonGuild;
        [SerializeField] SimUIButton _buttonRival;
        [SerializeField] SimUIButton _buttonLog;
        [SerializeField] UILabel _labelTitle;
        [SerializeField] UILabel _labelGuild;
        [SerializeField] UILabel _labelRival;
        [SerializeField] UILabel _labelRating;
        [SerializeField] UILabel _labelRank;
        [SerializeField] UILabel _labelGuildScore;
        [SerializeField] UILabel _labelRivalScore;
        [SerializeField] UILabel _labelScore;
        [SerializeField] UILabel _labelRate;
        [SerializeField] UILabel _labelRateText;
        [SerializeField] UILabel _labelGuildPoint;
        /// <summary>
        /// Setup indexes both label arrays at 0 to 2, so each needs at least three entries, as do
        /// battleScore, guardDefeat and guardBattle in the record.
        /// </summary>
        [SerializeField] UILabel[] _labelBattleScore;
        [SerializeField] UILabel[] _labelBattleGuard;
        [SerializeField] UILabel _labelMvpGuilaName;
        [SerializeField] UILabel _labelMvpHunterName;
        [SerializeField] UILabel _labelMyScore;
        [SerializeField] UILabel _labelMyRate;
        [SerializeField] UILabel _labelMyRateText;
        [SerializeField] UILabel _labelMyGuildPoint;


        #region Properties

        public Animation anime
        {
            get { return _anime; }
        }
        public SimUIScrollView scrollView
        {
            get { return _scrollView; }
        }
        public SimUIButton buttonOk
        {
            get { return _buttonOk; }
        }
        public SimUIButton buttonGuild
        {
            get { return _buttonGuild; }
        }
        public SimUIButton buttonRival
        {
            get { return _buttonRival; }
        }
        public SimUIButton buttonLog
        {
            get { return _buttonLog; }
        }

        #endregion Properties

        #region Public

        public void Setup(SimJsonGvGRecordLogData recordData)
        {
            // Driven by the same flag with opposite values, so exactly one of the win and lose
            // objects is active.
            _goWin.SetActive(recordData.win);
            _goLose.SetActive(!recordData.win);
            _labelTitle.text = recordData.title;
            _labelGuild.text = recordData.name;
            _labelRival.text = recordData.rivalName;
            _labelRating.text = GetRating(recordData.rating);
            // The rank is inserted into the guild_result_rank02 text rather than shown as a bare
            // number.
            _labelRank.text = SysTextData.GetText("guild_result_rank02", new object[]{ recordData.rank });
            // スコア
            _labelGuildScore.text = recordData.guildScore.ToString();
            _labelRivalScore.text = recordData.rivalScore.ToString();
            // guildScore is shown twice: once beside the rival score and again next to the rate
            // and guild point labels.
            _labelScore.text      = recordData.guildScore.ToString();
            // The rate gets a × prefix, e.g. a guildRate of 2 shows as ×2.
            _labelRate.text       = "×" + recordData.guildRate.ToString();
            _labelRateText.text   = recordData.guildRateText;
            _labelGuildPoint.text = recordData.guildPoint.ToString();

            // 戦力討伐
            _labelBattleScore[0].text = recordData.battleScore[0].ToString();
            _labelBattleScore[1].text = recordData.battleScore[1].ToString();
            _labelBattleScore[2].text = recordData.battleScore[2].ToString();
            // Each guard row joins a percent text and a defeat/battle count text; e.g. 3 defeats
            // in 4 battles gives 75 for the percent and 3 and 4 for the count.
            int percent = GetPercent(recordData.guardDefeat[0], recordData.guardBattle[0]);
            _labelBattleGuard[0].text = SysTextData.GetText("guild_result_percent", new object[]{ percent }) +
                                        SysTextData.GetText("guild_result_battle_count", new object[]{ recordData.guardDefeat[0], recordData.guardBattle[0] });
            percent = GetPercent(recordData.guardDefeat[1], recordData.guardBattle[1]);
            _labelBattleGuard[1].text = SysTextData.GetText("guild_result_percent", new object[]{ percent }) +
                                        SysTextData.GetText("guild_result_battle_count", new object[]{ recordData.guardDefeat[1], recordData.guardBattle[1] });
            percent = GetPercent(recordData.guardDefeat[2], recordData.guardBattle[2]);
            _labelBattleGuard[2].text = SysTextData.GetText("guild_result_percent", new object[]{ percent }) +
                                        SysTextData.GetText("guild_result_battle_count", new object[]{ recordData.guardDefeat[2], recordData.guardBattle[2] });

            // mvp 
            _labelMvpGuilaName.text = recordData.mvpGuild;
            _labelMvpHunterName.text = recordData.mvpName;

            _labelMyScore.text = recordData.playerScore.ToString();
            _labelMyRate.text  = recordData.playerRate.ToString();
            _labelMyRateText.text = recordData.playerRateText;
            _labelMyGuildPoint.text = recordData.playerPoint.ToString();
        }

        #endregion Public

        #region Private
        string GetRating(int rating)
        {
            // Positive values get an explicit plus sign, e.g. 5 gives "+5"; zero and negative
            // values use plain ToString, giving "0" or "-3".
            if (0 < rating) return "+" + rating;
            return rating.ToString();
        }

        int GetPercent(float defeat, float battle)
        {
            // No defeats gives 0 even when battle is 0, and defeats with no battles give 100, so
            // the division below never runs with a zero divisor.
            if (defeat <= 0) return 0;
            if (battle <= 0) return 100;
            float percent = defeat / battle;
            // The cast truncates toward zero, e.g. 1 in 3 gives 0.333 × 100 = 33.33, shown as 33;
            // defeats above battles produce values over 100.
            return (int)(percent * 100);
        }

        #endregion Private
    }
} // namespace Simulation
