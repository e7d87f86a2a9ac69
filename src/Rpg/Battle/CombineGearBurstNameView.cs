/*
 * Shows a name cut-in. StartCutin writes the text into every label and restarts a coroutine that
 * shows the root, plays the clip and hides the root again once the clip stops.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DRAROTEC;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class CombineGearBurstNameView : MonoBehaviour
	{
		[SerializeField]
		UnityEngine.Animation anim;

		[SerializeField]
		GameObject root;

		[SerializeField]
		UILabel[] names;

		/// <summary>
		/// True while the cut-in clip is still running.
		/// </summary>
		public bool IsPlaying { get { return anim.isPlaying; } }

		void Start()
		{
			root.SetActive(false);
		}

		public void StartCutin(string gbName)
		{
			foreach (var name in names)
			{
				name.text = gbName;
			}

			StopCoroutine("PlayCutin");
			StartCoroutine("PlayCutin");
		}

		IEnumerator PlayCutin()
		{
			// 表示
			root.SetActive(true);

			anim.Play("GearBurst_name_only");
			
			// 再生終了するまで待つ
			while(anim.isPlaying)
			{
				yield return null;
			}
			
			// 非表示にする
			root.SetActive(false);
		}
	}
}
