/*
 * Battle effect that follows a target transform and can fade out and release itself. Update runs a
 * phase machine from WaitPlay through WaitPurge, FadeOut and Purge to Finished, and LateUpdate
 * repositions the node after the frame's Update calls. OnEnable restores the colors cached in
 * Awake and resets phase, timers and AutoPurge = true. Any other PurgeTime, FadeTime or AutoPurge
 * must therefore be set after enabling and before the first Update. Nodes with AutoPurge off go
 * straight to Finished and wait for FadeOut or an explicit Purge.
 */
using System;
using UnityEngine;

namespace Rpg.Battle {
		public class BattleEffectNode : BattleEffectBaseNode
		{
				#region 定数

				/// <summary> オフセットの使用方法 </summary>
				public enum OffsetUsage
				{
						/// <summary> ワールド空間オフセット方式 </summary>
						World = 0,
						/// <summary> ワールド厳密オフセット方式 </summary>
						WorldStrict = 1,
						/// <summary> カメラ空間オフセット方式 </summary>
						Camera = 2,
				}

				#endregion // 定数

				#region プロパティ
				public override bool IsBundable {
						// Only nodes that do not release themselves can be linked into a chain by
						// Bundle.
						get { return !this.AutoPurge; }
				}

				/// <summary> ターゲットとなるノード </summary>
				public Transform TargetNode {
						get;
						set;
				}

				/// <summary> 位置オフセット </summary>
				public Vector3 OffsetPosition {
						get;
						set;
				}

				/// <summary> 角度オフセット </summary>
				public Vector3 OffsetRotation {
						get;
						set;
				}

				/// <summary> オフセットの使用方法 </summary>
				public OffsetUsage NowOffsetUsage {
						get;
						set;
				}

				/// <summary> フェードアウトの時間 </summary>
				public float FadeTime {
						get;
						set;
				}

				/// <summary> 時間経過で自然に消えるかどうか </summary>
				public bool AutoPurge {
						get;
						set;
				}

				/// <summary> 一回のみの追従かどうか </summary>
				public bool IsOnlyOnce {
						get;
						set;
				}
				#endregion // プロパティ
		
				#region メンバ
				#region ライフサイクル

				protected override void Awake ()
				{
						base.Awake ();
			
						// 色をキャッシュしておく 
						this.orgColors = new Color[this.Renderers.Length];
						for (int i = 0; i < this.orgColors.Length; i++) {
								// Reading Renderer.material gives each renderer its own material
								// instance, so the fade does not alter the shared asset. Renderers
								// without _Color keep a default entry that is never applied.
								var mat = this.Renderers [i].material;
								if (mat.HasProperty ("_Color")) {
										this.orgColors [i] = mat.color;
								}
						}
				}
		
				private void OnEnable() {
						// 色を戻す 
						for (int i = 0; i < this.orgColors.Length; ++i) {
								var mat = this.Renderers [i].material;
				
								if (mat.HasProperty ("_Color")) {
										mat.color = this.orgColors [i];
								}
						}
			
						// Reset here so a re-enabled node always starts a fresh cycle with
						// AutoPurge on and zero timers.
						this.phase = Phase.WaitPlay;			
						this.PurgeTime = 0.0f;
						this.FadeTime = 0.0f;
						this.AutoPurge = true;
				}

				private void OnDisable ()
				{
						// Clearing the target keeps a re-enabled node from following an old
						// transform.
						this.TargetNode = null;
				}
		
				private void Update() {
						switch (this.phase) {
						case Phase.WaitPlay:
								// WaitPlay lasts one frame, leaving a window to change AutoPurge
								// after enabling. With AutoPurge off, the node parks in Finished.
								this.phase = this.AutoPurge ? Phase.WaitPurge : Phase.Finished;
								break;
					
						case Phase.WaitPurge:
								this.PurgeTime -= Time.deltaTime;
								if (this.PurgeTime <= 0.0f) {
										// When the wait ends, PurgeTime is reloaded with FadeTime
										// so it becomes the fade countdown.
										this.PurgeTime = this.FadeTime;
										this.phase = Phase.FadeOut;
								}
								break;
					
						case Phase.FadeOut:
								if (this.PurgeTime > 0.0f) {
										this.PurgeTime -= Time.deltaTime;
										// Alpha is the remaining fraction of FadeTime multiplied
										// into each original color, with RGB unchanged. For
										// example, FadeTime 0.5 with 0.2 left scales alpha by 0.4.
										// A FadeTime of 0 leaves PurgeTime at 0 and takes the else
										// branch, so no division occurs.
										var rate = Mathf.Max(0.0f, this.PurgeTime / this.FadeTime);
										var color = new Color(1.0f, 1.0f, 1.0f, rate);
										for (int i = 0; i < this.orgColors.Length; ++i) {
												var mat = this.Renderers [i].material;
						
												if (mat.HasProperty ("_Color")) {
														mat.color = this.orgColors [i] * color;
												}
										}
						
										if (this.PurgeTime <= 0.0f) {
												this.phase = Phase.Purge;
										}
								} else {
										this.phase = Phase.Purge;
								}
								break;
					
						case Phase.Purge:
								// Purge only runs if AutoPurge is still set. Either way the node
								// ends in Finished, where Update does nothing more.
								if (this.AutoPurge) {
										this.Purge ();
								}
						
								this.phase = Phase.Finished;
								break;
						}
				}
		
