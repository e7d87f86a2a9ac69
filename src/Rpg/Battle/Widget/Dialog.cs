/*
 * Loads a dialog prefab by name, places it on a UI panel, and tracks its open and close in
 * NowStatus. Open plays the first Animation found under the instance forward. When that animation
 * finishes, or at once if there is none, it sets Opened and raises onOpened. Close plays the same
 * animation in reverse, then sets Closed and raises onClosed. The private anim field, set only in
 * Open, links the two steps, so Close animates only instances created through Open. Dispose
 * destroys the object and does not go through Close.
 */
using System;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle.Widget
{
	/// <summary>
	/// RPGバトル用ダイアログ
	/// </summary>
	public class Dialog : MonoBehaviour
	{
		/// <summary>
		/// 状態
		/// </summary>
		public enum Status
		{
			/// <summary>
			/// 表示中
			/// </summary>
			Opening,

			/// <summary>
			/// 表示完了
			/// </summary>
			Opened,

			/// <summary>
			/// 非表示中
			/// </summary>
			Closing,

			/// <summary>
			/// 非表示完了
			/// </summary>
			Closed
		}

		#region UIアニメーション

		/// <summary>
		/// アニメーションコンポーネント
		/// </summary>
		private Animation anim = null;

		#endregion
		/// <summary>
		/// 表示完了イベント
		/// </summary>
		public event Action onOpened;

		/// <summary>
		/// 非表示完了イベント
		/// </summary>
		public event Action onClosed;

		/// <summary>
		/// 表示状態
		/// </summary>
		public Status NowStatus { get; private set; }

		#region MonoBehaviourメソッド

		/// <summary>
		/// 破棄処理
		/// </summary>
		private void OnDestroy()
		{
		}

		/// <summary>
		/// Awakeメソッド。
		/// </summary>
		private void Awake()
		{
		}

		/// <summary>
		/// Startメソッド。
		/// </summary>
		protected virtual void Start()
		{
			UIPanel panel = UIPanel.Find(transform);
			// Only under a UIPanel: adds a BoxCollider the size of the panel with zero depth. Its
			// centre is the negative of the parent's local x and y, at z 1. This reads
			// transform.parent, so a parent is needed here.
			if (panel != null)
			{
				Vector3 parentLocalPosition = transform.parent.localPosition;
				BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
				boxCollider.center = new Vector3(-parentLocalPosition.x, -parentLocalPosition.y, 1.0f);
				boxCollider.size = new Vector3(panel.width, panel.height, 0.0f);
			}
		}

		#endregion
		/// <summary>
		/// ダイアログを閉じる
		/// </summary>
		/// <param name="closedAction">非表示完了時のイベント</param>
		public void Close(Action closedAction = null)
		{
			// Relies on the enum's declaration order. A second Close while closing or closed does
			// nothing, but Close during Opening goes ahead.
			if (NowStatus >= Status.Closing) { return; }

			if (closedAction != null)
			{
				// The callback joins onClosed and runs with any earlier subscribers once closing
				// completes.
				onClosed += closedAction;
			}

			if (anim != null)
			{
				NowStatus = Status.Closing;

				ActiveAnimation actAnim = ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);
				// Set replaces earlier handlers on onFinished, and clearing it inside the handler
				// stops it from firing again.
				EventDelegate.Set(actAnim.onFinished, delegate {
					actAnim.onFinished.Clear();
					OnClosed();
				});
			}
			else
			{
				OnClosed();
			}
		}

		/// <summary>
		/// ダイアログを破棄する
		/// </summary>
		public void Dispose()
		{
			Destroy(gameObject);
		}

		/// <summary>
		/// ダイアログを開く
		/// </summary>
		/// <param name="dialogName">ダイアログの名称</param>
		public static Dialog Open(string dialogName)
		{
			// Shorthand that uses the Above panel, centred.
			return Open(dialogName, RpgUIManager.GetPanelId(RpgUIPanelId.Above), DRAROTEC.SysUIAnchorType.Center);
		}

		/// <summary>
		/// ダイアログを開く
		/// </summary>
		/// <param name="dialogName">ダイアログの名称</param>
		public static Dialog Open(string dialogName, DRAROTEC.SysUIPanelId panelId, DRAROTEC.SysUIAnchorType anchorType)
		{
			string path = BattleResources.CommonModelPath(dialogName);
			GameObject prefab = BattleResources.GetPrefab(path);

			if (prefab != null)
			{
				GameObject obj = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, anchorType, prefab);

				// A prefab without a Dialog component is destroyed and null is returned; a missing
				// prefab also gives null.
				Dialog script = obj.GetComponent<Dialog>();
				if (script != null)
				{
					script.anim = script.GetComponentInChildren<Animation>();
					if (script.anim != null)
					{
						script.NowStatus = Status.Opening;

						ActiveAnimation actAnim = ActiveAnimation.Play(script.anim, AnimationOrTween.Direction.Forward);
						EventDelegate.Set(actAnim.onFinished, delegate {
							actAnim.onFinished.Clear();
							script.OnOpened();
						});
					}
					else
					{
						// Without an Animation, OnOpened runs before Open returns, so onOpened
						// handlers added afterwards miss it.
						script.OnOpened();
					}
					return script;
				}
				else
				{
					Destroy(obj);
				}
			}
			return null;
		}

		/// <summary>
		/// アニメーションを再生
		/// </summary>
		/// <param name="go">アニメーションを保持するゲームオブジェクト</param>
		/// <param name="direction">アニメーションの再生方向</param>
		protected void PlayAnimation(GameObject go, AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward)
		{
			// Gives no finish callback, so NowStatus is not changed.
			Animation anim = go.GetComponentInChildren<Animation>();
			if (anim)
			{
				ActiveAnimation.Play(anim, direction);
			}
		}

		/// <summary>
		/// 表示完了時の処理
		/// </summary>
		private void OnOpened()
		{
			NowStatus = Status.Opened;

			if (onOpened != null) { onOpened(); }
		}

		/// <summary>
		/// 非表示完了時の処理
		/// </summary>
		private void OnClosed()
		{
			NowStatus = Status.Closed;

			if (onClosed != null) { onClosed(); }
		}
	}
}
