/*
 * Holds tutorial on/off switches in a singleton, one bool per flag type, reached only through
 * static methods. When no instance exists, setting and clearing do nothing and every read returns
 * false.
 */
using UnityEngine;
using DRAROTEC;
using Rpg;
using Simulation;

namespace Rpg.Battle
{
    /// <summary>
    /// チュートリアルフラグ
    /// </summary>
	public class TutorialFlag : SysSingletonBase<TutorialFlag>
	{
		/// ================================================================
		private bool[] flag_ = new bool[14];

        /// <summary>
        /// フラグのセット
        /// </summary>
        public static void SetFlag(TutorialFlagType flagType, bool set = true)
        {
            if (instance == null)
            {
                return;
            }
            
            // The enum's integer value is the array index, so every flag type must stay below 14,
            // the array's length.
            instance.flag_[(int)flagType] = set;
        }

        /// <summary>
        /// セットしているフラグを解除
        /// </summary>
        /// <param name="flagType"></param>
        public static void ResetFlag( TutorialFlagType flagType )
        {
            SetFlag( flagType , false );
        }

        /// <summary>
        /// フラグのチェック
        /// </summary>
        public static bool GetFlag(TutorialFlagType flagType)
        {
            if (instance == null)
            {
                return false;
            }

            return instance.flag_[(int)flagType];
        }

        /// <summary>
        ///　フラグのクリア
        /// </summary>
        public static void ClearFlag()
        {
            if (instance == null)
            {
                return;
            }

            // Sets all 14 slots back to false; the array itself is kept.
            for (int i = 0; i < instance.flag_.Length; ++i)
            {
                instance.flag_[i] = false;
            }
        }
	}
}