				private void LateUpdate() {
						this.TrackTarget ();
				}

				#endregion // ライフサイクル

				#region インターフェース

				/// <summary>
				/// ターゲットを追跡する
				/// </summary>
				public void TrackTarget() {
						// No tracking happens without a target or a main camera.
						if (this.TargetNode != null && Camera.main != null) {
								var cameraTrans = Camera.main.transform;
				
								switch (this.NowOffsetUsage) {
								case OffsetUsage.World:
										// ワールド空間オフセット方式
										this.CachedTrans.position = this.TargetNode.position + this.OffsetPosition;
										this.CachedTrans.eulerAngles = this.OffsetRotation;
										break;
					
								case OffsetUsage.WorldStrict:
										// ワールド厳密オフセット方式
										this.CachedTrans.position = this.TargetNode.position + this.OffsetPosition;
										// WorldStrict mode adds the target's Euler angles to the
										// rotation offset.
										this.CachedTrans.eulerAngles = this.TargetNode.eulerAngles + this.OffsetRotation;
										break;
					
								case OffsetUsage.Camera:
										// カメラ空間オフセット方式
										this.CachedTrans.position = this.TargetNode.position 
												+ this.OffsetPosition.x * cameraTrans.right
												+ this.OffsetPosition.y * cameraTrans.up
												+ this.OffsetPosition.z * cameraTrans.forward;
										this.CachedTrans.eulerAngles = this.OffsetRotation;
										break;
								}
				
								// The node is placed once and then stays put.
								if (this.IsOnlyOnce) {
										// 一回だけならトラック処理を解除
										this.TargetNode = null;
								}
						}
				}

				/// <summary> オフセットを加算する </summary>
				public void AddOffset(float pxofst, float pyofst, float pzofst, float rxofst) {
						// Offsets accumulate on each call, and only the X rotation is adjusted.
						this.OffsetPosition = new Vector3(
								this.OffsetPosition.x + pxofst,
								this.OffsetPosition.y + pyofst,
								this.OffsetPosition.z + pzofst
						);

						this.OffsetRotation = new Vector3(
								this.OffsetRotation.x + rxofst,
								this.OffsetRotation.y,
								this.OffsetRotation.z
						);
				}

				/// <summary> ランダムのオフセットを加算する </summary>
				public void AddRandomOffset(float pxrange, float pyrange, float pzrange, float rxrange) {
						// Each term is 1 − 2 × Random.value, which lies in [−1, 1], so each offset
						// falls between −range and +range.
						this.AddOffset(
								(1.0f - UnityEngine.Random.value * 2.0f) * pxrange,
								(1.0f - UnityEngine.Random.value * 2.0f) * pyrange,
								(1.0f - UnityEngine.Random.value * 2.0f) * pzrange,
								(1.0f - UnityEngine.Random.value * 2.0f) * rxrange
						);
				}

				/// <summary> フェードアウトを開始する </summary>
				public void FadeOut() {
						// Ignored while already fading or purging. Forcing AutoPurge ensures the
						// Purge phase releases the node, and this also works from Finished.
						if (this.phase != Phase.FadeOut && this.phase != Phase.Purge) {
								this.AutoPurge = true;
								this.PurgeTime = this.FadeTime;
								this.phase = Phase.FadeOut;
						}
				}

				#endregion // インターフェース

				#region プライベート

				/// <summary> フェーズ </summary>
				enum Phase
				{
						WaitPlay, // 再生待ち
						WaitPurge, // 解放待ち
						FadeOut,
						Purge,
						Finished,
				}

				/// <summary> 現在のフェーズ </summary>
				private Phase phase = Phase.WaitPlay;

				/// <summary> オリジナルカラー </summary>
				private Color[] orgColors;

				#endregion // プライベート
				#endregion // メンバ
		}
}
