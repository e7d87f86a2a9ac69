/*
 * Drives the shared battle display for a player or enemy model: clip playback with speed and pause
 * control, frame-timed motion events, short position jolts, colour flashes, outline and petrify
 * material swaps, effect anchor lookup and gauge creation. Awake must run first, because it caches
 * the transforms, collects the body and face renderers with their own material instances, and
 * builds the petrify materials. Callers then use ChangeMotion or ChangeMotionCrossFade and
 * register events afterwards, because each motion change fires the pending change events and
 * discards the queued motion events. Update fires the due frame events and advances any active
 * root motion from basePosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	/// <summary>
	/// プレイヤー、エネミーの共通表示クラス
	/// </summary>
	[RequireComponent(typeof(Animation))]
	public class BattlerView : MonoBehaviour
	{
		#region Define

		/// <summary>
		/// エフェクト生成位置ID
		/// </summary>
		public enum EffectNodeId
		{
			EffectNode01,
			EffectNode02,
			EffectNode03,
			EffectNode04,
			EffectNode05,
			EffectNode06,
			EffectNode07,
			EffectNode08,
		}
		/// <summary>
		/// ルートモーションタイプ
		/// </summary>
		public enum RootMotionType
		{
			None,	//<! ルートモーションなし
			Random,	//<! ランダム加算
			Elastic,	//<! 加算後戻る
		}

		/// <summary>
		/// ゲージの基礎位置
		/// </summary>
		protected const float gaugeSpan = 6.0f;

		#endregion	// Define

		#region SerializeField

		/// <summary>
		/// ゲージ生成位置
		/// </summary>
		[SerializeField]
		protected Transform gaugeHolder;

		#endregion	// SerializeField

		#region Variable

		/// <summary>
		/// Looked up in Awake with automatic playback turned off, so clips play only through
		/// ChangeMotion and ChangeMotionCrossFade.
		/// </summary>
		protected Animation anim;

		protected GameObject lockEffect;

		/// <summary>
		/// 各部位のレンダラ
		/// </summary>
		protected Tuple<Renderer, Material>[] renderers;

		/// <summary>
		/// 各部位のレンダラ
		/// </summary>
		protected Tuple<Renderer, Material>[] faceRenderers;

		/// <summary>
		/// エフェクト発生地点
		/// </summary>
		protected Transform[] effectNodes;

		#region Motion

		/// <summary>
		/// 一時停止中か
		/// </summary>
		private bool isPaused;

		/// <summary>
		/// 基準再生速度
		/// </summary>
		float baseSpeed = 1.0f;
		/// <summary>
		/// 一時変更再生速度
		/// </summary>
		float animSpeed = 1.0f;
		
		/// <summary>
		/// モーションイベント情報リスト
		/// </summary>
		private List< Tuple<float, System.Action> > motionEventList = new List<Tuple<float, System.Action>>(10);
		/// <summary>
		/// モーションが変わったときのイベント情報リスト
		/// </summary>
		private List<System.Action> motionChangeEventList = new List<System.Action>(10);
		
		#endregion	// Motion

		#region RootMotion
		/// <summary>
		/// ルートモーションタイマー
		/// </summary>
		private float rootMotionTime;

		/// <summary>
		/// ルートモーションのベース位置
		/// </summary>
		private Vector3 basePosition;

		/// <summary>
		/// While this is None, Update skips PlayRootMotion. StartRootMotion sets it, and
		/// ResetRootMotion sets it back to None when a curve finishes.
		/// </summary>
		private RootMotionType rootMotionType;
		#endregion

		#region Color

		/// <summary>
		/// 基準加算色
		/// </summary>
		private Color baseColor = Color.black;

		/// <summary>
		/// フラッシュ色（初期化で白をセットしておく）
		/// </summary>
		private Color flashColor = Color.white;

		/// <summary>
		/// アウトライン色（初期化で黒をセットしておく）
		/// </summary>
		private Color outlineColor = Color.black;

		/// <summary>
		/// Built in Awake as copies of the loaded assets. During petrify, all body renderers share
		/// the first copy and the eye and mouth renderers share the face copy.
		/// </summary>
		private Material matPetrify;
		private Material matPetrifyFace;
		#endregion
		#endregion	// Variable

		#region Property

		/// <summary>
		/// キャッシュしたTransform
		/// </summary>
		public Transform CachedTrans{ get; protected set; }
		/// <summary>
		/// キャッシュしたTransform。カメラ方向にオフセットした位置。
		/// </summary>
		public Transform CachedOfst{ get; protected set; }
		/// <summary>
		/// 親のTransform
		/// </summary>
		public Transform ParentTrans{ get; protected set; }
		/// <summary>
		/// エフェクトを乗せる親オブジェクト
		/// </summary>
		public Transform EffectRoot{ get; protected set; }
		/// <summary>
		/// 現在のアニメーションステート（Animationより取得）
		/// </summary>
		public AnimationState CurrentState{ get; protected set; }

		/// <summary>
		/// 表示スケールの逆数
		/// ※回復数字の吹き出しのスケール調整で使用
		/// </summary>
		public Vector3 RecpScale
		{
			get
			{
				// Inverts each axis separately. For example, a local scale of (2, 2, 1) gives
				// (0.5, 0.5, 1).
				Vector3 scale = CachedTrans.localScale;
				return new Vector3(1.0f / scale.x, 1.0f / scale.y, 1.0f / scale.z);
			}
		}

		/// <summary>
		/// 現在のフレーム
		/// </summary>
		public int NowFrame
		{
			// Truncates elapsed seconds times frame rate. For example, 0.5 s at 30 fps gives frame
			// 15. Returns 0 when no clip is current.
			get
			{	return CurrentState == null ? 0 : (int)(CurrentState.time * CurrentState.clip.frameRate);	}
		}

		/// <summary>
		/// 総フレーム数
		/// </summary>
		public int TotalFrame
		{
			// For example, a 2 s clip at 30 fps gives 60. Returns 0 when no clip is current.
			get
			{	return CurrentState == null ? 0 : (int)(CurrentState.length * CurrentState.clip.frameRate);	}
		}
		
		/// <summary>
		/// アニメーション接頭辞
		/// </summary>
		public string Prefix{ get; set; }

		/// <summary>
		/// ルートモーション中か
		/// </summary>
		public bool InRootMotion{ get { return rootMotionType != RootMotionType.None; } }
		#endregion	// Property

		#region Public Function

		/// <summary>
		/// アニメ中か
		/// </summary>
		public bool IsAnimating
		{
			get
			{
				// False when there is no state, when the state is disabled, or once its time has
				// reached its length.
				return CurrentState != null && CurrentState.enabled && CurrentState.time < CurrentState.length;
			}
		}

		/// <summary>
		/// プロパティ：基本速度
		/// </summary>
		public float BaseSpeed
		{
			get	{	return baseSpeed;	}
			set
			{
				baseSpeed = value;
				if( CurrentState != null )
				{
					// The effective speed is the product of both factors. For example, base 1.5
					// and motion speed 2 play at 3. While paused the state stays at 0, but the new
					// value is kept so that Resume uses it.
					CurrentState.speed = isPaused ? 0.0f : baseSpeed * animSpeed;
				}
			}
		}
		/// <summary>
		/// プロパティ：現在の再生速度
		/// </summary>
		public float NowSpeed
		{
			get { return animSpeed;	}
			set
			{
				animSpeed = value;
				if( CurrentState != null )
				{
					CurrentState.speed = isPaused ? 0.0f : baseSpeed * animSpeed;
				}
			}
		}

		/// <summary>
		/// ポーズ中か
		/// </summary>
		public bool IsPaused
		{
			get { return isPaused; }
		}
		#endregion	// Public Function

		#region Protected Function
		/// <summary>
		/// Awake
		/// </summary>
		protected virtual void Awake()
		{
			// アニメーションを自動実行させないモードにする
			anim = GetComponent<Animation>();
			// AlwaysAnimate keeps clips advancing while off screen, so the time-based motion
			// events in Update still fire.
			anim.cullingType = AnimationCullingType.AlwaysAnimate;
			anim.playAutomatically = false;

			// Transformのキャッシュ
			CachedTrans = transform;
			// Captured once. Every root-motion frame and every ResetRootMotion writes this
			// position back, so later moves of this object's local position are overwritten by the
			// next root motion.
			basePosition = CachedTrans.localPosition;

			var ofstObj = new GameObject();
			ofstObj.name = "CachedOfst";

			CachedOfst = ofstObj.transform;
			CachedOfst.parent = CachedTrans;
			CachedOfst.localRotation = Quaternion.identity;
			CachedOfst.localScale = Vector3.one;

			var cameraObj = Camera.main;
			if (cameraObj != null)
			{
				// Places the child 5 units along the main camera's world forward vector, applied
				// as a position in this object's local space. Without a main camera it stays at
				// the origin.
				CachedOfst.localPosition = 5.0f * cameraObj.transform.forward;
			}
			else
			{
				CachedOfst.localPosition = Vector3.zero;
			}

			// The object must already have a parent here. Show toggles this parent, not the object
			// itself.
			ParentTrans = CachedTrans.parent.transform;
			
			// ゲージ生成位置が設定されていなかったら、gauge_nullを取得する
			if (gaugeHolder == null)
			{
				// Falls back to a child named gauge_null anywhere below, and then to this object's
				// own transform.
				gaugeHolder = transform.FindRecursive("gauge_null");
				if (gaugeHolder == null)
				{
					gaugeHolder = transform;
				}
			}
			
			// レンダラーを取得する
			var rds = GetComponentsInChildren<Renderer>();
			// Takes every child renderer except the listed names. The eye and mouth go to
			// faceRenderers, and the other excluded names go to neither list, so colour, outline
			// and petrify never touch them. Reading material gives each renderer its own instance
			// (Unity behaviour), kept as Value2 so SetOriginalMaterial can restore it. Later
			// sharedMaterial edits therefore change only this model's copy.
			renderers = rds
				.Where(p => !(p.name.Equals("shadow_grid")
				              || p.name.Equals("eye")
				              || p.name.Equals("mouth")
				              || p.name.Equals("01_hi")
				              || p.name.Equals("aura_01")
				              || p.name.Equals("aura_02")
				              || p.name.Equals("pt_a_01")
				              || p.name.Equals("pt_b_01")
				              || p.name.Equals("pt_c_01")
				              || p.name.Equals("glow_add_01")
				              || p.name.Equals("glow_al_01")
				              ))
				.Select(p => new Tuple<Renderer, Material>(p, p.material))
				.ToArray();

			faceRenderers = rds
				// face
				.Where(p => p.name.Equals("eye")
				       || p.name.Equals("mouth")
				       )
				.Select(p => new Tuple<Renderer, Material>(p, p.material))
				.ToArray();

			// 石化用マテリアル
			matPetrify = new Material((DRAROTEC.SysResourceLoader.LoadImmediate(BattleResources.HunterBaseMaterialPath("tex_ht_stone")).asset) as Material);
			// Wrapping the loaded asset in new Material means colour and outline edits during
			// petrify change only this copy, not the loaded asset.
			matPetrifyFace = new Material((DRAROTEC.SysResourceLoader.LoadImmediate(BattleResources.HunterBaseMaterialPath("tex_ht_stone_face")).asset) as Material);
		}

		/// <summary>
		/// Update
		/// </summary>
		protected virtual void Update()
		{
			// イベント
			if (CurrentState != null && motionEventList.Count > 0)
			{
				// Events are timed in whole frames. For example, an event added with 12 fires on
				// the first Update where time × frameRate reaches 12. Each event fires once and is
				// then removed.
				var nowFrame = (int)(CurrentState.time * CurrentState.clip.frameRate);
				// 開始時間が古いやつから順にやる
				for (int i = motionEventList.Count - 1; i >= 0; i--)
				{
					// An action can call ChangeMotion, and ClearMotionEvent then empties the list.
					// Without this check, later indices would fall past the end of the list.
					if (i >= motionEventList.Count)
					{
						continue;
					}
					var eventInfo = motionEventList[i];	// イベント情報
					var eventFrame = eventInfo.Value1;	// イベントフレーム

					if (eventFrame <= nowFrame)
					{
						// The entry is removed before the action runs, so an action that adds a
						// new motion event or changes motion alters the list only after removal.
						motionEventList.RemoveAt(i);
						eventInfo.Value2();	// イベント関数実行
					}
				}
			}

			// ルートモーション
			if (rootMotionType != RootMotionType.None)
			{
				PlayRootMotion();
			}
		}
		#endregion	// Protected Function

		#region Public Function

		/// <summary>
		/// 表示のオンオフ
		/// </summary>
		public virtual void Show( bool tf )
		{

			// Hides or shows the whole parent object, together with everything else under it.
			ParentTrans.gameObject.SetActive(tf);
		}

		/// <summary>
		/// 吹き出しパーティクルなどの表示位置を初期化する（IDはBattlerView.EffectNodeId参照）
		/// </summary>
		public void SetupEffectNode(string[] nodeNames, Transform defaultNode)
		{
			// Sizes the array to the EffectNodeId count of 8 and matches nodeNames by index. Slots
			// with no name, or whose name is not found, get defaultNode. For example, three names
			// leave slots 3 to 7 set to defaultNode.
			effectNodes = new Transform[System.Enum.GetNames(typeof(EffectNodeId)).Length];
			for (var i = 0; i < effectNodes.Length; i++)
			{
				var node = i < nodeNames.Length ? CachedTrans.FindRecursive(nodeNames[i]) : null;
				effectNodes[i] = node != null ? node : defaultNode;
			}
		}

		/// <summary>
		/// IDで指定した吹き出しパーティクルなどの表示位置を取得する（IDはBattlerView.EffectNodeId参照）
		/// </summary>
		public Transform GetEffectNode(EffectNodeId nodeId)
		{
			return GetEffectNode((int)nodeId);
		}

		/// <summary>
		/// IDで指定した吹き出しパーティクルなどの表示位置を取得する（IDはBattlerView.EffectNodeId参照）
		/// </summary>
		public Transform GetEffectNode(int nodeId)
		{
			// Returns null before SetupEffectNode has run, or for ids past the end of the array.
			return effectNodes != null && nodeId < effectNodes.Length ? effectNodes[nodeId] : null;
		}

		/// <summary>
		/// アウトラインの幅
		/// </summary>
		/// <param name='width'>
		/// 0.0f〜
		/// </param>
		public void SetOutlineWidth(float width)
		{
			foreach(var mat in renderers)
			{
				// Reaches only the body renderers. The face and excluded renderers keep their own
				// width.
				mat.Value1.sharedMaterial.SetFloat("_OutlineWidth",width);
			}
		}

		/// <summary>
		/// アウトライン色
		/// </summary>
		public void SetOutlineColor(Color color)
		{
			outlineColor = color;
			// Stored so that both material swaps can write it again onto whichever material is now
			// active.
			UpdateOutlineColor(outlineColor);
		}

		/// <summary>
		/// 基準加算色
		/// </summary>
		public void SetAddColor(Color color)
		{
			baseColor = color;
			// This is also the colour DoFlash settles on when a flash ends.
			UpdateAddColor(baseColor);
		}

		/// <summary>
		/// フラッシュ色セット
		/// </summary>
		public void SetFlashColor(Color color)
		{
			// Only stored. It takes effect on the next Flash.
			flashColor = color;
		}

		/// <summary>
		/// 石化マテリアルをセットする
		/// </summary>
		public void SetPetrifyMaterial()
		{
			foreach(var mat in renderers)
			{
				// Every body renderer now points at the same petrify copy, so add-colour and
				// outline writes land on that one material.
				mat.Value1.sharedMaterial = matPetrify;
			}
			foreach(var mat in faceRenderers)
			{
				mat.Value1.sharedMaterial = matPetrifyFace;
			}

			// アウトラインは、マテリアルごとの色は反映されないので、このタイミングで設定しなおしておく
			UpdateOutlineColor(outlineColor);
		}

		/// <summary>
		/// 元のマテリアルをセットする
		/// </summary>
		public void SetOriginalMaterial()
		{
			foreach(var mat in renderers)
			{
				// Restores the per-renderer instance captured in Awake, with whatever colours were
				// written to it before the swap.
				mat.Value1.sharedMaterial = mat.Value2;
			}
			foreach(var mat in faceRenderers)
			{
				mat.Value1.sharedMaterial = mat.Value2;
			}

			// アウトラインは、マテリアルごとの色は反映されないので、このタイミングで設定しなおしておく
			UpdateOutlineColor(outlineColor);
		}

		/// <summary>
		/// フラッシュ
		/// </summary>
		/// <param name="flashTime">フラッシュする時間</param>
		public void Flash(float flashTime)
		{
			// Started by name so this StopCoroutine can end a flash already running. A new flash
			// therefore restarts at full strength.
			StopCoroutine("DoFlash");
			StartCoroutine("DoFlash", flashTime);
		}

		/// <summary>
		/// 一時停止する
		/// </summary>
		public void Pause()
		{
			if (CurrentState != null)
			{
				// The flag keeps the BaseSpeed and NowSpeed setters, and any ChangeMotion made
				// during the pause, at speed 0 until Resume.
				CurrentState.speed = 0.0f;
			}
			isPaused = true;
		}

		/// <summary>
		/// 一時停止を解除する
		/// </summary>
		public void Resume()
		{
			if (CurrentState != null)
			{
				// Resume restores baseSpeed * animSpeed, as BaseSpeed and NowSpeed do.
				CurrentState.speed = baseSpeed * animSpeed;
			}
			isPaused = false;
		}

		/// <summary>
		/// モーションを変更する
		/// </summary>
		/// <param name="animName">アニメ名</param>
		/// <param name="speed">再生速度</param>
		public void ChangeMotion(string animName, float speed, WrapMode wrapMode = WrapMode.ClampForever)
		{
			// Pending motion events are discarded and change events are fired and dropped here.
			// Add events with AddMotionEvent and AddMotionChangeEvent only after calling this.
			if (anim != null)
			{
				// The prefix is prepended as-is. For example, prefix "p_" with "attack" looks up
				// the clip "p_attack".
				string clipName = string.IsNullOrEmpty(Prefix) ? animName : Prefix + animName;

				// 次のアニメーションを取得
				CurrentState = GetAnimationState(clipName);

				// An unknown clip leaves CurrentState null, so nothing plays and Update skips
				// events. The speed is applied after Play through NowSpeed, so an active pause
				// still holds.
				if (CurrentState != null)
				{
					CurrentState.time = 0.0f;
					CurrentState.wrapMode = wrapMode;
					anim.Play(clipName);
				}

				// 再生速度
				NowSpeed = speed;

				// イベントクリア
				ClearMotionEvent();
			}
		}

		/// <summary>
		/// モーションをクロスフェードで変更する
		/// </summary>
		/// <param name="animName">アニメ名</param>
		/// <param name="speed">再生速度</param>
		/// <param name="fadeTime">遷移速度</param>
		public void ChangeMotionCrossFade(string animName, float speed, float fadeTime = 0.3f, WrapMode wrapMode = WrapMode.ClampForever)
		{
			if (anim != null)
			{
				string clipName = string.IsNullOrEmpty(Prefix) ? animName : Prefix + animName;

				// 次のアニメーションを取得
				CurrentState = GetAnimationState(clipName);

				if (CurrentState != null)
				{
					CurrentState.time = 0.0f;
					CurrentState.wrapMode = wrapMode;
					// Same steps as ChangeMotion, but the new clip blends in over fadeTime
					// seconds. Time is still reset to 0, so replaying the current clip restarts
					// it.
					anim.CrossFade(clipName, fadeTime);
				}

				// 再生速度
				NowSpeed = speed;

				// イベントクリア
				ClearMotionEvent();
			}
		}

		/// <summary>
		/// モーションイベントを追加する
		/// </summary>
		public void AddMotionEvent(float startTime, System.Action action)
		{
			// The first value is compared with the current frame number in Update, not with
			// seconds. The list keeps no order.
			motionEventList.Add(new Tuple<float, System.Action>(startTime, action));
		}

		/// <summary>
		/// モーションが変わったときのイベントを追加する
		/// </summary>
		public void AddMotionChangeEvent(System.Action action)
		{
			// Each action runs once, on the next motion change, and is then removed.
			motionChangeEventList.Add(action);
		}

		
		public void StartRootMotion(RootMotionType motionType)
		{
			rootMotionType = motionType;
			if (rootMotionType != RootMotionType.None)
			{
				// Restarting the timer lets a new call restart a curve that is already running.
				// Passing None snaps back to basePosition at once.
				rootMotionTime = 0.0f;
			}
			else
			{
				ResetRootMotion();
			}
		}
		
		public void ResetRootMotion()
		{
			rootMotionType = RootMotionType.None;
			CachedTrans.localPosition = basePosition;
		}

		/// <summary>
		/// 基準速度のままのアニメーション時間（秒）を計算する
		/// </summary>
		/// <returns>秒数(s)</returns>
		public float CalcMotionTime(string animName, float speed, int frame = -1)
		{
			// Returns 0 without an Animation, for a speed of 0 or less, or for an unknown clip.
			if (anim != null && speed > 0.0f)
			{
				string clipName = string.IsNullOrEmpty(Prefix) ? animName : Prefix + animName;
				
				// アニメ状態
				AnimationState animState = GetAnimationState(clipName);
				
				if (animState != null)
				{
					// Divides by the given speed only, leaving baseSpeed out. For example, frame
					// 45 at 30 fps with speed 1.5 gives 1.5 / 1.5 = 1.0 s. Without a frame, the
					// full clip length is used.
					var animTime = frame >= 0 ? (frame / animState.clip.frameRate) : animState.length;
					return animTime / speed;
				}
			}
			return 0.0f;
		}

		#endregion	// Public Function

		#region Private Function

		/// <summary>
		/// アニメステートをステート名から取得する
		/// </summary>
		protected AnimationState GetAnimationState(string stateName)
		{
			// Linear search by exact state name. Returns null when no state matches.
			foreach (AnimationState state in anim)
			{
				if (state.name.Equals(stateName))
				{
					return state;
				}
			}
			return null;
		}

		protected void AddGauge(string path, float offset, ref RpgIfGauge instance)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			// Spawns the gauge at the world position of gaugeHolder, then shifts it along its
			// local Y by offset.
			var gObj = SysUIPanelManager.Instantiate3d(SysUIPanelId.Main, BattleResources.GetPrefab(path), gaugeHolder.position);

			instance = gObj.GetComponent<RpgIfGauge>();
			if (instance != null)
			{
				gObj.transform.AddLocalPositionY(offset);
			}
			else
			{
				// Without an RpgIfGauge component, the object is destroyed and instance is left
				// null. An empty path returns earlier and leaves instance unchanged.
				Destroy(gObj);
			}
		}

		/// <summary>
		/// モーションイベント情報をクリアする
		/// </summary>
		private void ClearMotionEvent()
		{
			// Change events run before both lists are emptied, so they can still see the queued
			// motion events.
			foreach (var action in motionChangeEventList)
			{
				if (action != null)
				{
					action();
				}
			}

			motionChangeEventList.Clear();
			motionEventList.Clear();
		}

		/// <summary>
		/// ルートモーションの更新
		/// </summary>
		private void PlayRootMotion()
		{
			rootMotionTime += Time.deltaTime;
			// Each frame starts again from basePosition, so the offsets never build up.
			var pos = basePosition;
			switch (rootMotionType)
			{
			case RootMotionType.Random:	// ランダム
				if (rootMotionTime < 0.3f)
				{
					// Draws a new z offset between -0.1 and +0.1 on every frame for 0.3 s, then
					// snaps back.
					pos.z -= (0.1f - 0.2f * Random.value);
				}
				else
				{
					ResetRootMotion();
					return;
				}
				break;

			case RootMotionType.Elastic:	// 加算後戻る
				// The curve ramps z back to -0.15 over 0.05 s, holds until 0.15 s, and returns
				// linearly by 0.25 s. For example, at t = 0.2 the offset is -0.15 × 0.05 / 0.1 =
				// -0.075.
				if (rootMotionTime < 0.05f)
				{
					pos.z -= (0.15f * (rootMotionTime / 0.05f));
				}
				else if(rootMotionTime < 0.15f)
				{
					pos.z -= 0.15f;
				}
				else if(rootMotionTime < 0.25f)
				{
					pos.z -= 0.15f * ((0.25f - rootMotionTime) / 0.1f);
				}
				else
				{
					ResetRootMotion();
					return;
				}
				break;
			}
			CachedTrans.localPosition = pos;
		}

		/// <summary>
		/// 現在の加算色を反映する
		/// </summary>
		private void UpdateAddColor(Color color)
		{
			foreach(var mat in renderers)
			{
				// Writes the material's main colour on every body renderer. During petrify this is
				// the one shared petrify copy.
				mat.Value1.sharedMaterial.color = color;
			}
		}
		/// <summary>
		/// 現在のアウトライン色を反映する
		/// </summary>
		private void UpdateOutlineColor(Color color)
		{
			foreach(var mat in renderers)
			{
				mat.Value1.sharedMaterial.SetColor("_OutlineColor",color);
			}
		}

		/// <summary>
		/// フラッシュ色を反映する
		/// </summary>
		private IEnumerator DoFlash(float flashTime)
		{
			var passTime = flashTime;
			// The strength goes from 1 to 0 over flashTime. For example, with flashTime 0.2, after
			// 0.1 s the add colour is half of flashColor. The loop ends on baseColor.
			var flashRecp = 1.0f / flashTime;
			
			while (passTime > 0.0f)
			{
				var val = passTime * flashRecp;
				UpdateAddColor(flashColor * val);
				
				passTime -= Time.deltaTime;
				yield return null;
			}
			
			UpdateAddColor(baseColor);
		}
		#endregion  // Private Function

	}
}
