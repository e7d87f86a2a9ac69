/*
 * Exposes the scene's background, player and enemy transforms through static getters on the
 * singleton instance.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgModelPlacement : SysSingletonBase<RpgModelPlacement>
    {
        [SerializeField] Transform _background;

        [SerializeField] Transform[] _players;
        [SerializeField] Transform[] _enemies;

        public static Transform GetTrsBackground()
        {
            return instance._background.transform;
        }

        /// <summary>
        /// The index must be below GetNumTrsPlayer(), because the array is read without a range
        /// check.
        /// </summary>
        public static Transform GetTrsPlayer(int index)
        {
            return instance._players[index];
        }

        public static int GetNumTrsPlayer()
        {
            return instance._players.Length;
        }

        public static Transform GetTrsEnemy(int index)
        {
            return instance._enemies[index];
        }

        public static int GetNumTrsEnemy()
        {
            return instance._enemies.Length;
        }
    }
}
