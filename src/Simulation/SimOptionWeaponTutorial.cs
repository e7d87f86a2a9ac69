/*
 * Component that exposes a talk transform and a set of weapon buttons assigned in the inspector,
 * for other code to read.
 */
namespace Simulation {
	using DRAROTEC;
	using UnityEngine;

    // ユーザー画面のオプション表示
	public class SimOptionWeaponTutorial : MonoBehaviour {

        public SimUIButton[] buttonWeapon {
            get {
                return _buttonWeapon;
            }
        }

        public Transform transTalk {
            get {
                return _transTalk;
            }
        }

        enum TutorialWeapon {
            Sword,          // 片手剣
            TwinSword,      // 双剣
            Hammer,         // ハンマー
            Lance,          // ランス
            Bow,            // ボウ
            Cannon,         // グレートキャノン
            Rod,            // ロッド
            /// <summary>
            /// Num counts the seven weapons above and sizes the default button array; serialized
            /// data may replace that array.
            /// </summary>
            Num,
        }

        [SerializeField]
        Transform _transTalk;

        /// <summary>
        /// Default length of 7 comes from the Num entry.
        /// </summary>
        [SerializeField]
        SimUIButton[] _buttonWeapon = new SimUIButton[(int)TutorialWeapon.Num];
    }
}
