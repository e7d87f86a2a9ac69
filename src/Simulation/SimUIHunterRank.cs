/*
 * Shows a hunter rank as an icon sprite and a number label, looked up by rank id in the game base
 * data, or hides both when the id is unknown.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
	/// ハンターランク表示制御.
	/// </summary>
	public class SimUIHunterRank : MonoBehaviour
    {
        [SerializeField]
        UISprite _spriteRank;

        [SerializeField]
        UILabel _labelRank;

        public void Setup(int hunterRankId)
        {
            var data = SimParamManager.jsonGameBaseData.hunterRank.Find(p => p.hunterRankId == hunterRankId);
            if (data == null)
            {
                Clear();
                return;
            }

            _spriteRank.gameObject.SetActive(true);
            // The icon number is formatted as two digits, so icon 3 gives spr_icon_hr_03.
            _spriteRank.spriteName = "spr_icon_hr_{0:d2}".FormatString(data.icon);

            _labelRank.gameObject.SetActive(true);
            _labelRank.text = data.rankNum.ToString();
        }

        public void Clear()
        {
            _spriteRank.gameObject.SetActive(false);
            _labelRank.gameObject.SetActive(false);
        }
    }
}
