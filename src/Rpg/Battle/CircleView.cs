/*
 * Draws a closed circle outline of the serialized radius in the local XY plane with a
 * LineRenderer. The points are set once in Awake, which also runs in the editor because of
 * ExecuteInEditMode.
 */
using UnityEngine;
using Rpg.Battle.Data;
using System.Linq;
using DRAROTEC;

namespace Rpg.Battle
{
	/// <summary>
	/// 円を描画する表示クラス
	/// </summary>
	[RequireComponent(typeof(LineRenderer))]
	[ExecuteInEditMode]
	public class CircleView : MonoBehaviour
	{
	    #region SerializeField

		// 半径
		[SerializeField] private float  radius;
		// 分割数
		[SerializeField] private int    division;

		#endregion

		#region Variable

		// 半径
		private float nowRadius;
		// 分割数
		private int nowDivision;

		#endregion

		#region Function

		/// <summary>
		/// Awake
		/// </summary>
		private void Awake()
	    {
	        Setup(radius, division);    

	    }
	    #region Private Function

		// 円の設定を変更する
		void Setup(float radius, int division)
	    {
	        // 分割数N=1以下は2分割扱いにする
	        division = Mathf.Max(2, division);

			var lr = GetComponent<LineRenderer>();
			// Uses division + 1 vertices, and the last one repeats the first point to close the
			// loop. A division below 2 becomes 2. For example, division 4 places points at 0°,
			// 90°, 180° and 270°, then at 0° again.
			lr.SetVertexCount(division + 1);

	        float deltaRadian = Mathf.PI * 2 / division;
	        float radian = 0;
	        for (int i = 0; i < division; i++)
	        {
	            Vector3 position = new Vector3(Mathf.Cos(radian), Mathf.Sin(radian), 0) * radius;
				lr.SetPosition(i, position);
	            radian += deltaRadian;
	        }

	        radian = 0;
			lr.SetPosition(division,new Vector3(Mathf.Cos(radian), Mathf.Sin(radian), 0) * radius);
	    }
	    #endregion  // Private Function

		#endregion
	}
}
