/*
 * Builds the result screen for a gacha draw as a panel view whose cmdCreate is called repeatedly
 * and advanced by phase. Phase 0 starts asynchronous loads for the five prefabs in ResourceNames.
 * Phase 1 waits until every request is done, then instantiates the gear list, the OK, retry and
 * box-detail buttons and a left-position marker, and decides which buttons show and where they sit
 * from the constructor flags and the purchase JSON. UpdateButons later revises that layout against
 * a newer box step and retry flag, and it dereferences the created buttons, so cmdCreate must have
 * finished first. cmdRelease and OnDestroy both go through release_, which unloads the requests
 * and nulls the array so a second call does nothing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGachaDrawView : SimPanelView
	{
		/// <summary>
		/// リソース種別.
		/// </summary>
		private enum ResourceType
		{
			/// <summary>
			/// Each value is an index into both ResourceNames and requests_, and Num (five) is the
			/// slot count, so the order here must match the order of the path array.
			/// </summary>
			GearList= 0,
			Button,
			RetryButton,
			BoxDetail,
			PosGachaButtonLeft,
			Num,
		}

		/// <summary>
		/// Prefab paths in ResourceType order; adding a resource means adding a path here and an
		/// enum value before Num.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaGearList.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaButtonOK.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaButtonRetry.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaButtonBoxDetail.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimPosGachaButtonLeft.prefab",
		};

		/// <summary>
		/// One load request per ResourceType, filled in phase 0 and kept until release_ unloads
		/// them.
		/// </summary>
		private SysResourceRequest[]	requests_;
		private SimUIGachaGearList		gearList_;
		private SimUIButton				button_;
		private SimUIButton             retryButton_;
        private SimUIButton             boxDetailButton_;
		private GameObject              posGachaButtonLeft_;
		private SimUIScrollView			scrollView_;

		// ----------------------------------------
		// 引数
		// ----------------------------------------
		private SimJsonGachaPurchase    jsonData_;
		/// <summary>
		/// A single draw passes true; it is handed to the gear list setup and also keeps the retry
		/// button hidden.
		/// </summary>
		private bool				 	single_;

		/// <summary>
		/// Together with single_, canRetry_ and changeBoxFlg, this decides whether the retry button
		/// is shown; any free draw hides it.
		/// </summary>
		private bool					isFree_;
		private bool					canRetry_;
		/// <summary>
		/// Defaults to true; when false the box-detail button stays hidden and UpdateButons does
		/// nothing.
		/// </summary>
		private bool                    isBox_;
		
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="single">単発か？.</param>
		public SimGachaDrawView( SimJsonGachaPurchase jsonData, bool single, bool isFree = false, bool canRetry = false, bool isBox=true  )
		{
			jsonData_ = jsonData;
			single_ = single;
			isFree_ = isFree;
			canRetry_ = canRetry;
			isBox_ = isBox;
		}
		
		/// <summary>
		/// ギアリストの取得.
		/// </summary>
		public SimUIGachaGearList
			gearList
		{get{ return gearList_; }}

		public SimUIButton
			button
		{get{ return button_; }}

		public SimUIButton
			retryButton
		{get{ return retryButton_; }}

		public SimUIButton
			boxDetailButton
		{get{ return boxDetailButton_; }}

		public GameObject
			posGachaButtonLeft
		{ get{return posGachaButtonLeft_; } }
		
		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate ()
		{
			// phase is advanced only by this method; Done() is called once all prefabs are set up,
			// and that ends the creation steps.
			switch( phase )
			{
			case 0:
			{	// リソースリクエスト
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					// All loads are started at once, so phase 1 only has to poll them.
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				phase = 1;
			}
			break;
			case 1:
			{	// リソース読み込み待ち
				for ( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					// Returns without changing phase, so the next call checks all requests again
					// until every one is done.
					if ( ! requests_[i].isDone ){ return; }
				}
				
				// The gear list is centered on the panel and gets the capsule data from the
				// purchase result.
				gearList_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.Center,requests_[(int)ResourceType.GearList].prefab).GetComponent<SimUIGachaGearList>();
				gearList_.Setup( jsonData_.capsule, single_ );

				scrollView_ = gearList_.GetComponent<SimUIScrollView>();
				// The scroll view is anchored to the panel's transform and reset to its start
				// position before any buttons are added.
				scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );
				scrollView_.ResetPosition(true);
				
				GameObject button = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.Bottom,requests_[(int)ResourceType.Button].prefab);
				button_ = button.GetComponent<SimUIButton>();
				// Buttons are created with isEnable false, and nothing in this class sets it back
				// to true.
				button_.isEnable = false;

                retryButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.RetryButton].prefab).GetComponent<SimUIButton>();
                retryButton_.isEnable = false;
				// もう一度ボタンが無効の場合では看板見込み表示ボタンが真ん中のポジションへ
                boxDetailButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.BoxDetail].prefab).GetComponent<SimUIButton>();
                boxDetailButton_.isEnable = false;
				// This instance is used only for the local position of its "root" child, which is
				// copied onto other buttons to move them to the left slot.
				posGachaButtonLeft_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.PosGachaButtonLeft].prefab);
				// Box-detail is hidden by default, so it stays hidden whenever isBox_ is false.
				boxDetailButton_.isDisplay = false;
                { // retryボタン表示判定
                    // Example: a paid multi-draw with canRetry true and changeBoxFlg false shows
                    // retry; any free or single draw, or one that changed the box, hides it.
                    if ( !isFree_ && !single_ && canRetry_ && !jsonData_.changeBoxFlg )
                    {
                        // With retry visible, the OK button's root takes the left marker's
                        // position so both buttons fit side by side.
                        retryButton_.isDisplay = true; // 表示

						// もう一度ボタンが可常設定なので、ただのワンヒットによるガチャで決定ボタンが中心に来る場合の対応
						button.transform.FindChild( "root" ).transform.localPosition = posGachaButtonLeft_.transform.FindChild( "root" ).transform.localPosition;
                    }
                    else
                    {
                        retryButton_.isDisplay = false; // 非表示
                    }
                }
                {
                    if ( isBox_ )
                    {
						// Hidden only when the box changed and that box is finished; in every
						// other box case the detail button shows.
						if ( jsonData_.changeBoxFlg && jsonData_.endOfBox )
						{
							boxDetailButton_.isDisplay = false; // 非表示
						}
						else
						{
							boxDetailButton_.isDisplay = true; // 表示
						}

                        // 看板回数上限時はretryボタンを消す
                        if (!jsonData_.canBoxGachaRetry)
                        {
                            retryButton_.isDisplay = false;
                        }

                        // Detail shown without retry puts detail at x 160 and moves OK to the left
                        // slot. Any other case puts detail at x 0, centered; y stays 180 in both.
                        if (boxDetailButton_.isDisplay && !retryButton_.isDisplay)
                        {// 看板子瀬と中央の看板ボタン表示
                            boxDetailButton_.transform.FindChild( "root" ).transform.localPosition = new Vector3(160, 180, 0);
							button.transform.FindChild( "root" ).transform.localPosition = posGachaButtonLeft_.transform.FindChild( "root" ).transform.localPosition;
                        }
                        else
                        {
                            boxDetailButton_.transform.FindChild( "root" ).transform.localPosition = new Vector3(0, 180, 0);
                        }
                    }
                }

                Done();
				break;
			}
			}
		}

        /// <summary>
        /// ボタン表示を更新.
        /// </summary>
        public void UpdateButons(int newBoxStep, bool newCanBoxGachaRetry)
        {
            // jsonData_ is never replaced, so both checks compare against the box step from the
            // original purchase.
            if (isBox_)
            {
                if (retryButton_.isDisplay)
                {// (…今まで引けてた状態で)看板なのにリトライボタンが有効状態
                    // Either retry is no longer allowed or the box step changed since the draw;
                    // retry is then swapped for the detail button at x 160, with OK moved left.
                    if (!newCanBoxGachaRetry // 「看板再度挑戦チェック」がダメ
                        || jsonData_.boxStep != newBoxStep) // または「前と比べて看板更新のstep値の数値が違うチェック」がダメ
                    {
                        retryButton_.isDisplay = false;
                        boxDetailButton_.isDisplay = true;
                        button_.transform.FindChild( "root" ).transform.localPosition = posGachaButtonLeft_.transform.FindChild( "root" ).transform.localPosition;
                        boxDetailButton_.transform.FindChild( "root" ).transform.localPosition = new Vector3(160, 180, 0);
                    }
                }
                
                // Runs after the block above and overrides it. Example: step 3 becomes 4 with
                // endOfBox true, so the first block shows detail and this block hides it again,
                // centering OK at (0,180,0).
                if (jsonData_.boxStep != newBoxStep
                    && jsonData_.endOfBox)
                {// 看板ガチャを表示したままにしていた場合、レスポンス内容で上限を迎えた場合には看板へのダイレクトボタンとリトライボタンを消す
                    retryButton_.isDisplay = false;
                    boxDetailButton_.isDisplay = false;
					button_.transform.FindChild( "root" ).transform.localPosition = new Vector3(0, 180, 0);
                }
            }

        }
		
		/// <summary>
		/// 解放.
		/// </summary>
		public override void cmdRelease()
		{
			// Resources are released before Done() reports the release step finished.
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			// OnDestroy also releases, for when cmdRelease never ran; the null check in release_
			// keeps a second call from unloading twice.
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			// リソースの解放
			if ( null != requests_ )
			{
				// Phase 0 fills every slot at once, so once requests_ is non-null each entry can
				// be unloaded.
				for ( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
