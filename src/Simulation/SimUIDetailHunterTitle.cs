/*
 * Fills a profile's title bar in one of two ways. From a player's data, it shows name, level,
 * degree, rank, weapon icon, and guild, friend and block-list markers. From bare hunter data, it
 * hides the player-specific markers and puts a fixed text in place of the name. The two guild
 * helpers let callers update the guild icons separately.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIDetailHunterTitle : MonoBehaviour
	{
        [SerializeField] private UILabel _labelName;
        [SerializeField] private UILabel _labelLevel;

        [SerializeField] private SimUIHunterDegree _hunterDegree;
		[SerializeField] private SimUIHunterRank _hunterRank;
        [SerializeField] private UISprite _spriteWeaponIcon;

        [SerializeField] private GameObject[] _goFriendStatus;
        [SerializeField] private GameObject _goBlackStatus;

        [SerializeField] private GameObject _goFavorite;
        [SerializeField] private UISprite _spriteGuildRank;
        [SerializeField] private GameObject _goGuildMember;

        /// <summary>
        /// Only the friend status object whose index equals playerData.friend is shown; a value
        /// outside the array shows none. The black list marker is on when the user id appears in
        /// the loaded list, and off when no list is loaded.
        /// </summary>
        public void Setup(SimJsonPlayerData playerData)
        {
            _labelName.text     = playerData.name;
            _labelLevel.text    = playerData.level.ToString();

            if (_hunterDegree != null)
            {
                _hunterDegree.Setup(playerData.degreeData);
            }

            _goFavorite.SetActive(playerData.favorite);

            _spriteWeaponIcon.spriteName = SimIconUtil.GetEquipIconName(SimBaseDataUtil.GetBaseData(playerData.hunter.weapon));
            _spriteGuildRank.spriteName = SimBaseDataUtil.GetGuildRank(playerData.guildLv);
            // The guild rank sprite is only switched on here, when guildStatus is 2. Otherwise its
            // active state from the prefab or an earlier call stays.
            if (playerData.guildStatus == 2)
            {
                _spriteGuildRank.gameObject.SetActive(true);
            }
            _goGuildMember.SetActive(playerData.isGuildMember);

            for (int i = 0; i < _goFriendStatus.Length; i++)
            {
                if (_goFriendStatus[i] != null)
                {
                    _goFriendStatus[i].SetActive(playerData.friend == i);
                }
            }

            if (SimParamManager.jsonBlackList != null)
            {
                _goBlackStatus.SetActive(SimParamManager.jsonBlackList.black_list.Find(p => p.userId == playerData.userId) != null);
            }
            else
            {
                _goBlackStatus.SetActive(false);
            }

            if(_hunterRank != null)
            {
                _hunterRank.Setup(playerData.rank);
            }
        }

        /// <summary>
        /// Hides the level label, favorite, guild, friend and black list markers, hides the degree
        /// and clears the rank. Only the weapon icon is taken from the hunter.
        /// </summary>
        public void Setup(SimJsonHunterData hunterData)
        {
            _labelName.text = DRAROTEC.SysTextData.GetText("profile_change_equip");
            _labelLevel.gameObject.SetActive(false);

            if (_hunterDegree != null)
            {
                _hunterDegree.Hide();
            }

            _goFavorite.gameObject.SetActive(false);

            _spriteWeaponIcon.spriteName = SimIconUtil.GetEquipIconName(SimBaseDataUtil.GetBaseData(hunterData.weapon));
            _goGuildMember.SetActive(false);
            _spriteGuildRank.gameObject.SetActive(false);

            for (int i = 0; i < _goFriendStatus.Length; i++)
            {
                if (_goFriendStatus[i] != null)
                {
                    _goFriendStatus[i].SetActive(false);
                }
            }
            _goBlackStatus.SetActive(false);

            if (_hunterRank != null)
            {
                _hunterRank.Clear();
            }
        }

        public void SetupGuildIcon(SimJsonPlayerData playerData)
        {
            if (playerData.guildStatus == 2)
            {
                _spriteGuildRank.gameObject.SetActive(true);
            }
        }
        
        public void SetupGuildMemberIcon(bool isDisplay)
        {
            _goGuildMember.SetActive(isDisplay);
        }
    }
}
