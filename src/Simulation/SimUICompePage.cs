using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// コンテスト戦績画面の下部ページ（表示はプレハブのみ）
	/// </summary>
	public class SimUICompePage : MonoBehaviour
	{
	}
}
