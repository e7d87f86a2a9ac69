/*
 * Drives per-battler overhead UI: damage numbers, the attribute icon and buff or debuff status
 * icons. Damage numbers cycle through fixed label slots and scatter points. Status values set
 * through the four setters wait in one shared queue, and Update releases at most one entry per
 * frame, only after minStatusTime has passed since the last one. Each released entry takes a slot
 * from its kind's ObjectBank, and slots go back to their bank once their animation stops. Awake
 * must run before the setters or ClearStatus are used, because it builds the banks, the queue and
 * the attribute table.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rpg.Battle
{
	public class CommonInfoView : MonoBehaviour
	{
		[Serializable]
		class DamageLabel
		{
			public Transform root;
			public UILabel label;
			public Animation anim;
		}

		[Serializable]
		public class AttrIconInfo
		{
			public GameObject root;
			public UISprite icon;
			public Animation anim;
			public UILabel message;
		}

		[Serializable]
		class BuffStatus
		{
			public GameObject root;
			public UILabel label;
			public Animation anim;
		}

		enum StatusKind
		{
			StatusUp,
			StatusDown,
			MagicUp,
			EnchantUp,
		}

		[SerializeField]
		DamageLabel[] dispDamages;

		[SerializeField]
		AttrIconInfo attrIcon;

		[SerializeField]
		BuffStatus[] dispStatusUps;
		
		[SerializeField]
		BuffStatus[] dispStatusDowns;

		[SerializeField]
		BuffStatus[] dispMagicUps;

		[SerializeField]
		BuffStatus[] dispEnchantUps;

		[SerializeField]
		Vector2[] scatterPoints;

		/// <summary>
		/// 属性の表示設定（nullのは非表示設定）
		/// </summary>
		string[][] attrDatas;

		/// <summary>
		/// 新・ステータスのアイコン演出用のフェード間隔
		/// この時間を超えてフェードの情報が来たらすぐにキュー中のアニメーションする
		/// </summary>
		[SerializeField]
		float minStatusTime = 0.5f;

		/// <summary>
		/// ステータスバンク：Up
		/// </summary>
		ObjectBank<BuffStatus> statusUpBank;

		/// <summary>
		/// ステータスバンク：Down
		/// </summary>
		ObjectBank<BuffStatus> statusDownBank;

		/// <summary>
		/// ステータスバンク：Up魔力
		/// </summary>
		ObjectBank<BuffStatus> magicUpBank;

		/// <summary>
		/// ステータスバンク：Up付与魔力
		/// </summary>
		ObjectBank<BuffStatus> enchantUpBank;
		
		/// <summary>
		/// ステータスアイコン出すのに、短い間隔ではならないようにするためのキュー
		/// </summary>
		Queue<Tuple<StatusKind,string>> statusQueue;

		/// <summary>
		/// 最後にステータスを出してから経過した時間
		/// </summary>
		float passStatusTime;

		/// <summary>
		/// ダメージの数字の位置ID
		/// </summary>
		int damageId;

		/// <summary>
		/// ステータスアップのアニメ名
		/// </summary>
		private static readonly string [] statusUpAnim = new string []{
			"status_up_1",
			"status_up_2",
			"status_up_3",
			"status_up_4",
			"status_up_5",
			};

		/// <summary>
		/// ステータスダウンのアニメ名
		/// </summary>
		private static readonly string [] statusDownAnim = new string []{
			"status_down_1",
			"status_down_2",
			"status_down_3",
			"status_down_4",
			"status_down_5",
			};

		public Transform CachedTrans{ get; private set; }

		/// <summary>
		/// ステータスアップアイコン出す（複数の呼び出しに対応）
		/// </summary>
		public string StatusUp
		{ 
			set
			{
				// Before Awake the queue is null, so values set that early are dropped.
				if (statusQueue != null)
				{
					statusQueue.Enqueue(new Tuple<StatusKind, string>(StatusKind.StatusUp, value));
				}
			}
		}
		
		
		public string StatusDown
		{ 
			set
			{
				if (statusQueue != null)
				{
					statusQueue.Enqueue(new Tuple<StatusKind, string>(StatusKind.StatusDown, value));
				}
			}
		}
		
		public string MagicUp
		{ 
			set
			{
				if (statusQueue != null)
				{
					statusQueue.Enqueue(new Tuple<StatusKind, string>(StatusKind.MagicUp, value));
				}
			}
		}
		
		
		public string EnchantUp
		{ 
			set
			{
				if (statusQueue != null)
				{
					statusQueue.Enqueue(new Tuple<StatusKind, string>(StatusKind.EnchantUp, value));
				}
			}
		}

		protected virtual void Awake()
		{
			CachedTrans = transform;
			// Index 0 is null and means no attribute, which hides the icon. Indices 1 to 5 each
			// hold a sprite name and localized text.
			attrDatas = new string [][]{
				null,
				new string []{ "spr_attribute_fire", 	DRAROTEC.SysTextData.GetText("battle_msg_hunter_attr_fire") },
				new string []{ "spr_attribute_water", 	DRAROTEC.SysTextData.GetText("battle_msg_hunter_attr_water") },
				new string []{ "spr_attribute_wood", 	DRAROTEC.SysTextData.GetText("battle_msg_hunter_attr_wood") },
				new string []{ "spr_attribute_light", 	DRAROTEC.SysTextData.GetText("battle_msg_hunter_attr_light") },
				new string []{ "spr_attribute_dark", 	DRAROTEC.SysTextData.GetText("battle_msg_hunter_attr_dark") },
				};

			// Handed to each bank as its removal callback. It hides the slot's root object.
			System.Action<BuffStatus> OnRemove = (buffStatus) => {
				buffStatus.root.SetActive(false);
			};
			statusUpBank  = new ObjectBank<BuffStatus>(dispStatusUps,   OnRemove );
			statusDownBank= new ObjectBank<BuffStatus>(dispStatusDowns, OnRemove );
			magicUpBank   = new ObjectBank<BuffStatus>(dispMagicUps,    OnRemove );
			enchantUpBank = new ObjectBank<BuffStatus>(dispEnchantUps,  OnRemove );

			// キャパシティを十分に取っておく
			statusQueue = new Queue<Tuple<StatusKind, string>>(dispStatusUps.Length + dispStatusDowns.Length + dispMagicUps.Length + dispEnchantUps.Length);
		}

		protected virtual void Update()
		{
			// The timer keeps growing while the queue is empty, so the first entry after a quiet
			// spell shows at once. For example, with minStatusTime 0.5, three StatusUp values set
			// in one frame appear about 0.5 s apart.
			passStatusTime += Time.deltaTime;

			// キューに情報が溜まっていて、経過時間をオーバーしたらすぐにアニメする
			if (statusQueue.Count > 0 && passStatusTime > minStatusTime)
			{
				Tuple<StatusKind,string> queueData = statusQueue.Peek();

				BuffStatus nowBs = null;
				string animName = null;

				switch (queueData.Value1)
				{
				case StatusKind.StatusUp:
					// The index counts in-use slots across all three up-type banks, clamped to
					// 0–4. For example, two up icons already showing selects "status_up_3".
					// StatusDown counts only its own bank.
					animName = 
						statusUpAnim[ Mathf.Clamp(statusUpBank.UsedCount + magicUpBank.UsedCount + enchantUpBank.UsedCount,0,statusUpAnim.Length - 1)];
					nowBs = statusUpBank.Get();
					break;
				case StatusKind.StatusDown:
					animName = 
						statusDownAnim[ Mathf.Clamp(statusDownBank.UsedCount,0,statusDownAnim.Length - 1)];
					nowBs = statusDownBank.Get();
					break;
				case StatusKind.MagicUp:
					animName = 
						statusUpAnim[ Mathf.Clamp(statusUpBank.UsedCount + magicUpBank.UsedCount + enchantUpBank.UsedCount,0,statusUpAnim.Length - 1)];
					nowBs = magicUpBank.Get();
					break;
				case StatusKind.EnchantUp:
					animName = 
						statusUpAnim[ Mathf.Clamp(statusUpBank.UsedCount + magicUpBank.UsedCount + enchantUpBank.UsedCount,0,statusUpAnim.Length - 1)];
					nowBs = enchantUpBank.Get();
					break;
				}

				// If no slot is obtained, the entry stays at the head of the queue and the timer
				// is not reset, so it is tried again every frame.
				if (nowBs != null && animName != null)
				{
					nowBs.root.SetActive(true);
					nowBs.label.text = queueData.Value2;

					// Rewind makes a reused slot start its clip from the beginning.
					nowBs.anim.Rewind();
					nowBs.anim.Play(animName);

					// キュー消化
					statusQueue.Dequeue();
					passStatusTime = 0.0f;
				}
			}

			// バンクの始末
			statusUpBank.ForEach((buffStatus) => {
				if (!buffStatus.anim.isPlaying)
					statusUpBank.Back(buffStatus);
			});
			statusDownBank.ForEach((buffStatus) => {
				if (!buffStatus.anim.isPlaying)
					statusDownBank.Back(buffStatus);
			});
			magicUpBank.ForEach((buffStatus) => {
				if (!buffStatus.anim.isPlaying)
					magicUpBank.Back(buffStatus);
			});
			enchantUpBank.ForEach((buffStatus) => {
				if (!buffStatus.anim.isPlaying)
					enchantUpBank.Back(buffStatus);
			});
		}

		protected virtual void OnEnable()
		{
			// Hiding the icon on enable lets the next ShowAttrIcon replay its animation.
			attrIcon.root.SetActive(false);
		}

		/// <summary>
		/// ダメージ数を表示する
		/// </summary>
		public void DispDamage( string animName, string strVal )
		{
			if (dispDamages.Length == 0)
				return;

			// The slot and the position both come from damageId modulo each array's length. For
			// example, with 3 labels and 5 points, id 7 uses label 1 and point 2.
			var dmgInfo = dispDamages[ damageId % dispDamages.Length ];
			var root = dmgInfo.root;

			// ダメージ表示位置を決める
			if (scatterPoints.Length > 0)
			{
				root.localPosition = scatterPoints[ damageId % scatterPoints.Length ];
			}
			else
			{
				root.localPosition = Vector3.zero;
			}

			var label = dmgInfo.label;
			label.enabled = true;
			label.text = strVal;

			var anim = dmgInfo.anim;
			anim.Rewind();
			anim.Play(animName);
			
			damageId ++;
		}

		/// <summary>
		/// 属性アイコンを表示します
		/// </summary>
		public void ShowAttrIcon( int attr )
		{
			// An attr of 0, or past the end of the table, hides the icon.
			string[] attrStr = (attr < attrDatas.Length) ? attrDatas[ attr ] : null;
			if (attrStr != null)
			{
				if (!attrIcon.root.activeSelf || 
				    !attrIcon.icon.spriteName.Equals( attrStr[ 0 ] )) // これをいれないと、常に再生することになる
				{
					attrIcon.root.SetActive( true );
					attrIcon.icon.spriteName = attrStr[ 0 ];
					attrIcon.message.text = attrStr[ 1 ];

					attrIcon.anim.Rewind();
					attrIcon.anim.Play();
				}
			}
			else
			{
				attrIcon.root.SetActive( false );
			}
		}

		/// <summary>
		/// ステータス表示をクリアする
		/// </summary>
		public void ClearStatus()
		{
			// Drops all pending queue entries, so they are never shown.
			statusQueue.Clear();

			statusUpBank.Clear();
			statusDownBank.Clear();
			magicUpBank.Clear();
			enchantUpBank.Clear();
		}
	}
}
