/*
 * Exposes the base and head texture loaders of the gacha dark-sky display and gives them no
 * behavior of their own.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// ガチャ用ダークスカイ表示
    /// </summary>
    public class SimUIGachaDarkSky : MonoBehaviour
    {
        [SerializeField] private SimUITextureLoader _texGachaBase;
        [SerializeField] private SimUITextureLoader _texGachaHead;


    	public SimUITextureLoader texGachaBase { get { return _texGachaBase;} }
        public SimUITextureLoader texGachaHead { get { return _texGachaHead;} }

    }
} // namespace
