/*
 * Chooses a material for one Renderer from a serialized list of level/material pairs and assigns
 * it as that renderer's sharedMaterial, returning the chosen material.
 */
using System;
using UnityEngine;

namespace Rpg.Battle {
		public class BattleEffectMaterialLOD : MonoBehaviour
		{
				/// <summary> LOD情報(LODレベルごとに使用するマテリアルを格納する) </summary>
				[Serializable]
				private class LODInfo
				{
						public int level;
						public Material material;
				}
		
				[SerializeField]
				private Renderer target;
				[SerializeField]
				private LODInfo[] lodInfos;

				/// <summary> LODを設定する </summary>
				/// <param name="level">マテリアルLODレベル</param>
				/// <param name="predicate">条件関数、指定がなければLODレベル以下を満たす最大のものが採用される</param>
				/// <returns>選択されたマテリアル</returns>
				/// <seealso cref="LODInfo:level">
				public Material SetLOD(int level, Predicate<int> predicate = null) {
						// とりあえず先頭を初期値としておく
						var lod = this.lodInfos.Length > 0 ? this.lodInfos[0].material : null;
			
						// Walks from the front, keeping each entry whose level is at least `level`
						// (or that passes predicate), and stops at the first that doesn't. With
						// levels [3,2,1], level 2 picks 2, level 0 picks 1, and level 5 stops at
						// once, keeping the first entry. An empty list yields null.
						foreach (var loop in this.lodInfos) {
								if (predicate != null) {
										// 指定があれば条件を満たすまでループ
										if (!predicate(loop.level)) {
												break;
										}
								} else if (loop.level < level) {
										break;
								}
				
								lod = loop.material;
						}
			
						this.UpdateLOD(lod);
		
						return lod;
				}
		
				/// <summary> 表示を設定する </summary>
				private void UpdateLOD(Material material)
				{
						// With no target, nothing is assigned, but the chosen material is still
						// returned.
						if (this.target != null) {
								this.target.sharedMaterial = material;
						}
				}
		}
}
