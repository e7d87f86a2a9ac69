/*
 * Setup caches the first child Animation, inactive children included, and the anime property
 * returns it; it stays null before Setup runs or when no child has one.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestFog : MonoBehaviour
    {
        private Animation anime_;

        public Animation anime
        {
            get { return anime_; }
        }

        public void Setup()
        {
            Animation[] animes = GetComponentsInChildren<Animation>(true);
            anime_ = (0 < animes.Length) ? animes[0] : null;
        }
    }
}
