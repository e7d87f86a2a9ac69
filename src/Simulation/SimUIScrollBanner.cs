/*
 * Builds a horizontally scrolling banner carousel. Setup filters and trims the banner data,
 * instantiates one cell prefab per banner chosen by banner type, places the cells one banner width
 * apart and maps page-indicator circles to them. Each frame, Update derives the selected banner
 * from the scroll position, refreshes the circles and arrow sprites, and moves to the next banner
 * after AutoChangeTime seconds without a touch. A press on any banner restarts that timer, and
 * onPressArrow moves one banner either way. Between BeginAcceptButtonPress and
 * EndAcceptButtonPress, a banner click turns its jump data into an input result and passes it to
 * the optional callback.
 */
using UnityEngine;
using DRAROTEC;
using System.Linq;
using System;

namespace Simulation
{
    public class SimUIScrollBanner : MonoBehaviour
    {
        /// <summary>
        /// バナーの種類
        /// </summary>
        public enum BannerType
        {
            Home,
            Shop,
            Quest,
            Medal,
            Event,
            Alchemy,

            /// <summary>バナー総数</summary>
            Num,
        }

        private const float AutoChangeTime = 5.0f; // 自動で次のバナーに切り替わるまでの時間（秒）

        /// <summary>
        /// Taken from the first cell built while it is still zero, and never reset, so later Setup
        /// calls reuse it. Zero means no cell has been built, and updateCircle_ then does nothing.
        /// </summary>
        private float bannerWidth_;

        private SimWindowInputResult inputResult_ = null;

        [SerializeField]
        private UIScrollView _scrollView;
        [SerializeField]
        private UICenterOnChild _centerOnChild;
        [SerializeField]
        private Transform _trsCenter;

        [SerializeField]
        private UISprite _sprLeft;
        [SerializeField]
        private UISprite _sprRight;

        [SerializeField]
        private UISprite[] _sprCircles;	// サイズはバナー数の最大値。ステージによって使用数が変わる。

        private System.Action<SimWindowInputResult> cbButtonPress_;
        /// <summary>
        /// Empty until Setup builds cells; Update and onPressArrow check the length before use.
        /// </summary>
        private SimUICellBanner[] banners_ = new SimUICellBanner[0];

        private UISprite[] circles_ = new UISprite[0];
        private float autoChangeCounter_ = 0f;

        private int selected_ = 0;
        /// <summary>
        /// Set by any press on a banner and cleared by updateAutoChange_ once no touches remain;
        /// while it is set, auto change and the arrows are paused.
        /// </summary>
        private bool isPress_ = false;

        int bannerType_ = 0;



        public void BeginAcceptButtonPress( System.Action<SimWindowInputResult> cbButtonPress = null )
        {
            // Each button's buttonNo is set to its index in banners_, and onClickButton_ uses the
            // int it receives as that index.
            for ( int idx = 0; idx < this.banners_.Length; ++idx ) {
                var button = this.banners_[ idx ].button;
                button.buttonNo = idx;
                button.onClick += this.onClickButton_;
            }
            
            // Clearing inputResult_ keeps a result from an earlier click from being read after
            // accepting resumes.
            cbButtonPress_ = cbButtonPress;
            inputResult_ = null;
        }

        public void EndAcceptButtonPress()
        {
            for ( int idx = 0; idx < this.banners_.Length; ++idx ) {
                var button = this.banners_[idx].button;
                button.onClick -= this.onClickButton_;
            }
        }

        public SimWindowInputResult inputResult { get { return inputResult_; } }

        /// <summary>
        /// 選択中のバナー番号を返します
        /// </summary>
        /// <value>選択中のバナー番号（左から順番に0～）</value>
        public int selectCellNum { get { return selected_; } }

        /// <summary>
        /// バナーのリストを返します
        /// </summary>
        /// <value>バナーのリスト</value>
        public SimUICellBanner[] banners { get { return banners_; } }


