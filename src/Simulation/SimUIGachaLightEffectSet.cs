/*
 * Turns on exactly one of three light effect objects by rarity: the first for rarity 3 or below,
 * the second for 4 and the third for 5 or above.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// ライトエフェクト
    /// </summary>
    public class SimUIGachaLightEffectSet : MonoBehaviour
        {
            [SerializeField] private GameObject[] _goLightEffectSets;


            public GameObject[] goLightEffectSets { get { return _goLightEffectSets; } }


            public void Setup(int rarity)
            {
                goLightEffectSets[0].SetActive(rarity <= 3);
                goLightEffectSets[1].SetActive(rarity == 4);
                goLightEffectSets[2].SetActive(5 <= rarity);
            }

        }
} // namespace
