/*
 * Shows one of three rarity effect objects: the first for rarity 3, the second for 4 and the third
 * for 5 or above. Any rarity below 3 hides all of them.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
        /// <summary>
        /// ガチャ用レアリティ演出用オブジェクト
        /// </summary>
        public class SimUIGachaRarity : MonoBehaviour
        {
            [SerializeField] private GameObject[] _goRarities;
                [SerializeField] private UITexture _texFade;

            public GameObject[] goRarities { get { return _goRarities; } }
                public UITexture texFade { get { return _texFade;} }

            public void Setup(int rarity)
            {
                goRarities[0].SetActive(rarity == 3);
                goRarities[1].SetActive(rarity == 4);
                goRarities[2].SetActive(5 <= rarity);
            }

        }
} // namespace
