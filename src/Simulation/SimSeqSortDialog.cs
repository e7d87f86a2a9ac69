/*
 * Runs a sort dialog as a sequence driven one step per call: it loads a window prefab, shows it
 * with the caller's current sort settings, waits for the player to decide, then closes and frees
 * it. cmdEntry moves through the Phase values and returns early while a load or animation is still
 * running. The category table chooses which prefab to load and which sort rules the window offers
 * for each dialog type. When the window reports a change, the settings are saved through
 * SimSortMemorize and passed to all four public events. Each constructor pushes a raycast priority
 * for the dialog panel layer, and OnDestroy pops it.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソートダイアログ

	public class SimSeqSortDialog : SysSequenceBase
	{
		/// <summary>
		/// One row of the category table: the dialog type it matches, the type whose prefab name is
		/// used for loading, and the rule list handed to the window's Setup.
		/// </summary>
		class SortCategoryInfo
		{
			public SimSortDialogType dialogType;
			public SimSortDialogType resourceType;
			public SimSortRule[]	 sortRules;
		}

		// ソート情報

		private SimSortInfo						sortInfo_;

		// 挙動

		private SimSortDialogType				dialogType_;

		private SimSortDialogType				resourceType_;

		// リソースリクエスト

		private SysResourceRequest			request_;

		// ２Ｄオブジェクト

		private SimUIIconGalleryNum			iconGalleryNum_;

		// ダイアログ

		private GameObject					goDialog_;

		private SimUISortDialog				dialog_;

		/// <summary>
		/// Row matched to dialogType_ in the Init phase. When no row matches it is null, the prefab
		/// is named after dialogType_ itself, and the window gets a null rule list.
		/// </summary>
		SimSeqSortDialog.SortCategoryInfo	sortCategoryInfo_;

		// uGUIパネルＩＤ

		private SysUIPanelId				panelId_ = SysUIPanelId.Dialog;

		// ソート情報を出力するイベント

		public event Action<SimSortInfo>							OnSortInfoChange = delegate{};

		/// <summary>
		/// Like OnSortInfoChange, these events start with an empty handler so onSortInfoChange_ can
		/// raise them without subscribers or null checks. Each one passes a different slice of the
		/// same SimSortInfo.
		/// </summary>
		public event Action<SimSortRule, SimSortAttribute, SimSortOrder>	onSortChange = delegate{};

		public event Action<SimSortItem>								onSortChangeItem = delegate{};

		public event Action<SimSortRule, SimSortOrder>						onSortChangeOrderRule = delegate{};

		/// <summary>
		/// Several dialog types share a prefab. For example, GearSlot has resourceType Gear, so it
		/// loads SimSortWindowGear.prefab but passes its own twelve rules, which end with
		/// ExceedLimitNum and SuccessRate.
		/// </summary>
		SortCategoryInfo[] SortCategoryInfos =
		{
			new SortCategoryInfo()
			{
				dialogType = SimSortDialogType.Orb,
				resourceType = SimSortDialogType.Orb,
				sortRules = new []
				{
						SimSortRule.GearParts,
						SimSortRule.Rarity,
						SimSortRule.GetOrder,
						SimSortRule.Level,
				},
			},

			new SortCategoryInfo()
			{
				dialogType = SimSortDialogType.OrbGenerator,
				resourceType = SimSortDialogType.Orb,
				sortRules = new []
				{
						SimSortRule.GearParts,
						SimSortRule.Rarity,
						SimSortRule.Generate,
				},
			},

			new SortCategoryInfo()
			{
				dialogType = SimSortDialogType.Gear,
				resourceType = SimSortDialogType.Gear,
				sortRules = new []
				{
						SimSortRule.AttributeAttack,
						SimSortRule.AttributeDefence,
						SimSortRule.Power,
						SimSortRule.Critical,
						SimSortRule.HP,
						SimSortRule.Rarity,
						SimSortRule.GetOrder,
						SimSortRule.Level,
						SimSortRule.GearParts,
						SimSortRule.OrbEquip,
				},
			},

			new SortCategoryInfo()
			{
				dialogType		= SimSortDialogType.GearExceedLimit,
				resourceType	= SimSortDialogType.Gear,
				sortRules		= new []
							{
								SimSortRule.AttributeAttack,
								SimSortRule.AttributeDefence,
								SimSortRule.Power,
								SimSortRule.Critical,
								SimSortRule.HP,
								SimSortRule.Rarity,
								SimSortRule.GetOrder,
								SimSortRule.Level,
								SimSortRule.GearParts,
								SimSortRule.OrbEquip,
								SimSortRule.ExceedLimitMaterial,
							},
			},

			new SortCategoryInfo()
			{
				dialogType		= SimSortDialogType.GearSlot,
				resourceType	= SimSortDialogType.Gear,
				sortRules		= new []
							{
								SimSortRule.AttributeAttack,
								SimSortRule.AttributeDefence,
								SimSortRule.Power,
								SimSortRule.Critical,
								SimSortRule.HP,
								SimSortRule.Rarity,
								SimSortRule.GetOrder,
								SimSortRule.Level,
								SimSortRule.GearParts,
								SimSortRule.OrbEquip,
								SimSortRule.ExceedLimitNum,
								SimSortRule.SuccessRate,
							},
			},

			new SortCategoryInfo()
			{
				dialogType = SimSortDialogType.SellGear,
				resourceType = SimSortDialogType.Gear,
				sortRules = new []
				{
						SimSortRule.AttributeAttack,
						SimSortRule.AttributeDefence,
						SimSortRule.Power,
						SimSortRule.Critical,
						SimSortRule.HP,
						SimSortRule.Rarity,
						SimSortRule.GetOrder,
						SimSortRule.Level,
						SimSortRule.GearParts,
						SimSortRule.Gold,
						SimSortRule.HunterMedal,
						SimSortRule.OrbEquip,
						SimSortRule.Pieces,
				},
			},
		};

		//===============================================================================================================
		// 構築・消滅

		public	SimSeqSortDialog( SimSortInfo sortInfo, SimSortDialogType dialogType, SimUIIconGalleryNum iconGalleryNum = null )
		{
			// ソート情報
			sortInfo_ = sortInfo;

			// ディスプレイモード
			dialogType_ = dialogType;

			// ２Ｄオブジェクト
			iconGalleryNum_ = iconGalleryNum;

			// 操作を抑制
			SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId( panelId_ ) );
		}
		/// <summary>
		/// Builds a new SimSortInfo from separate values. sortItems, occasion and the ability lists
		/// keep SimSortInfo's defaults, and no icon gallery is set unless SetIconGalleryNum is
		/// called later.
		/// </summary>
		public	SimSeqSortDialog( SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, SimSortDialogType dialogType, string searchText = "" )
		{
			sortInfo_ = new SimSortInfo();

			// ソートルール
			sortInfo_.sortRule = sortRule;

			// ソート属性
			sortInfo_.sortAttributes = sortAttributes;

			// ソート順
			sortInfo_.sortOrder = sortOrder;

			// 検索文字
			sortInfo_.searchText = searchText;

			// ディスプレイモード
			dialogType_ = dialogType;

			// 操作を抑制
			SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId( panelId_ ) );
		}

		/// <summary>
		/// Item-filter variant: only items, rule and order are copied in, so sortAttributes stays
		/// All and searchText stays empty.
		/// </summary>
		public SimSeqSortDialog( SimSortItem sortItems, SimSortRule sortRule, SimSortOrder sortOrder, SimSortDialogType dialogType )
		{
			sortInfo_ = new SimSortInfo();

			sortInfo_.sortItems = sortItems;

			// ソートルール
			sortInfo_.sortRule = sortRule;

			// ソート順
			sortInfo_.sortOrder = sortOrder;

			// ディスプレイモード
			dialogType_ = dialogType;

			// 操作を抑制
			SysUIPanelManager.PushRaycastPriority( SysLayerUtil.LayerIdFromPanelId( panelId_ ) );
		}

		/// <summary>
		/// Can be called before or after the window exists. The value is kept for the WaitLoad
		/// phase, and it is also forwarded at once if the window is already up.
		/// </summary>
		public void SetIconGalleryNum( SimUIIconGalleryNum iconGalleryNum )
		{
			iconGalleryNum_ = iconGalleryNum;

			if( dialog_ != null )
			{
				dialog_.SetIconGalleryNum( iconGalleryNum );
			}
		}

		//===============================================================================================================
		// プロパティ

		public	SimSortRule 		sortRule		{ get{ return  sortInfo_.sortRule ; } }
		public	SimSortAttribute	sortAttributes	{ get{ return  sortInfo_.sortAttributes ; } }
		public	SimSortOrder 		sortOrder		{ get{ return  sortInfo_.sortOrder ; } }
		public	string				searchText		{ get{ return  sortInfo_.searchText ; } }

		//===============================================================================================================
		// 構築・消滅

		protected override	void	OnDestroy()
		{
			// ２Ｄ
			release_();

			// タップの受付を再開
			SysUIPanelManager.PopRaycastPriority( SysLayerUtil.LayerIdFromPanelId( panelId_ ) );

			// The raycast pop above matches the single push made by the constructor that built
			// this sequence, so taps on lower layers resume only when the sequence is destroyed.
			base.OnDestroy();
		}

		/// <summary>
		/// Phases in run order. The close phases are numbered from 100. Entering StartUIClose skips
		/// the wait for a decision and closes straight away.
		/// </summary>
		enum Phase
		{
			Init			= 0,
			WaitLoad		= 1,
			WaitUIOpen		= 2,
			WaitDecide		= 3,
			StartUIClose	= 100,
			WaitUIClose		= 101,
		}

		//===============================================================================================================
		// 内部

		protected sealed override	void			cmdEntry()
		{
			switch( phase )
			{
				// The prefab name comes from the row's resourceType when a row matched, and from
				// dialogType_ otherwise. The load is async, so the next phase polls it.
				case (int)Phase.Init:
				{
					// ソートダイアログを検索
					sortCategoryInfo_ = FindSortCategoryInfo( dialogType_ );

					// リソースロード
					request_ = SysResourceLoader.Load( getDialogName_( sortCategoryInfo_ != null ? sortCategoryInfo_.resourceType : dialogType_ ) , SysResourceLoadType.Async );

					this.phase = (int)Phase.WaitLoad;
				}
				break;

				case (int)Phase.WaitLoad:
				{
					// Stays in this phase until the async load finishes, returning on each call.
					if( request_.isDone == false ) return;

					// パネルを追加
					goDialog_ = SysUIPanelManager.Instantiate2d( panelId_, SysUIAnchorType.Center, request_.prefab );

					// コンポーネント
					dialog_ = goDialog_.GetComponent<SimUISortDialog>();

					// 現在の条件を与える
					dialog_.Setup( sortInfo_, sortCategoryInfo_ != null ? sortCategoryInfo_.sortRules : null );

					// ２Ｄオブジェクト
					if( iconGalleryNum_ != null )
					{
						dialog_.SetIconGalleryNum( iconGalleryNum_ );
					}

					// ２Ｄオブジェクトの展開アニメーション

					SysUIUtil.PlayForward( dialog_.anime );

					this.phase = (int)Phase.WaitUIOpen;
				}
				break;

				case (int)Phase.WaitUIOpen:
				{
					// 展開アニメーションを待つ
					if( dialog_.anime.isPlaying ) return;

					// ダイアログの決定イベント受付を開始する
					dialog_.OnSortInfoChange += onSortInfoChange_;
					// Presses are accepted only after the open animation has ended and the handler
					// is attached, so a change cannot arrive before it can be handled.
					dialog_.BeginAcceptButtonPress();

					this.phase = (int)Phase.WaitDecide;
				}
				break;

				case (int)Phase.WaitDecide:
				{
					// Once the window reports it is done, close_ stops input and starts the
					// reverse animation.
					if( dialog_.isDone == false ) return;

					close_();
				}
				break;

				case (int)Phase.StartUIClose:
				{
					close_();
				}
				break;

				case (int)Phase.WaitUIClose:
				{
					// Waits for the close animation to finish, then frees the panel and asset
					// before Done ends the sequence.
					if( dialog_.anime.isPlaying ) return;

					release_();

					Done();
				}
				break;
			}
		}

		/// <summary>
		/// Stops input and detaches the handler before playing the open animation in reverse, so no
		/// change is delivered during the close. Setting WaitUIClose makes the next cmdEntry call
		/// wait on that animation.
		/// </summary>
		void close_()
		{
			dialog_.EndAcceptButtonPress();
			dialog_.OnSortInfoChange -= onSortInfoChange_;

			this.phase = (int)Phase.WaitUIClose;

			// ダイアログを閉じる

			SysUIUtil.PlayReverse( dialog_.anime );
		}

		void onSortInfoChange_( SimSortInfo sortInfo )
		{
			// The choice is saved first, under the info's occasion, and then raised on all four
			// events in turn, so listeners see a setting that is already stored.
			SimSortMemorize.Save( sortInfo );

			// （新）ソート情報を出力するイベント
			OnSortInfoChange( sortInfo );

			// ソート情報を出力するイベント
			onSortChange( sortInfo.sortRule , sortInfo.sortAttributes , sortInfo.sortOrder );

			// ソート情報を出力するイベント
			onSortChangeItem( sortInfo.sortItems );

			// ソート情報を出力するイベント
			onSortChangeOrderRule( sortInfo.sortRule , sortInfo.sortOrder );
		}

		/// <summary>
		/// Destroys the panel and unloads the asset, nulling each field. A second call, such as the
		/// one from OnDestroy after WaitUIClose, therefore does nothing.
		/// </summary>
		void					release_()
		{
			// パネル
			if( goDialog_ != null )
			{
				UnityEngine.Object.Destroy( goDialog_ );
				goDialog_ = null;
			}
			dialog_ = null;

			// リソース
			if( request_ != null )
			{
				request_.UnloadAsset();
				request_ = null;
			}
		}

		private	string					getDialogName_( SimSortDialogType dialogType )
		{
			// For example, a type of Orb gives .../Sort/SimSortWindowOrb.prefab, so each resource
			// type needs a prefab with exactly its enum name.
			return "Assets/Sim Assets/Interfaces/Prefabs/Sort/SimSortWindow" + dialogType.ToString() + ".prefab";
		}

		private	SortCategoryInfo		FindSortCategoryInfo( SimSortDialogType dialogType )
		{
			// Returns the row whose dialogType matches. Its callers null-check the result for
			// types without a row.
			return SortCategoryInfos.Find(p => p.dialogType == dialogType);
		}
	}
}
