/*
 * Shows a gem's name, description text and icon in a profile panel, from either gem data or a gem
 * id. Both Setup overloads first call ObjectSet, which fills unassigned references by looking up
 * named scene objects, then read base data and instantiate an icon.
 */
using UnityEngine;

namespace Simulation
{
    using DRAROTEC;

    /// <summary>
    /// モンコアプロフィールUIコンポーネント
    /// </summary>
    public class SimUIMoncoreProfile : MonoBehaviour
    {
        [SerializeField] private UILabel _nameLabel = null;
        [SerializeField] private UILabel _profileLabel = null;

        [SerializeField] private Transform
            _iconRoot = null;

        [SerializeField] private SimUIButton _button = null;
        public SimUIButton okButton { get { return _button; } set { _button = value; } }

        [SerializeField] private Animation _anim = null;
        public Animation anim
        {
            get { return _anim; }
        }

        /// <summary>
        /// Gemアイコン
        /// </summary>
        private SimUIGemIcon gemIcon_ = null;

        public void Setup(SimJsonGemData gemData)
        {
            ObjectSet();

            // ObjectSet runs before the null check, so references are resolved even when no gem is
            // shown.
            if (gemData == null) return;

            var gemBase = SimBaseDataUtil.GetGemBaseData(gemData.id);
            if (gemBase == null) return;

            _nameLabel.text = gemBase.name;
            _profileLabel.text = gemBase.text;

            // A new icon is instantiated under _iconRoot on every call, and its number is set to
            // -1 after Setup.
            gemIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab").InstantiateAsChild(_iconRoot).GetComponent<SimUIGemIcon>();
            gemIcon_.Setup(gemData, false);
            gemIcon_.number = -1;
        }

        public void Setup(int gemId)
        {
            ObjectSet();

            var gemBase = SimBaseDataUtil.GetGemBaseData(gemId);
            // Unknown ids leave the labels and icon unchanged.
            if (gemBase == null) return;

            _nameLabel.text = gemBase.name;
            _profileLabel.text = gemBase.text;

            gemIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab").InstantiateAsChild(_iconRoot).GetComponent<SimUIGemIcon>();
            gemIcon_.Setup(gemId);
            gemIcon_.number = -1;
        }

        void ObjectSet()
        {
            // Only fields left unassigned in the inspector are looked up by object name; a missing
            // object leaves the field null.
            if (_nameLabel == null && GameObject.Find("txt_soul_name") != null)
            {
                _nameLabel = GameObject.Find("txt_soul_name").GetComponent<UILabel>();
            }
            if (_profileLabel == null && GameObject.Find("txt_soul_profile") != null)
            {
                _profileLabel = GameObject.Find("txt_soul_profile").GetComponent<UILabel>();
            }
            if (_iconRoot == null && GameObject.Find("gem_icon_detail_pos") != null)
            {
                _iconRoot = GameObject.Find("gem_icon_detail_pos").GetComponent<Transform>();
            }
        }
    }
}
