using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 画面のバナー（表示はプレハブのみ）
	/// </summary>
	public class SimUIMainBanner : MonoBehaviour
	{
	}
}
