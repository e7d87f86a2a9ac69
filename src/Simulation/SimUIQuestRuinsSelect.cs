/*
 * Builds the scrolling list of adventure quest banners from the quest menu's advent entries. Each
 * cell's button number equals its entry index, which SimQuestWindow uses to look up the chosen
 * entry. When a first-banner cell exists in the scene, the first entry is shown there and only the
 * remaining entries are cloned into the scroll view. release_ runs both before each rebuild and
 * when the object is destroyed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    //==========================================================
    // 調査ポイント「クエスト」の遺跡Select画面
    //==========================================================
    public class SimUIQuestRuinsCell : SimUICell {

        [SerializeField] private SimUITextureLoader _texBanner;
        [SerializeField] private UILabel _labelTitle;
        [SerializeField] private SimUIButton _button;
        public SimUIButton button { get { return _button; } }

        private SimJsonAdventQuestMenuData jsonData_;
        public SimJsonAdventQuestMenuData jsonData { get { return jsonData_; } }

        public void Setup(SimJsonAdventQuestMenuData jsonData) {
            jsonData_ = jsonData;
            // bannerId is zero-padded to four digits, so 7 becomes banner_quest_event_0007.png.
            _texBanner.filename = string.Format("Assets/DLC/2DTextures/Quest_Event_Banner/banner_quest_event_{0:0000}.png", jsonData_.bannerId);
            _labelTitle.text = jsonData_.title;
        }
    }

    //==========================================================
    // クエスト「遺跡」画面[遺跡選択]
    //==========================================================
    public class SimUIQuestRuinsSelect : MonoBehaviour
    {

        [SerializeField] private GameObject _prefabBannerCell;

        [SerializeField] private SimUIButton _buttonClose;
        public SimUIButton buttonClose { get { return _buttonClose; } }

        private SimUIQuestRuinsCell[] cells_;
        public SimUIQuestRuinsCell[] cells { get { return cells_; } }

        [SerializeField] private Animation _animeOpen;
        public Animation animeOpen { get { return _animeOpen; } }

        [SerializeField] private SimUIScrollView _scrollView;
        public SimUIScrollView scrollView { get { return _scrollView; } }

        // 固定表示の先頭バナー.
        [SerializeField] private GameObject _fixPrefabBannerCell;
        private SimUIQuestRuinsCell fixCell_;

        [SerializeField] private SimUIButton _buttonOpenWebView;
        public SimUIButton buttonOpenWebView { get { return _buttonOpenWebView; } }

        public void Awake() {
            // The prefab serves as a hidden template in the scene; each clone is activated
            // individually in Setup.
            _prefabBannerCell.SetActive(false);
        }

        public void Setup(SimJsonQuestMenu jsonData) {
            // Previous cells are released first, so calling Setup again rebuilds the list instead
            // of appending to it.
            release_();
            cells_ = new SimUIQuestRuinsCell[jsonData.advent.Length];
            int startIndex = 0;
            // With no advent entries, neither the scene cell nor any clone is set up, and the
            // array stays empty.
            if (_fixPrefabBannerCell != null && cells_.Length > 0) {
                fixCell_ = _fixPrefabBannerCell.GetComponent<SimUIQuestRuinsCell>();
                fixCell_.gameObject.SetActive(true);
                fixCell_.Setup(jsonData.advent[startIndex]);
                fixCell_.button.buttonNo = startIndex;
                cells_[startIndex] = fixCell_;
                startIndex++;
            }
            for (int i = startIndex; i < cells_.Length; ++i) {
                // Clones are parented to the scroll view and registered with it; the scene cell is
                // placed in the array but never added to the scroll view.
                cells_[i] = _prefabBannerCell.InstantiateAsChild(_scrollView.transform).GetComponent<SimUIQuestRuinsCell>();
                cells_[i].gameObject.SetActive(true);
                cells_[i].Setup(jsonData.advent[i]);
                cells_[i].button.buttonNo = i;
                _scrollView.AddCell(cells_[i]);
            }
            _scrollView.autoCentering = false;
            _scrollView.ResetPosition(true);
        }

        void OnDestroy() {
            release_();
        }

        void release_() {
            // Destroy is called on each instantiated cell's GameObject; the fixed scene cell is kept.
            if (cells_ != null) {
                for (int i = 0; i < cells_.Length; ++i) {
                    if (cells_[i] != null && cells_[i] != fixCell_) {
                        GameObject.Destroy(cells_[i].gameObject);
                    }
                }
                cells_ = null;
            }
        }

    }
}
