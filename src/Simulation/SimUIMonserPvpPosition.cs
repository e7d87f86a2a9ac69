/*
 * Shows the party position marker for one monster: the root object and all markers are hidden
 * first, then, if the monster has a position, the root and the marker at that index are shown.
 */
using UnityEngine;

namespace Simulation
{
    // パーティのポジション情報を表示する部品
    public class SimUIMonserPvpPosition : MonoBehaviour
    {
        [SerializeField] GameObject[] _goPosition;

        public void Setup(SimJsonBreedMonsterData breedData)
        {
            gameObject.SetActive(false);
            foreach (var go in _goPosition)
            {
                go.SetActive(false);
            }

            // -1 means no position, which leaves the whole part hidden.
            if (breedData.position != -1)
            {
                // 0～4がポジション
                gameObject.SetActive(true);
                // The position is used directly as an index into _goPosition.
                _goPosition[breedData.position].SetActive(true);
            }
        }
    }
}
