using UnityEngine;

namespace Simulation {
	/// <summary>
	/// ミッションの進捗状況クラス
	/// </summary>
	public class SimUIMissionProgress : MonoBehaviour {
		//ミッション番号
		[SerializeField]
		private UILabel[] _labelMissionNum;
		//攻略Obj
		[SerializeField]
		private GameObject _goAchieve;
		//挑戦Obj
		[SerializeField]
		private GameObject _goChallenge;
		//完了数
		[SerializeField]
		private UILabel _labelProcess;

		/// <value>The mission number.</value>
		public int missionNum {
			set {
				// Both number labels get the same value; the array must hold at least two entries.
				_labelMissionNum[0].text = _labelMissionNum[1].text = value.ToString();
			}
		}

		/// <summary>
		/// セット：挑戦もしくは攻略
		/// </summary>
		/// <value><c>true</c> if is challenge; otherwise, <c>false</c>.</value>
		public bool isChallenge {
			set {
				// Challenge and achieve objects are exclusive: exactly one of them is active.
				_goChallenge.SetActive( value );
				_goAchieve.SetActive( !value );
			}
		}

		/// <summary>
		/// 数のセット
		/// </summary>
		/// <param name="num">Number.</param>
		/// <param name="max">Max.</param>
		public void SetNum( int num,int max ) {
			// Shown as "num/max", for example 3 and 5 give "3/5"; nothing clamps num to max.
			_labelProcess.text = num.ToString() + "/" + max.ToString();
		}
	}
}
