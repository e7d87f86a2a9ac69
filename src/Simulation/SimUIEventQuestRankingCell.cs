/*
 * Fills one ranking row with rank, name, score, player and guild buttons, a guild rank icon, an
 * optional item icon and a hunter rank. Setup overloads take PvP ranking arrays, player data with
 * an int or long score, contest rankings or contest guild rankings. The array overloads keep the
 * array and index, and WrapSetup, hooked to the cell's onWrapSetup in Start, calls the matching
 * overload with a new index when the row is reused; type_ and range_ pick that overload. In the
 * Rival range scores are shown as times through timeString, otherwise as numbers or point text.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIEventQuestRankingCell : MonoBehaviour
    {
        // ランキング情報
        private SimJsonPvPRankingData[] jsonDatas_ = null;
        private SimJsonContestRankingData[] jsonContestDatas_ = null;
        private SimJsonContestGuildRankingData[] jsonContestGuildDatas_ = null;
        /// <summary>
        /// Saved by every overload and passed back by WrapSetup, so a reused row keeps the same
        /// score format.
        /// </summary>
        private SimPvpRankingRange range_;

        /// <summary>
        /// Saved by the array overloads so WrapSetup can rebuild the row; itemId_ is reused for the
        /// PvP item icon path.
        /// </summary>
        private int  listIndex_ = 0;
        private int  itemId_ = 0;

        private PvpRankingCellType type_;

        // ボタン
        [SerializeField]
        private SimUIButton _button = null;
        public SimUIButton button { get { return _button; } }

        // ギルドボタン
        [SerializeField]
        private SimUIButton _buttonGuild = null;
        public SimUIButton buttonGuild { get { return _buttonGuild; } }

        // 順位
        [SerializeField]
        private UILabel[] _labelRanks = null;

        // ユーザー名.
        [SerializeField]
        private UILabel _labelName = null;

        // 獲得スコア
        [SerializeField]
        private UILabel _labelScore = null;

        [SerializeField]
        private SimUITextureLoader _texScore = null;
        // ギルドアイコン画像
        [SerializeField]
        private UISprite _spriteGuildIcon = null;

        // ハンターレート
        [SerializeField]
        private SimUIHunterRank _hunterRank = null;

        // セル.
        [SerializeField]
        private SimUICell _cell = null;
        /// <summary>
        /// Subscribes only when a SimUICell is assigned, so rows without one are never redrawn by
        /// scrolling.
        /// </summary>
        private void Start()
        {
            if (_cell != null)
            {
                _cell.onWrapSetup += WrapSetup;
            }
        }

        // Simモード
        public void Setup(SimJsonPvPRankingData[] jsonDatas, int listIndex, int itemId, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            jsonDatas_ = jsonDatas;
            listIndex_ = listIndex;
            itemId_ = itemId;
            // listIndex must be a valid index into jsonDatas; the row shows that entry.
            SimJsonPvPRankingData jsonData = jsonDatas_[listIndex_];

            _labelRanks.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("pvp_ranking_rank", jsonData.rank));
            _labelName.text = jsonData.name;

            if (range == SimPvpRankingRange.Rival)
            {
                // The minute-second text and the hundredths suffix from timeString are joined into
                // one label.
                _labelScore.text = timeString(jsonData.score)[0] + timeString(jsonData.score)[1];
            }
            else
            {
                _labelScore.text = jsonData.score.ToString();
            }

            // Pressing the row's button reports the user id as its button number; the guild button
            // carries the guild id instead.
            button.buttonNo = jsonData.userId;

            // A guildId of 0 means no guild: the guild button is hidden and the icon sprite is
            // left unchanged.
            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else
            {
                buttonGuild.isDisplay = false;
            }

            // アイテムアイコン.
            _texScore.filename = DRAROTEC.SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);

            // ハンターランク.
            _hunterRank.Setup(jsonData.hunteRank);
            type_ = PvpRankingCellType.Pvp;
        }

        // クライアント生成用
        public void Setup(SimJsonPlayerData jsonData, int score, int itemId, bool isDisplyRank = true, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            // ランキング情報.
            _labelRanks.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("pvp_ranking_rank", "1"));

            _labelName.text = jsonData.name;
            if (range == SimPvpRankingRange.Rival)
            {
                _labelScore.text = timeString(score)[0] + timeString(score)[1];
            }
            else
            {
                _labelScore.text = score.ToString();
            }
            button.buttonNo = jsonData.userId;

            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else
            {
                buttonGuild.isDisplay = false;
            }
            // アイテムがある場合.
            if (itemId != 0)
            {
                // アイテムアイコン.
                _texScore.filename = DRAROTEC.SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);
            }
            else
            {
                // Without an item the label is set again: Rival keeps the time text, other ranges
                // switch to the compe_point text, and the item icon is hidden.
                if (range == SimPvpRankingRange.Rival)
                {
                    _labelScore.text = timeString(score)[0] + timeString(score)[1];
                }
                else
                {
                    _labelScore.text = DRAROTEC.SysTextData.GetText("compe_point", score);
                }
                _texScore.gameObject.SetActive(false);
            }
            // ハンターランク.
            _hunterRank.Setup(jsonData.rank);
            // ギルドランキング時.
            _hunterRank.gameObject.SetActive(isDisplyRank);
            type_ = PvpRankingCellType.Pvp;
        }

        public void Setup(SimJsonPlayerData jsonData, long score, int itemId, bool isDisplyRank = true, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            // ランキング情報.
            _labelRanks.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("pvp_ranking_rank", "1"));

            // Unlike the int overload this one shows the guild name and never formats the score as
            // a time, whatever the range.
            _labelName.text = jsonData.guildName;
            _labelScore.text = score.ToString();
            button.buttonNo = jsonData.userId;

            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else
            {
                buttonGuild.isDisplay = false;
            }
            // アイテムがある場合.
            if (itemId != 0)
            {
                // アイテムアイコン.
                _texScore.filename = DRAROTEC.SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);
            }
            else
            {
                _labelScore.text = DRAROTEC.SysTextData.GetText("compe_point", score);
                _texScore.gameObject.SetActive(false);
            }
            // ハンターランク.
            _hunterRank.Setup(jsonData.rank);
            // ギルドランキング時.
            _hunterRank.gameObject.SetActive(isDisplyRank);
            type_ = PvpRankingCellType.Pvp;
        }

        public void Setup(SimJsonContestRankingData[] jsonDatas, int listIndex, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            jsonContestDatas_ = jsonDatas;
            listIndex_ = listIndex;
            SimJsonContestRankingData jsonData = jsonContestDatas_[listIndex_];

            _labelRanks.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("pvp_ranking_rank", jsonData.rank));
            _labelName.text = jsonData.name;

            if (range == SimPvpRankingRange.Rival)
            {
                _labelScore.text = timeString(jsonData.score)[0] + timeString(jsonData.score)[1];
            }
            else
            {
                _labelScore.text = DRAROTEC.SysTextData.GetText("compe_point", jsonData.score);
            }
            button.buttonNo = jsonData.userId;

            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else
            {
                buttonGuild.isDisplay = false;
            }
            // Contest rows carry no item or hunter rank, so both objects are hidden.
            _texScore.gameObject.SetActive(false);
            _hunterRank.gameObject.SetActive(false);
            type_ = PvpRankingCellType.Contest;
        }

        public void Setup(SimJsonContestGuildRankingData[] jsonDatas, int listIndex, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            jsonContestGuildDatas_ = jsonDatas;
            listIndex_ = listIndex;
            SimJsonContestGuildRankingData jsonData = jsonContestGuildDatas_[listIndex_];

            _labelRanks.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("pvp_ranking_rank", jsonData.rank));
            _labelName.text = jsonData.name;

            if (range == SimPvpRankingRange.Rival)
            {
                _labelScore.text = timeString(jsonData.score)[0] + timeString(jsonData.score)[1];
            }
            else
            {
                _labelScore.text = DRAROTEC.SysTextData.GetText("compe_point", jsonData.score);
            }

            // The row button carries the guild leader's id here, so a press refers to that user.
            button.buttonNo = jsonData.guildLeaderId;

            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else
            {
                buttonGuild.isDisplay = false;
            }
            _texScore.gameObject.SetActive(false);
            _hunterRank.gameObject.SetActive(false);
            type_ = PvpRankingCellType.Contest;
        }

        /// <summary>
        /// Returns the minute-second text and a hundredths suffix as two parts, with dash
        /// placeholders in both for a negative time.
        /// </summary>
        string[] timeString(int time)
        {
            string[] times = new string[2];

            // アプリ不具合の為エラー表示の時間がマイナスに返ってくるので回避
            if (time < 0)
            {
                times[0] = DRAROTEC.SysTextData.GetText("quest_detail_score", "--", "--");
                times[1] = ".--"; 
            }
            else
            {
                // time is treated as milliseconds: 83456 gives ms 45, msec 83, minute 1 and second
                // 23, so times[0] is the quest_detail_score text with "01" and "23" and times[1]
                // is ".45".
                int ms = time % 1000 / 10;
                int msec = time / 1000;
                int minute = msec / 60;
                int second = msec % 60;
                times[0] = DRAROTEC.SysTextData.GetText("quest_detail_score", minute.ToString("00"), second.ToString("00"));
                times[1] = "." + ms.ToString("00");
            }
            return times;
        }

        /// <summary>
        /// cellNo is not used; only listIndex changes, and the stored array, range and item id are
        /// reused.
        /// </summary>
        public void WrapSetup(int cellNo, int listIndex)
        {
            switch (type_)
            {
                case PvpRankingCellType.Pvp:
                default:
                    // Pvp rows are redrawn in the range they were first set up with.
                    Setup(jsonDatas_, listIndex, itemId_, range_);
                    break;
                case PvpRankingCellType.Contest:
                    // Both contest overloads set type_ to Contest, so range_ Guild is what tells
                    // the guild array apart from the player array.
                    if (range_ == SimPvpRankingRange.Guild)
                    {
                        Setup(jsonContestGuildDatas_, listIndex, range_);
                    }
                    else
                    {
                        Setup(jsonContestDatas_, listIndex, range_);
                    }
                    break;
            }
         }
    }
}
