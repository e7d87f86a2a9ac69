using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 装備画面パラメーター表示部(モンコア)
	/// </summary>
	public class SimUIEquipMoncoreParameter : MonoBehaviour
	{
		/// <summary>
		/// 値が上がった時に表示する色.
		/// </summary>
		public readonly Color ColorPlus = new Color(20.0f / 255.0f, 255.0f / 255.0f, 0.0f);
		/// <summary>
		/// 値が上がり過ぎてオーブになった時に表示する色.
		/// </summary>
		public readonly Color ColorOrb = new Color(120.0f / 255.0f, 255.0f / 255.0f, 0.0f);
		/// <summary>
		/// 値が下がった時に表示する色.
		/// </summary>
		public readonly Color ColorMinus = new Color(255.0f / 255.0f, 0.0f, 0.0f);
		/// <summary>
		/// 上下共になしの時に表示する色.
		/// </summary>
		public readonly Color ColorZero = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
		/// <summary>
		/// ハンタースのJSONハンターデータ.
		/// </summary>
		private SimJsonHunterData hunterData_;
		/// <summary>
		/// 装備中の防具.
		/// </summary>
		private SimJsonGearData gearData_;
		/// <summary>
		/// プラスのタイプ.
		/// </summary>
		private PlusType plusType_;
		/// <summary>
		/// カウンター. 
		/// 点滅させる際に「+」の表示、「-」の表示の切り替え制御に使います.
		/// </summary>
		private float counter_ = 2.0f;
		/// <summary>
		/// カウントする時間. 
		/// カウントを設定する際に渡す値です。
		/// </summary>
		private float CountTime = 2.0f;
			/// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup(){

		}
		/// <summary>
		/// 毎フレーム呼ばれる.
		/// </summary>
		private void Update(){
		}
	}
}
