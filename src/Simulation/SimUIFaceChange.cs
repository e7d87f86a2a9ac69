/*
 * Controls the face picker. Setup builds one carousel cell per face, each holding a male and a
 * female hunter model, ordered so the starting face comes first. ModelSetup dresses both models
 * but shows only the male one. Callers move the selection with Scroll and HunterChange and switch
 * gender with ModelChange. Update reads whichever cell the centring component has centred every
 * frame and refreshes the labels; faceNo_, faceData_ and gender_ are the selection state the
 * window reads back.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIFaceChange : MonoBehaviour
    {
        /// <summary>
        /// Indices into each cell's hunterModels and into _genderSprite, distinct from the GameDef
        /// gender values stored in gender_.
        /// </summary>
        private const int FACE_MALE     = 0;
        private const int FACE_FEMALE   = 1;

        [SerializeField] private UILabel        _typeLabel;

        [SerializeField] private SimUIButton    _lButton;
        [SerializeField] private SimUIButton    _rButton;

        [SerializeField] private SimUIButton    _maleButton;
        [SerializeField] private SimUIButton    _femaleButton;

        [SerializeField] private SimUIButton    _decideButton;

        [SerializeField] private Transform      _trsModel;

        [SerializeField] private UICenterOnChild _centerOnChild;
        [SerializeField] private UIScrollView   _scrollView;

        [SerializeField] private UISprite[]    _genderSprite;

        [SerializeField] private SimUIButton[] _hunterButton;
        [SerializeField] private UISprite[]    _hunterSprite;

        [SerializeField] private UISprite      _newSprite;

        [SerializeField] private UILabel       _faceLabel;

        private class FaceModel
        {
            public SimUIHunterModel maleModel;
            public SimUIHunterModel femaleModel;
        }

        private List<SimUIFaceHunterModel> cellFaces_   = new List<SimUIFaceHunterModel>();
        private int gender_ = 0;

        private bool setup_ = false;
        private int faceNo_ = 0;
        private SimJsonFaceData faceData_;

        public UILabel typeLabel { get { return _typeLabel; } }
        public SimUIButton lButton { get { return _lButton; } }
        public SimUIButton rButton { get { return _rButton; } }
        public SimUIButton maleButton { get { return _maleButton; } }
        public SimUIButton femaleButton { get { return _femaleButton; } }
        public SimUIButton decideButton { get { return _decideButton; } }
        public UIScrollView scrollView { get { return _scrollView; } }
        public int nowGender { get { return gender_; } }
        public int faceNo { get { return faceNo_; } }
        public SimJsonFaceData faceData { get { return faceData_; } }

        public SimUIButton[] hunterButton { get { return _hunterButton; } }

        public UISprite newSprite { get { return _newSprite; } }

        public UILabel faceLabel { get { return _faceLabel; } }
        public void Setup(GameObject prefabCell, SimJsonFaceData[] faceList, int startID = -1)
        {
            int faceNo = 0;
            // With -1 the search is skipped and the carousel starts at the first face.
            if (startID != -1)
            {
                for (faceNo = 0; faceNo < faceList.Length; ++faceNo)
                {
                    if (faceList[faceNo].face_id == startID) break;
                }
            }

            // Cells are created in rotated order, starting at startID's face and wrapping. With
            // four faces and startID at index 2, cells get faceNo 3, 4, 1, 2; after the loop
            // faceNo has wrapped back to 2, so faceNo_ becomes 3 and faceData_ is that starting
            // face.
            for (int i = 0; i < faceList.Length; i++)
            {
                var faceModel = prefabCell.InstantiateAsChild(_trsModel).GetComponent<SimUIFaceHunterModel>();

                // faceNo is the 1-based position in faceList, not the cell's position in the
                // carousel.
                faceModel.faceNo = faceNo + 1;
                faceModel.faceData = faceList[faceNo];

                faceModel.hunterModels.ForEach(p =>
                {
                    p.loadingPosition = new Vector3(0, 380, 0);
                });

                cellFaces_.Add(faceModel);

                ++faceNo;

                if (faceNo >= faceList.Length)
                    faceNo = 0;
            }

            // The gender buttons get GameDef gender values as buttonNo, so a press can be compared
            // with nowGender.
            gender_ = FACE_FEMALE;
            _maleButton.buttonNo = GameDef.GENDER_MALE;
            _femaleButton.buttonNo = GameDef.GENDER_FAMALE;

            faceNo_ = faceNo + 1;
            faceData_ = faceList[faceNo];

            StatusUpdate();

            // Only the first hunter slot's marker is shown at start, matching the window's initial
            // slot 0.
            for (int i = 0; i < _hunterSprite.Length; i++)
                _hunterSprite[i].gameObject.SetActive((i == 0) ? true : false);

            setup_ = true;
        }
        public void ModelSetup()
        {
            foreach (var faceModel in cellFaces_)
            {
                faceModel.hunterModels[FACE_MALE].layerName = SimHunterUtil.GetCullingLayerName((int)SimHunterUtil.HUNTER_COLOR.NORMAL);
                faceModel.hunterModels[FACE_MALE].SetupFaceSelect(GameDef.GEAR_INITIAL_WEAPON_LEADER,
                    GameDef.GEAR_INITIAL_HEAD, GameDef.GEAR_INITIAL_BODY, GameDef.GEAR_INITIAL_ARM,
                    GameDef.GENDER_MALE,
                    faceModel.faceData.face_id);
                faceModel.hunterModels[FACE_MALE].gameObject.SetActive(true);

                faceModel.hunterModels[FACE_FEMALE].layerName = SimHunterUtil.GetCullingLayerName((int)SimHunterUtil.HUNTER_COLOR.NORMAL);
                faceModel.hunterModels[FACE_FEMALE].SetupFaceSelect(GameDef.GEAR_INITIAL_WEAPON_LEADER,
                    GameDef.GEAR_INITIAL_HEAD, GameDef.GEAR_INITIAL_BODY, GameDef.GEAR_INITIAL_ARM,
                    GameDef.GENDER_FAMALE,
                    faceModel.faceData.face_id);
                faceModel.hunterModels[FACE_FEMALE].gameObject.SetActive(false);
            }
        }

        public void ModelChange(int gender)
        {
            // A GameDef gender is mapped to a model index: male selects FACE_MALE and any other
            // value FACE_FEMALE. The other index is hidden on every cell and greyed in the gender
            // sprites.
            int nowGender = (gender == GameDef.GENDER_MALE) ? FACE_MALE : FACE_FEMALE;
            int preGender = (gender == GameDef.GENDER_MALE) ? FACE_FEMALE : FACE_MALE;
            gender_ = (gender == GameDef.GENDER_MALE) ? GameDef.GENDER_MALE : GameDef.GENDER_FAMALE;

            foreach (var cellModel in cellFaces_)
            {
                cellModel.hunterModels[nowGender].gameObject.SetActive(true);
                cellModel.hunterModels[preGender].gameObject.SetActive(false);
            }

            _genderSprite[nowGender].spriteName = "btn_option_notice_yellow";
            _genderSprite[preGender].spriteName = "btn_option_notice_glay";
        }

        public void HunterChange(int hunter, int startID, int gender)
        {
            for (int i = 0; i < _hunterSprite.Length; i++)
                _hunterSprite[i].gameObject.SetActive((i == hunter) ? true : false);

            int faceNo = 0;
            // Finds the cell whose face id equals startID, which here holds a face id rather than
            // a position; the model and gender are then switched to match the slot.
            for (faceNo = 0; faceNo < cellFaces_.Count; ++faceNo)
            {
                if (cellFaces_[faceNo].faceData.face_id == startID) break;
            }

            _centerOnChild.CenterOn(cellFaces_[faceNo].transform);
            ModelChange(gender);

            faceData_ = cellFaces_[faceNo].faceData;
            faceNo_ = cellFaces_[faceNo].faceNo;
            // Stored as passed, after ModelChange has already set it from the same value.
            gender_ = gender;
            StatusUpdate();
        }

        public void Scroll(int numScroll)
        {
            if (!setup_) return;

            int topFace = 0;
            var obj = _centerOnChild.centeredObject;
            if (obj != null)
            {
                var tmpFace = obj.GetComponent<SimUIFaceHunterModel>();
                if (tmpFace != null)
                {
                    // Locates the centred cell's index; with no centred cell the scroll starts
                    // from index 0.
                    for (topFace = 0; topFace < cellFaces_.Count; ++topFace)
                    {
                        if (cellFaces_[topFace] == tmpFace)
                            break;
                    }
                }
            }

            // C# % keeps the sign: 0 - 1 with five cells gives -1, and the loop below adds 5 to
            // reach 4, wrapping left from the first cell to the last.
            topFace = (topFace + numScroll) % cellFaces_.Count;
            while (topFace < 0)
                topFace += cellFaces_.Count;

            while (topFace >= cellFaces_.Count)
                topFace -= cellFaces_.Count;

            _centerOnChild.CenterOn(cellFaces_[topFace].transform);

            // Labels are not refreshed here; Update picks up the newly centred cell and calls
            // StatusUpdate.
            faceData_ = cellFaces_[topFace].faceData;
            faceNo_ = cellFaces_[topFace].faceNo;
        }

        public void releaseData_()
        {
            cellFaces_.Clear();
            cellFaces_ = null;
        }
        public void Update()
        {
            if (!setup_) return;
            // Reads back the centred cell every frame, so dragging the scroll view also changes
            // the selection, not just Scroll and HunterChange.
            var obj = _centerOnChild.centeredObject;
            if (obj == null) return;
            var tmpFace = obj.GetComponent<SimUIFaceHunterModel>();
            if (tmpFace == null) return;
            faceNo_ = tmpFace.faceNo;
            faceData_ = tmpFace.faceData;
            StatusUpdate();
        }

        private void StatusUpdate()
        {
            // Both numbers are zero-padded to two digits; face 3 of 12 is passed as "03" and "12".
            _typeLabel.text = SysTextData.GetText("tutorial_face_type", new string[] { faceNo_.ToString("00"), cellFaces_.Count.ToString("00") });

            // The new marker and the face name label are optional, so each is updated only when
            // assigned.
            if (_newSprite != null)
                _newSprite.gameObject.SetActive(faceData_.is_new);

            if (_faceLabel != null)
                _faceLabel.text = faceData_.face_name;
        }
    }
}
