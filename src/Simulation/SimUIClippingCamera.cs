/*
 * Fits a camera's viewport to a UI widget every frame, so the camera only draws where the widget
 * sits on screen. LateUpdate converts the widget's world corners into a viewport rect and trims it
 * to the global clipping rect and to each additional widget. From that rect it sets the camera's
 * rect, orthographic size and local offset. Each instance registers itself in a static list
 * between Awake and OnDestroy, and Search scans that list by layer.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// コンテンツにクリッピング対象のカメラを適用するためのクラス
    /// </summary>
    public class SimUIClippingCamera : MonoBehaviour
    {
        [SerializeField]
        private UIWidget _widget;

        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private List<UIWidget> _additionalWidgets = new List<UIWidget>();

        /// <summary>
        /// Shared by all instances; an instance is listed only between its Awake and its OnDestroy.
        /// </summary>
        static private List<SimUIClippingCamera> cameras_ = new List<SimUIClippingCamera>();

        /// <summary>
        /// Matches only a culling mask holding exactly that one layer bit, so layerId 8 needs
        /// cullingMask 256. Returns null when nothing matches.
        /// </summary>
        static public SimUIClippingCamera Search(int layerId)
        {
            SimUIClippingCamera camera = cameras_.Find(p => p.cachedCamera != null && p.cachedCamera.cullingMask == (1 << layerId));
            return camera;
        }

        void Awake()
        {
            cameras_.Add(this);
        }

        void OnDestroy()
        {
            cameras_.Remove(this);
        }

        public Camera cachedCamera
        {
            get
            {
                // Filled from this GameObject's Camera on first use when the field was not set in
                // the inspector.
                return _camera ?? (_camera = GetComponent<Camera>());
            }
        }

        public UIWidget widget
        {
            get
            {
                return _widget;
            }
            set
            {
                _widget = value;
            }
        }

        public List<UIWidget> additionalWidgets
        {
            get
            {
                return _additionalWidgets;
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// マスクの頂点データを元に、ビューを動的にクリッピングする。
        /// </summary>
        //--------------------------------------------------------------------------------
        void LateUpdate()
        {
            // アスペクト比の是正のため、クリッピングの範囲を幅フィットでスケーリングした高さで計算しておく
            Rect clippingRect = DRAROTEC.SysCameraClip.ClippingRect;

            // 画面幅が基準のアスペクト比でクリッピングした場合の矩形を求める
            float biasX = (float)Screen.height / Screen.width * clippingRect.height;
            // Example: a screen 1080 wide and 1920 high with a clipping rect height of 1 gives
            // biasX about 1.78 and biasY 1.
            float biasY = clippingRect.height;

            // ウィジェットの矩形を計算
            Rect rect = worldConersToRect_(widget.worldCorners, biasX, biasY);
            // Size and centre are kept from before clamping, because the offset below measures how
            // far clamping moved the centre.
            float contentWidth = rect.width;
            float contentHeight = rect.height;
            float contentCenterX = rect.x + rect.width / 2.0f;
            float contentCenterY = rect.y + rect.height / 2.0f;

            // コンテンツの矩形を、クリッピング矩形でクランプ
            rect = clipRect_(rect, DRAROTEC.SysCameraClip.ClippingRect);

            // 追加分のウィジェットでも同じ処理を行う
            foreach (UIWidget widget in _additionalWidgets)
            {
                // Each additional widget narrows the rect further, so the result is the overlap of
                // all of them.
                rect = clipRect_(rect, worldConersToRect_(widget.worldCorners, biasX, biasY));
            }

            // ビュー矩形を設定
            cachedCamera.rect = rect;

            // ビューの大きさを計算
            // orthographicSizeとは縦半分のワールド座標空間に相当する大きさ
            cachedCamera.orthographicSize = rect.height / biasY;

            float clippingCenterX = rect.x + rect.width / 2.0f;
            float clippingCenterY = rect.y + rect.height / 2.0f;

            // With zero content size the offset below would divide by zero, so the position update
            // is skipped; the rect and size are already set.
            if (contentWidth == 0.0f && contentHeight == 0.0f)
            {
                return;
            }

            // Example: content centre x 0.5, clipped centre x 0.6 and content width 0.4 give 0.25
            // of widget.width, which is 100 for a widget 400 wide.
            cachedCamera.transform.SetLocalPosition((clippingCenterX - contentCenterX) / contentWidth * (widget.width),
                                                    (clippingCenterY - contentCenterY) / contentHeight * (widget.height));
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// 矩形をクリッピング
        /// </summary>
        //--------------------------------------------------------------------------------
        private Rect clipRect_(Rect rect, Rect clippingRect)
        {
            // Trims each side that extends past clippingRect: x 0.1 with width 0.5, against x 0.2
            // with width 0.3, becomes x 0.2 with width 0.3. When the rectangles do not overlap,
            // the width or height comes out negative.
            Rect crippingResultRect = rect;
            if (crippingResultRect.x < clippingRect.x)
            {
                crippingResultRect.width -= (clippingRect.x - crippingResultRect.x);
                crippingResultRect.x = clippingRect.x;
            }
            if (crippingResultRect.y < clippingRect.y)
            {
                crippingResultRect.height -= (clippingRect.y - crippingResultRect.y);
                crippingResultRect.y = clippingRect.y;
            }
            if (crippingResultRect.x + crippingResultRect.width > clippingRect.x + clippingRect.width)
            {
                crippingResultRect.width -= (crippingResultRect.x + crippingResultRect.width) - (clippingRect.x + clippingRect.width);
            }
            if (crippingResultRect.y + crippingResultRect.height > clippingRect.y + clippingRect.height)
            {
                crippingResultRect.height -= (crippingResultRect.y + crippingResultRect.height) - (clippingRect.y + clippingRect.height);
            }
            return crippingResultRect;
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// ワールド左上の頂点配列から、cameraのrect座標のRectを取得する。
        /// </summary>
        //--------------------------------------------------------------------------------
        private Rect worldConersToRect_(Vector3[] worldCorners, float biasX, float biasY)
        {
            // Maps each coordinate with (v × bias + 1) / 2, so 0 lands at 0.5 and ±1/bias lands at
            // 1 or 0. Only corners 0 and 2 are used, as the origin and the opposite corner: y −0.5
            // and 0.5 with biasY 1 give y 0.25 and height 0.5.
            Vector3[] viewCorners = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                viewCorners[i].x = (worldCorners[i].x * biasX + 1) / 2;
                viewCorners[i].y = (worldCorners[i].y * biasY + 1) / 2;
            }
            Rect rect = new Rect(viewCorners[0].x, viewCorners[0].y, (viewCorners[2].x - viewCorners[0].x), (viewCorners[2].y - viewCorners[0].y));
            return rect;
        }
    }
} // namespace Simulation
