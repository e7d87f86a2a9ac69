/*
 * Fills one ranking list cell from PvP ranking data, a single player's streak entry, or contest
 * ranking data, and refreshes itself when the scroll view reuses it for another list index. Each
 * Setup overload writes the rank labels, name, score, user button and guild button, and records in
 * type_ which kind of data it holds. Start hooks WrapSetup to the cell's wrap event. WrapSetup
 * then calls the matching Setup again with the arrays stored by the list overloads.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIPvpRankingCell : MonoBehaviour
	{

        /// <summary>
        /// Kept so WrapSetup can re-run Setup for a new index without the caller passing the data
        /// again.
        /// </summary>
        private SimJsonPvPRankingData[] jsonDatas_;
        private SimJsonContestRankingData[] jsonContestDatas_;
        private SimPvpRankingRange range_;
        private int listIndex_;
        private int itemId_;
        /// <summary>
        /// Chooses which Setup overload WrapSetup calls; any value other than Contest is handled as
        /// Pvp.
        /// </summary>
        private PvpRankingCellType type_;

        // inspector
        [SerializeField]
        private SimUIButton _button;
        [SerializeField]
        private SimUIButton _buttonGuild;
        [SerializeField]
        private UILabel[] _labelRanks;
        [SerializeField]
        private UILabel _labelName;
        [SerializeField]
        private UILabel _labelScore;
        [SerializeField]
        private SimUITextureLoader _texScore;
        [SerializeField]
        private UISprite _spriteGuildIcon;
        [SerializeField]
        private SimUIHunterRank _hunterRank;
        [SerializeField]
        private SimUICell _cell;

        // property
        public SimUIButton button { get { return _button; } }
        public SimUIButton buttonGuild { get { return _buttonGuild; } }
       
        // event method
        private void Start()
        {
            // Without a SimUICell the cell is never refreshed on wrap and keeps whatever Setup
            // last wrote.
            if (_cell != null)
            {
                _cell.onWrapSetup += WrapSetup;
            }
        }


        /// <summary>
        /// PvPランキング設定
        /// </summary>
        public void Setup(
            SimJsonPvPRankingData[] jsonDatas, 
            int listIndex, 
            int itemId,
            SimPvpRankingRange range = SimPvpRankingRange.Rival) {

            range_ = range;
            jsonDatas_ = jsonDatas;
            listIndex_ = listIndex;
            itemId_ = itemId;
            SimJsonPvPRankingData jsonData = jsonDatas_[listIndex_];
            // Every rank label gets the same text.
            _labelRanks.ForEach(p => p.text = SysTextData.GetText("pvp_ranking_rank", jsonData.rank));
            _labelName.text = jsonData.name;
            _labelScore.text = jsonData.score.ToString();
            button.buttonNo = jsonData.userId;
            // A guild id of 0 hides the guild button. Otherwise the button number carries the
            // guild id and the icon shows the guild rank.
            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else {
                buttonGuild.isDisplay = false;
            }

            // The score icon is the item icon for itemId.
            _texScore.filename = SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);
            _hunterRank.Setup(jsonData.hunteRank);
            type_ = PvpRankingCellType.Pvp;
        }
        /// <summary>
        /// Pvp-連勝ランキング設定
        /// </summary>
        public void Setup(SimJsonPlayerData jsonData, int score, int itemId, bool isDisplyRank = true, SimPvpRankingRange range = SimPvpRankingRange.Rival) {
            range_ = range;
            // The rank is always shown as 1 in this overload.
            _labelRanks.ForEach(p => p.text = SysTextData.GetText("pvp_ranking_rank", "1"));
            _labelName.text = jsonData.name;
            _labelScore.text = score.ToString();
            button.buttonNo = jsonData.userId;
            if (jsonData.guildId != 0)
            {
                buttonGuild.isDisplay = true;
                buttonGuild.buttonNo = jsonData.guildId;
                _spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(jsonData.guildLv);
            }
            else {
                buttonGuild.isDisplay = false;
            }
            // An itemId of 0 switches the score to contest points and hides the score icon.
            if (itemId != 0) {
                _texScore.filename = SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);
            }
            else {
                //プレイヤー情報アイテムID固定の場合はコンテストポイントになる
                _labelScore.text = SysTextData.GetText("compe_point", score);
                _texScore.gameObject.SetActive(false);
            }
            _hunterRank.Setup(jsonData.rank);

            _hunterRank.gameObject.SetActive(isDisplyRank);
            type_ = PvpRankingCellType.Pvp;
        }


        /// <summary>
        /// コンテストランキング設定
        /// </summary>
        public void Setup(SimJsonContestRankingData[] jsonDatas, int listIndex, SimPvpRankingRange range = SimPvpRankingRange.Rival)
        {
            range_ = range;
            jsonContestDatas_ = jsonDatas;
            listIndex_ = listIndex;
            SimJsonContestRankingData jsonData = jsonContestDatas_[listIndex_];
            _labelRanks.ForEach(p => p.text = SysTextData.GetText("pvp_ranking_rank", jsonData.rank));
            _labelName.text = jsonData.name;
            _labelScore.text = SysTextData.GetText("compe_point", jsonData.score);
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

            // Contest cells show neither a score icon nor a hunter rank.
            _texScore.gameObject.SetActive(false);
            _hunterRank.gameObject.SetActive(false);
            type_ = PvpRankingCellType.Contest;
        }

        /// <summary>
        /// cellNo is unused; only listIndex selects the entry. The Pvp branch reuses the stored
        /// item id and passes the Rival range.
        /// </summary>
        public void WrapSetup(int cellNo, int listIndex) {
            switch (type_) { 
                case PvpRankingCellType.Pvp:
                default:
                    Setup(jsonDatas_, listIndex, itemId_, SimPvpRankingRange.Rival);
                    break;
                case PvpRankingCellType.Contest:
                    
                    Setup(jsonContestDatas_, listIndex, range_);
                    break;
            }
        }
    }
}
