/*
 * Shows a guild's name, level and a level-based rank icon on a panel, and hides that panel again.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
    /// <summary>
    /// ハンターギルドのUIを表示するクラス
    /// </summary>
    public class SimUIHunterGuild : MonoBehaviour {
        /// <summary>ギルドランク</summary>
        [SerializeField] private UISprite _spriteIcon;
        /// <summary>ギルド名</summary>            
        [SerializeField] private UILabel _labelName;
        /// <summary>ギルドレベル</summary>        
        [SerializeField] private UILabel _labelLevel;

        /// <summary>
        /// 初期セットアップ
        /// </summary>
        public void Setup(string name, int level) {
            // Activating first lets Setup also bring back a panel that Hide turned off.
            gameObject.SetActive(true);
            _labelName.text = name;
            // The level label is the localized "profile_level" text with the number appended.
            _labelLevel.text = SysTextData.GetText ("profile_level") + level;
            // The icon is derived from the level, not passed in separately.
            _spriteIcon.spriteName = SimBaseDataUtil.GetGuildRank (level);
        }

        /// <summary>
        /// 非表示にする
        /// </summary>
        public void Hide() {
            gameObject.SetActive(false);
        }
    }
}
