/*
 * Base for battle effect nodes built on a required ScalableParticle. Awake caches the controller,
 * child Animations and child Renderers, and the other members use these caches for playback speed,
 * visibility and play-state checks. Purge walks the ChainNode links, purging each linked node
 * before running this node's onPurge handler. The Bundle extension builds such a chain from an
 * array, so purging the head releases every bundable node in it.
 */
using System;
using UnityEngine;

namespace Rpg.Battle {
		[RequireComponent(typeof(ScalableParticle))]
		public abstract class BattleEffectBaseNode : MonoBehaviour {
				#region プロパティ
				/// <summary> 基点となるコントローラ </summary>
				public ScalableParticle Controller {
						get;
						private set;
				}

				/// <summary> アニメーション </summary>
				public Animation[] Animations {
						get;
						private set;
				}

				/// <summary> レンダラ </summary>
				public Renderer[] Renderers {
						get;
						private set;
				}
		
				/// <summary> 基点となるコントローラのキャッシュ済みトランスフォーム </summary>
				public Transform CachedTrans{
						get { return this.Controller.CachedTrans; }
				}
		
				/// <summary> タグ </summary>
				public int Tag {
						get;
						set;
				}

				/// <summary> シリアルID </summary>
				public int SerialId {
						get;
						set;
				}

				/// <summary> 再生中かどうか </summary>
				public bool IsPlaying {
						get {
								// Reports playing if the controller is playing or any cached
								// animation is.
								if (this.Controller != null && this.Controller.IsPlaying) {
										return true;
								}
				
								foreach (var a in this.Animations) {
										if (a.isPlaying) {
												return true;
										}
								}
				
								return false;
						}
				}

				/// <summary> パージまでの残り時間 </summary>
				public float PurgeTime {
						get;
						set;
				}

				/// <summary> バンドル可能かどうか </summary>
				public abstract bool IsBundable { get; }

				/// <summary> チェインするノード </summary>
				public BattleEffectBaseNode ChainNode {
						get;
						set;
				}


				#endregion
				#region ライフサイクル
	
				protected virtual void Awake ()
				{
						// The lookups run once here, so children added after Awake are not covered
						// by SetAnimationSpeed, Show or IsPlaying.
						this.Controller = base.GetComponent<ScalableParticle> ();
						this.Animations = base.GetComponentsInChildren<Animation> ();
						this.Renderers = base.GetComponentsInChildren<Renderer> ();
				}

				#endregion
				#region インターフェース

				/// <summary> アニメーション速度を設定 </summary>
				public void SetAnimationSpeed(float speed) {
						// Only the state named after each animation's default clip is changed.
						// Animations without a clip are skipped.
						foreach (var anim in Animations) {
								if (anim.clip != null) {
										var animState = anim[anim.clip.name];
										if (animState != null) {
												animState.speed = speed;
										}
								}
						}
				}

				/// <summary> 表示/非表示を設定 </summary>
				public void Show(bool isShow) {
						foreach (var r in this.Renderers) {
								r.enabled = isShow;
						}
				}

				/// <summary> 解放する </summary>
				public void Purge() {
						// The chain is purged first, then the link is cleared so a repeated Purge
						// does not reach it again. Nulling onPurge makes the handler run at most
						// once per assignment.
						if (this.ChainNode != null) {
								this.ChainNode.Purge();
								this.ChainNode = null;
						}

						if (this.onPurge != null) {
								this.onPurge();
								this.onPurge = null;
						}
				}

				/// <summary> 解放した時に呼ばれるハンドラ </summary>
				public Action onPurge;
				#endregion
		}
	
		/// <summary> バトルエフェクトノードに対する拡張メソッド </summary>
		public static class BattleEffectNodeExtensions {
				/// <summary> ノードをバンドルする </summary>
				public static BattleEffectBaseNode Bundle(this BattleEffectBaseNode[] nodes) {
						BattleEffectBaseNode chainNode = null;

						if (nodes != null && nodes.Length > 0) {
								// Walks backwards so each bundable node links to the next bundable
								// node after it, and the first bundable node becomes the head. For
								// example, [A bundable, B not, C bundable] gives C.ChainNode =
								// null, A.ChainNode = C, returns A, and leaves B out. Any earlier
								// ChainNode on a bundable node is overwritten.
								for (int i = nodes.Length - 1; i >= 0; i--) {
										var node = nodes[i];
										if (node.IsBundable) {
												node.ChainNode = chainNode;
												chainNode = node;
										}
								}
						
								if (chainNode == null) {
										// With no bundable node, the first node is returned
										// unchained. A null or empty array returns null.
										chainNode = nodes[0];
								}
						}
				
						return chainNode;
				}
		}
}
