/*
 * Holds the background and stand texture loaders of the gacha backdrop. The draw sequence sets
 * their file names and waits until neither is busy.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 背景
    /// </summary>
    public class SimUIGachaBgSet : MonoBehaviour
    {
        // 背景タグ
        [SerializeField] private SimUITextureLoader _texGachaBg;
        // スタンドタグ
        [SerializeField] private SimUITextureLoader _texGachaStand;


    	public SimUITextureLoader texGachaBg { get { return _texGachaBg;} }
        public SimUITextureLoader texGachaStand { get { return _texGachaStand;} }
    }
} // namespace