        public void Setup( SimJsonBannerData[] bannerDatas, int bannerType = 0 ) {

            // When GetOfferFlag is false, banners whose jump is 9 are removed before anything
            // else.
            if(!NoahUnity.Noah.Instance.GetOfferFlag()){
        		bannerDatas = (from p in bannerDatas where !(p.jump == 9) select p).ToArray();
            }

            // バナー数がサークルの数より多かったら最大数に合わせる
            if ( bannerDatas.Length > _sprCircles.Length ) {
                // Banners beyond the number of circles are dropped, so 8 banners with 5 circles
                // keep the first 5.
                Array.Resize( ref bannerDatas, _sprCircles.Length );
            }

            int bannerCount = bannerDatas.Length;
            // With no banners the whole object is hidden, and Unity does not call Update on an
            // inactive object.
            if ( bannerCount <= 0 ) {
                gameObject.SetActive( false );
                return;
            }

            bannerType_ = bannerType;

            banners_ = new SimUICellBanner[ bannerCount ];
            for ( int i = 0; i < bannerCount; ++i ) {
                var banner = SetupBanner( bannerType_ );

                // メダルガチャ
                if ( bannerType_ == (int)BannerType.Medal ) {
                    banner.SetupMedal( bannerDatas[ i ] );

				// イベントクエスト
                } else if ( bannerType_ == (int)BannerType.Event ) {
					banner.SetupEvent( bannerDatas[ i ] );

				// 錬金
                } else if ( bannerType_ == (int)BannerType.Alchemy ) {
					banner.SetupAlchemy( bannerDatas[ i ] );

				// その他
				} else {
					banner.Setup( bannerDatas[ i ] );
				}

                // Cells sit at multiples of the width: with a width of 600, the third cell (i = 2)
                // is at x = 1200.
                if ( bannerWidth_ == 0.0f ) {
                    bannerWidth_ = banner.width;
                }
                banner.transform.SetLocalPosition( bannerWidth_ * i, 0.0f, 0.0f );
                banner.button.eventListener.onPress += this.onPress_;

                // Banners with jump 0 get a disabled button, but the press listener above stays
                // attached.
                if ( bannerDatas[ i ].jump == 0 ) {
                    banner.button.isEnable = false;
                }

                banners_[ i ] = banner;
            }

            circles_ = new UISprite[ bannerCount ];
            // サークルの出現位置を見た目に合わせるためリストの順番を逆にする
            for ( int i = 0; i < bannerCount; ++i ) {
                // With 3 banners, circle 0 maps to banner 2 and circle 2 to banner 0, so the
                // indicators run in the reverse order of _sprCircles.
                circles_[ bannerCount - i - 1 ] = _sprCircles[ i ];
            }

            // 使用しないサークルは非表示にする
            for ( int i = bannerCount; i < _sprCircles.Length; ++i ) {
                _sprCircles[ i ].gameObject.SetActive( false );
            }

            this.updateCircle_();
        }

        private SimUICellBanner SetupBanner( int bannerType ){
            // Shop, Quest and Event each get their own cell prefab, Medal and Alchemy share one,
            // and Home or any other value falls back to the default cell. Every cell is
            // instantiated under _trsCenter.
            if ( bannerType == (int)BannerType.Shop ) { // ショップのガチャバナー
                const string Path = "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellShopBanner.prefab";
                var prefab = SimResourceManager.GetPrefab( Path );
                return prefab.InstantiateAsChild(_trsCenter).GetComponent<SimUICellBanner>();
            } else if ( bannerType == (int)BannerType.Quest ) { // クエストメニューのイベントバナー
                const string Path = "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellQuestBanner.prefab";
                var prefab = SimResourceManager.GetPrefab( Path );
                return prefab.InstantiateAsChild(_trsCenter).GetComponent<SimUICellBanner>();
            } else if (bannerType == (int)BannerType.Medal || bannerType == (int)BannerType.Alchemy) { // クエストメニューのメダルバナー
                const string Path = "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellMedalBanner.prefab";
                var prefab = SimResourceManager.GetPrefab(Path);
                return prefab.InstantiateAsChild(_trsCenter).GetComponent<SimUICellBanner>();
            } else if (bannerType == (int)BannerType.Event) { // クエストメニューのイベントクエストバナー
                const string Path = "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellEventBanner.prefab";
                var prefab = SimResourceManager.GetPrefab(Path);
                return prefab.InstantiateAsChild(_trsCenter).GetComponent<SimUICellBanner>();
            } else { // ホーム画面のガチャバナー
                const string Path = "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellBanner.prefab";
                var prefab = SimResourceManager.GetPrefab( Path );
                return prefab.InstantiateAsChild(_trsCenter).GetComponent<SimUICellBanner>();
            }
        }

