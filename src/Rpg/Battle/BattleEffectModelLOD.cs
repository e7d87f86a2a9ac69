/*
 * Activates one GameObject root from a serialized list of level/root pairs and deactivates every
 * other listed root.
 */
using System;
using UnityEngine;

namespace Rpg.Battle {         
		public class BattleEffectModelLOD : MonoBehaviour
		{
				/// <summary> LOD情報(LODレベルごとに表示するオブジェクトを格納する) </summary>
				[Serializable]
				private class LODInfo
				{
						public int level;
						public GameObject root;
				}
		
				[SerializeField]
				private LODInfo[] lodInfos;

				/// <summary> LODを設定する </summary>
				/// <param name="level">モデルLODレベル</param>
				/// <param name="predicate">条件関数、指定がなければLODレベル以下を満たす最大のものが採用される</param>
				/// <returns>選択されたオブジェクト</returns>
				/// <seealso cref="LODInfo:level">
				public GameObject SetLOD(int level, Predicate<int> predicate = null) {
						// とりあえず先頭を初期値としておく
						var lod = this.lodInfos.Length > 0 ? this.lodInfos[0].root : null;
			
						// Selection works the same way: keep entries with level at least `level`
						// (or passing predicate) until the first that fails. With levels [3,2,1],
						// level 2 picks the root at level 2.
						foreach (var loop in this.lodInfos) {
								if (predicate != null) {
										// 指定があれば条件を満たすまでループ
										if (!predicate(loop.level)) {
												break;
										}
								} else if (loop.level < level) {
										break;
								}
				
								lod = loop.root;
						}
			
						this.UpdateLOD(lod);
	
						return lod;
				}
		
				/// <summary> 表示を設定する </summary>
				private void UpdateLOD(GameObject go)
				{
						// Every listed root is set active only if it is the chosen one. An empty
						// list selects null and changes nothing.
						foreach (var loop in this.lodInfos) {
								loop.root.SetActive(loop.root == go);
						}
				}
		}
}
