/*
 * Shows a scrollable list of presents with a sort menu and a button bar for receiving presents in
 * bulk or by selection, all built from four prefabs that are loaded asynchronously. cmdCreate must
 * run first, because it loads the prefabs and sets up the scroll view, the sort button and the
 * get-all bar that every later step uses. It then copies the received list into presentSortList_,
 * orders it and runs cmdCreateCell to build the cells. cmdUpdateCell and cmdUpdatePageCell swap in
 * a new list and run cmdCellUpdate, which re-sorts and rebuilds the cells, then restore the
 * scrollbar position kept in scrollbarPos_. The command methods step through the inherited phase
 * counter, and each one ends with Done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// プレゼントリスト画面view
	public class SimPresentView : SimPanelView
	{
		public const int PRESENT_MAX_LIMIT = 200;

		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so the order of the enum and of the
		/// paths must match; Num is the number of requests that are loaded, awaited and unloaded.
		/// </summary>
		enum ResourceType
		{
			ScrollView,
			Cell,
			Sort,
			GetAll,

			Num
		}
		/// <summary>
		/// Four paths in ResourceType order; adding a resource means adding both a path here and an
		/// enum value before Num.
		/// </summary>
		string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Present/SimPresentBar.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Present/SimPresentGetAll.prefab"
		};

		public List<SimPresentCellBar> cellPresents { get { return cellPresents_; } }
		public List<SimJsonPresentData>presentSortList { get { return presentSortList_; } }

		/// <summary>
		/// One flag per sorted present, reset to false on every rebuild; each cell holds this same
		/// List instance, so clearing or refilling it is seen by all cells.
		/// </summary>
		public List<bool> toggleList { get { return toggleList_; } }

		// プレゼント個数
		public int listNum
		{
			// Counts the unsorted list from the last data received, so it throws if read before
			// cmdCreate has set presentList_.
			get { return presentList_.Length; }
		}

		// 並び順
		public bool sortOrderFlag
		{
			// Read by cmdCreate and SortTypeSelect; a change only takes effect on the next
			// cmdCellUpdate.
			get { return isSortOrder; }
			set { isSortOrder = value; }
		}
		public bool sortGetOrderFlag
		{
			get { return isSortGetOrder; }
			set { isSortGetOrder = value; }
		}

		// ソートボタン
		public SimUISortButton	buttonSort { get { return buttonSort_; } }

		// 一括受け取りボタン
		public SimUIPresentGetAll presentGetAll { get { return presentGetAll_; } }

		// スクロールバーのポジション
		public float listbarPos
		{
			// Only stores the value; cmdUpdateCell and cmdUpdatePageCell apply it to the scrollbar
			// after rebuilding.
			set { scrollbarPos_ = value; }
		}

		// プレゼントバーを作るのに必要
		SysResourceRequest[] requests_;

		// 表示するプレゼントのリスト
		SimJsonPresentData[] presentList_;

		// 表示するプレゼントのソート化したリスト
		List<SimJsonPresentData> presentSortList_ = new List<SimJsonPresentData>();

		// ListViewのリスト
		List<SimPresentCellBar> cellPresents_ = new List<SimPresentCellBar>();

		GameObject goScrollView_;	// ListView一式
		GameObject goMenuSubSort_;	// 下メニューの並び替え
		GameObject goPresentGetAll_;//一括受け取りボタン

		SimUISortButton buttonSort_;	// 下メニューの並び替え
		/// <summary>
		/// Bit flags checked by MatchItem: bits from 8 up encode gear purpose, bits from 24 up
		/// encode gear rarity, plus an ExceptGear flag for everything else.
		/// </summary>
		SimSortItem sortItems_ = SimSortItem.All;	// ソート開始時に並べるもの

		// 並び順
		bool isSortOrder = true; 
		bool isSortGetOrder = true;
		SimUIScrollView scrollView_;                    // ListView一式

		//Listの数
		int cellNum = 0;
		// ソートタイプ
		string sortType_ = null;
		
		// メッセージ
		SimUIEmptyMessage emptyMessage_;

		//ListViewスクロールバーのポジション保持用変数
		float scrollbarPos_ = 0;       

		//プレゼントを一括受け取りするボタン
		SimUIPresentGetAll presentGetAll_;
		
		// プレゼント一覧情報
		SimJsonPresentList presentData_;
		SimJsonPresentRecv presentRecv_;

		List<bool>toggleList_ = new List<bool>();
		// お知らせ追加
		public void addMessage(SimEmptyMessageType messageType)
		{
			// Adds at most one message, so repeated calls while the list stays empty do not stack
			// messages.
			if(emptyMessage_ == null)
			{
				emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_, messageType);
			}
		}

		// お知らせ削除
		public void delMessage()
		{
			if(emptyMessage_ != null )	
			{
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				// Cleared so that a later addMessage can create a new message.
				emptyMessage_=null;	
			}
		}


		// ソート
		public void Sort( SimSortItem sortItems ,SimSortRule sortRule , bool isActive = false )
		{
			// Configures the sort button with the rule and item filter, and keeps the filter for
			// MatchItem.
			buttonSort.Setup( sortRule, SimSortAttribute.All, false ,string.Empty );
			buttonSort.SetupItem( sortItems );
			sortItems_ = sortItems;
		}

		//並び順・ソートタイプにそってListに格納
		private void SortTypeSelect()
		{
			// Rebuilt from presentList_ on every call, so an earlier ordering never carries over.
			presentSortList_.Clear();
			
			for(int i = 0; i < presentList_.Length; i++)
			{
                presentSortList_.Add(presentList_[i]);
			}

			// With sortGetOrderFlag set, the received order is kept and only reversed when
			// sortOrderFlag is false; otherwise the list is sorted by data.id, for example ids
			// 5,2,9 become 2,5,9 ascending or 9,5,2 descending.
			if(!sortGetOrderFlag)
			{
				if(sortOrderFlag)
				{
                    // ＩＤ順ならIDで並ぶように変更
                    presentSortList_.Sort((a, b) => { return a.data.id - b.data.id; });
				}
				else
				{
                    // 入手日が新しい順
                    presentSortList_.Sort((a, b) => { return b.data.id - a.data.id; });
				}
			}
			else
			{
                // 降順の場合
                if (!sortOrderFlag)
                {
                    presentSortList_.Reverse();
                }
			}
			return;
		}


		// ソートのアップデート
		private void SortUpdate()
		{
			// Clears the cells and builds them again from presentSortList_, then refreshes whether
			// the two receive buttons are enabled.
			cellPresents.Clear();
			scrollView_.ClearCells(true);
			scrollView_.WrapCell(true, presentSortList_.Count);
			
			toggleList_.Clear();
			foreach(var item in presentSortList_)
			{
				toggleList_.Add(false);
			}
			// Only up to eight cell objects are made, while WrapCell is given the full count, for
			// example 30 presents give 8 cells and 3 presents give 3.
			cellNum = Math.Min(8,presentSortList_.Count);
			
			// プレゼントのリストの作成
			for( int i = 0;i < cellNum;i++ )
			{
				GameObject go = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[ (int)ResourceType.Cell ].prefab );
				
				var cell = go.GetComponentInChildren<SimPresentCellBar>();
				cell.listToggle = toggleList_;
				// Each cell receives the whole sorted array plus its starting index.
				cell.Setup( presentSortList_.ToArray(),i , i);
				
				scrollView_.AddCell( cell );
				cellPresents_.Add( cell );
			}
			
			scrollView_.SetAnchor( SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PresentBox );
			scrollView_.ResetPosition(true);

            // ギアが満タンであるなら一括受け取りをロック
            presentGetAll_.buttonGetAll.isEnable = isEnebleGetAll();
            presentGetAll_.buttonGetSelect.isEnable = isEnebleGetAll();
		}

        // プレゼントを受け取れるかのフラグ
        private bool isEnebleGetAll()
        {
            // ギアが満タンであるなら一括受け取りをロック
            if (presentSortList_.Count > 0)
            {
                // Returns false for an empty list, true while gear is below gearMax, and at the
                // cap returns true only if some present is neither Gear nor GearSet.
                if (SimParamManager.jsonHome.userParam.gear < SimParamManager.jsonHome.userParam.gearMax)
                {
                    return true;
                }
                else
                {
                    // For example, with gear 100 and gearMax 100, a list holding only Gear and
                    // GearSet items returns false and both buttons are disabled.
                    foreach (var present in presentSortList_)
                    {
                        // ギア(タクティカルギア、ギア)以外があるかのチェック
                        SimItemType itemType = SimItemUtil.GetItemType(present.data.id);
                        if (itemType != SimItemType.Gear && itemType != SimItemType.GearSet)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

		//アイテムのソート条件の整理
		private bool MatchItem( SimJsonPresentData present )
		{
			int itemId		 = present.data.id;
			var itemType	 = SimItemUtil.GetItemType( itemId );
			
			// A gear passes only if both its purpose bit and its rarity bit are set in sortItems_;
			// purpose 2 tests 1 << 10 and rarity 3 tests 1 << 27.
			if (itemType == SimItemType.Gear)
			{
                // ギアの属性
				bool purposeResult		= ( ( 1 << (8 + SimBaseDataUtil.GetGearBaseData(itemId).purpose) & (int)sortItems_ ) != 0 ); 
				if( !purposeResult) return false;

				// ギアレア
                bool rareResult			= ( ( 1 << (24 + SimBaseDataUtil.GetGearBaseData(itemId).rarity) & (int)sortItems_ ) != 0 ); 
				if( !rareResult) return false;
				
			}
			else
			{
                // ギア以外
				bool	nonGearResult	= ( ( sortItems_ & SimSortItem.ExceptGear ) != 0 );	// ギア以外
				// Any non-gear item passes or fails as a group, depending only on the ExceptGear
				// flag.
				if(!nonGearResult) return false;
			}
			
			return true;
		}

		public void SetListbarPos()
		{
			// Records the current scrollbar value so that a following update can restore it.
			scrollbarPos_ = scrollView_.scrollView.verticalScrollBar.value;
		}

        /// <summary>
        /// スクロールバーポジションを指定して設定する.
        /// </summary>
        public void SetListbarPos(float value)
        {
            scrollbarPos_ = value;
        }

		public void SetListToggle()
		{
			// Reattaches the shared toggle list to the first cellNum cells.
			for(int i=0; i < cellNum;i++)
			{
				cellPresents_[i].listToggle = toggleList_;
			}
		}

		// プレゼントViewを作成
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				// args[0] must be a SimJsonPresentList; its list becomes the source for sorting
				// and the empty check.
				presentData_ = (SimJsonPresentList)args[0];
				presentList_ = presentData_.list;
				
				// リソース
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0;i < (int)ResourceType.Num;i++ )
				{
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async );
				}
				
				phase = 1;
				break;
				
			case 1:	// リソースが読みこんだら以下の更新
				for( int i = 0;i < (int)ResourceType.Num;i++ )
				{
					// Returns without changing phase, so the next call checks again until all four
					// loads are done.
					if( !requests_[i].isDone ) return;
				}
				
				// listView
				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[ (int)ResourceType.ScrollView ].prefab );
				scrollView_   = goScrollView_.GetComponent<SimUIScrollView>();

				// 並び順・ソートタイプ選択
				goMenuSubSort_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[ (int)ResourceType.Sort ].prefab );
				buttonSort_   = goMenuSubSort_.GetComponent<SimUISortButton>();

				//一括受け取り
				goPresentGetAll_ = DRAROTEC.SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Bottom, requests_[ (int)ResourceType.GetAll ].prefab );
				// Placed on the Main panel rather than panelId, so release_ destroys it
				// separately.
				presentGetAll_   = goPresentGetAll_.GetComponent<SimUIPresentGetAll>();
				presentGetAll_.Setup(presentData_);

				for (int i = 0; i < presentList_.Length; i++)
                {
                    presentSortList_.Add(presentList_[i]);
                }


				// 並び順 
				if(!sortGetOrderFlag)
				{
					if(sortOrderFlag)
					{
						// ＩＤ順ならIDで並ぶように変更
                        presentSortList_.Sort((a, b) => { return a.data.id - b.data.id; });
					}
					else
					{
						// 入手日が新しい順
                        presentSortList_.Sort((a, b) => { return b.data.id - a.data.id; });
					}
				}
    			// 降順の場合
				else
				{
					if(!sortOrderFlag)
					{
						presentSortList_.Reverse();
					}
				}
				
				// Cell building runs as its own command; the button state below is computed from
				// the sorted list, which is already filled.
				SelfCommand( cmdCreateCell );
                // ギアが満タンであるなら一括受け取りをロック
                presentGetAll_.buttonGetAll.isEnable = isEnebleGetAll();
                presentGetAll_.buttonGetSelect.isEnable = isEnebleGetAll();
				
				phase++;
				break;
				
			case 2:
				Done();
				break;
			}
		}
		
		// プレゼントのセル作成
		public void cmdCreateCell()
		{
			switch( phase )
			{
			case 0:
				cellPresents.Clear();
				scrollView_.ClearCells(true);
				// Tells the scroll view the full item count even though only cellNum cells exist.
				scrollView_.WrapCell(true, presentSortList_.Count);

				toggleList_.Clear();
				for(int setCount=0; setCount < presentSortList_.Count; setCount++) 
				{
					toggleList_.Add(false);
				}
				cellNum = Math.Min(8,presentSortList_.Count);
				
				// プレゼントのリストの作成
				for( int i = 0;i < cellNum;i++ )
				{
					GameObject go = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[ (int)ResourceType.Cell ].prefab );
					
					var cell = go.GetComponentInChildren<SimPresentCellBar>();
					cell.listToggle = toggleList;
					cell.Setup(presentSortList_.ToArray(), i , i);

					scrollView_.AddCell( cell );
					cellPresents_.Add( cell );
				}

				// お知らせウィンドウ
				if(listNum <= 0)
				{
					// Whether to show the empty-box message depends on the raw list length.
					addMessage(SimEmptyMessageType.present_box);
				}
				else
				{
					delMessage();
				}

				phase++;
				break;

			case 1:
				scrollView_.SetAnchor( SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PresentBox );
				phase++;
				break;

				
			case 2:
				scrollView_.ResetPosition(true);
				
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			// Runs the base show command with the same arguments before finishing.
			SelfCommand( base.cmdShow, args );

			Done();
		}

		// 削除
		public override void cmdRelease()
		{
			release_();
			Done();
		}
		
		protected override void OnDestroy()
		{
			// release_ nulls each field it frees, so running it again here after cmdRelease skips
			// what was already released.
			release_();
			base.OnDestroy();
		}
		
		protected void release_()
		{
			cellPresents_.Clear();
			// Clearing scrollView_ as well keeps later code from using a component on a destroyed
			// object.
			if( goScrollView_ != null )
			{
				GameObject.Destroy( goScrollView_ );
				goScrollView_ = null;
				scrollView_ = null;
			}
			if( goPresentGetAll_ != null )
			{
				GameObject.Destroy( goPresentGetAll_ );
				goPresentGetAll_ = null;
			}
			if( requests_ != null )
			{
				for( int i = 0;i < (int)ResourceType.Num;i++ )
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			
			if( emptyMessage_ != null )	
			{
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				emptyMessage_=null;	
			}
		}

		//プレゼントリストのみ（描画部分）を削除してもう一度作成
		private void cmdCellUpdate()
		{
			switch( phase )
			{
			case 0:
				// Re-sorts presentList_ with the current flags before the cells are rebuilt.
				SortTypeSelect();
				
				cellPresents.Clear();
				scrollView_.ClearCells(true);
				scrollView_.WrapCell(true, presentSortList_.Count);
				
				toggleList_.Clear();
				for(int setCount=0; setCount < presentSortList_.Count; setCount++) 
				{
					toggleList_.Add(false);
				}
				cellNum = Math.Min(8,presentSortList_.Count);
				
				// プレゼントのリストの作成
				for( int i = 0;i < cellNum;i++ )
				{
					GameObject go = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[ (int)ResourceType.Cell ].prefab );
					
					var cell = go.GetComponentInChildren<SimPresentCellBar>();
					cell.listToggle = toggleList_;
					cell.Setup(presentSortList_.ToArray(), i , i);

					scrollView_.AddCell( cell );
					cellPresents_.Add( cell );
				}

				// SortUpdate clears the cells built above and builds them again, also refreshing
				// the receive button states.
				SortUpdate();

				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PresentBox );
				phase++;
				break;
				
			case 1:
				scrollView_.ResetPosition(true);
				if(listNum <= 0)
				{
					addMessage(SimEmptyMessageType.present_box);
				}
				else
				{
					delMessage();
				}
				Done();
				break;
			}
		}
		
	
		// 一覧描画を更新.
		// args[0] = SimJsonPresentRecv
		public void cmdUpdateCell()
		{
			switch( phase )
			{
				// セルの読み込み.
			case 0:
				// プレゼント受け取り画面の更新
				if( args[0] != null )
				{
					// A null argument keeps the current list but still re-sorts and rebuilds it; a
					// non-null one also refreshes the get-all bar.
					presentRecv_ = (SimJsonPresentRecv)args[0];
					presentList_ = presentRecv_.list;
					
					presentGetAll_.Setup( presentRecv_ );
				}
				SelfCommand( cmdCellUpdate );
				phase++;
				break;

			case 1:
				scrollView_.ResetPosition(true);
				// Set after ResetPosition, so the saved position is applied last.
				scrollView_.scrollView.verticalScrollBar.value = scrollbarPos_;
				
				Done();
				break;
			}
		}

		// セル描画を更新（ページのみ更新）.
		// args[0] = SimJsonPresentList
		public void cmdUpdatePageCell()
		{
			switch( phase )
			{
				// セルの読み込み.
			case 0:
				// プレゼント受け取り画面の更新
				if( args[0] != null )
				{
					// 更新したいパラメータを取得.
					presentData_ = (SimJsonPresentList)args[0];
					// 表示しているリストを更新.
	                presentList_ = presentData_.list;
				}
				// Unlike cmdUpdateCell, this takes a SimJsonPresentList and leaves the get-all bar
				// as it is.
				SelfCommand( cmdCellUpdate );
				phase++;
				break;

			case 1:
				scrollView_.ResetPosition(true);
				scrollView_.scrollView.verticalScrollBar.value = scrollbarPos_;
				
				Done();
				break;
			}
		}
	}
}