        void Update()
        {
            if ( banners_.Length <= 0 ) {
                return;
            }

            this.updateCircle_();

            this.updateAutoChange_();
        }

        private void updateCircle_()
        {
            if ( this.bannerWidth_ == 0.0f ) {
                return;
            }
            
            // Rounds the scroll offset, measured in banner widths, to the nearest index. With a
            // width of 600 and the view at x = -1000, 1000/600 + 0.5 is 2.17, which gives 2; the
            // result is then clamped to the banner range.
            selected_ = ( int )( -_scrollView.transform.localPosition.x / bannerWidth_ + 0.5f );
            selected_ = Mathf.Clamp( selected_, 0, banners_.Length - 1 );

            for ( int i = 0; i < circles_.Length; ++i ) {
                if ( i == selected_ ) {
                    circles_[ i ].spriteName = "spr_main_banner_circle";
                } else {
                    circles_[ i ].spriteName = "spr_main_banner_circle_under";
                }
            }

            // The left arrow shows unless the first banner is selected, and the right arrow shows
            // unless the last one is.
            _sprLeft.enabled = selected_ > 0;
            _sprRight.enabled = selected_ < banners_.Length - 1;
        }


        private void updateAutoChange_()
        {
            // With one banner there is nothing to rotate.
            if ( banners_.Length <= 1 ) {
                return;
            }

            if ( this.isPress_ ) {
                // A press pauses the timer until all touches end; counting then restarts from the
                // zero that onPress_ set.
                if ( SimTouch.touchCount == 0 ) {
                    this.isPress_ = false;
                } else {
                    return;
                }
            }
            autoChangeCounter_ += Time.deltaTime;
            if ( autoChangeCounter_ > AutoChangeTime ) {
                autoChangeCounter_ = 0.0f;

                // Wraps from the last banner to the first. CenterOn scrolls there, and the next
                // updateCircle_ recomputes selected_ from the new position.
                selected_ = ( selected_ + 1 ) % banners_.Length;
                _centerOnChild.CenterOn( banners_[selected_].transform );
            }
        }

        void onClickButton_( int index ) {

            // The result comes from the clicked banner's jump and url through SimBannerUtil, and
            // it is kept for the inputResult property even when there is no callback.
            inputResult_ = SimBannerUtil.GetJumpResult(
                    banners_[ index ].bannerData.jump,
                    banners_[ index ].bannerData.url );

            if ( this.cbButtonPress_ != null ) {
                this.cbButtonPress_( inputResult_ );
            }
        }



        void onPress_( GameObject go, bool isPressed )
        {
            // isPressed is not checked, so both press and release pause the carousel and restart
            // the auto change timer.
            this.isPress_ = true;
            this.autoChangeCounter_ = 0.0f;
        }

        public void onPressArrow( bool isPlus )
        {
            if ( this.banners_.Length <= 1 ) {
                return;
            }
            if ( this.isPress_ ) {
                return;
            }
            // Setting the counter to 6 seconds always exceeds AutoChangeTime, so the move below
            // runs at once and the timer restarts at zero.
            this.autoChangeCounter_ = 6.0f;
            if( this.autoChangeCounter_ > AutoChangeTime ) {
                this.autoChangeCounter_ = 0.0f;
                if( isPlus ){
                    this.selected_ = ( this.selected_ + 1 ) % this.banners_.Length;
                }  else {
                    // In C#, -1 % n is -1, so the check below wraps banner 0 to the last one; with
                    // 4 banners, 0 goes to 3.
                    this.selected_ = ( this.selected_ - 1 ) % this.banners_.Length;
                    if ( this.selected_ < 0 ) {
                        this.selected_ = this.banners_.Length - 1;
                    }
                }
                this._centerOnChild.CenterOn( this.banners_[ this.selected_ ].transform );
            }
        }
    }
}
