/*
 * Holds the serialized references of the second gacha effect screen and exposes them to the draw
 * sequences. Those sequences parent the background, light effect and cubes under its transforms
 * and set its labels through write-only properties. Two methods add choices on top of this:
 * GetHunterModel picks a hunter model by gear kind and gender, and SetRaritySprite shows the top
 * and bottom sprites at one position.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIGachaMain2 : MonoBehaviour
    {
        [SerializeField] private Animator _anime;

        [SerializeField] private Transform[] _rootBgSets;
        [SerializeField] private Transform _rootRaritySet;
        [SerializeField] private Transform _rootCubeUnder;
        [SerializeField] private Transform _rootCubeTop;
        [SerializeField] private Transform _rootGearProfile;
        [SerializeField] private Transform _rootGachaQuest;
        [SerializeField] private Transform _rootLightEffect;
        [SerializeField] private Transform[] _rootRunStars;
        /// <summary>
        /// Used when gender is 1. _hunterModelsFemale is used for every other gender value.
        /// </summary>
        [SerializeField] private SimUIHunterModel[] _hunterModels;
        [SerializeField] private SimUIHunterModel[] _hunterModelsFemale;
        [SerializeField] private SimUIMonsterModel _monsterModel;
        [SerializeField] private UILabel _labelMonsterName;
        [SerializeField] private UITexture _texFade;
        [SerializeField] private UILabel _labelClass;
        [SerializeField] private UILabel _labelFamily;
        /// <summary>
        /// The draw sequences parent one cube under each entry, so it needs as many entries as the
        /// largest set.
        /// </summary>
        [SerializeField] private Transform[] _rootGearSetCapsules;
        [SerializeField] private Transform _rootItemProfile;
        [SerializeField] private SimUICommonIcon _icon;
        [SerializeField] private Transform _rootItemNum;
        [SerializeField] private UILabel[] _labelItemNum;
        [SerializeField] private UISprite[] _topSprite;
        [SerializeField] private UISprite[] _underSprite;


        public Animator anime { get { return _anime; } }

        public Transform[] rootBgSets { get { return _rootBgSets; } }
        public Transform rootRaritySet { get { return _rootRaritySet; } }
        public Transform rootCubeUnder { get { return _rootCubeUnder; } }
        public Transform rootCubeTop   { get { return _rootCubeTop; } }
        public Transform rootGearProfile { get { return _rootGearProfile; } }
        public Transform rootGachaQuest { get { return _rootGachaQuest; } }
        public Transform rootLightEffect { get { return _rootLightEffect; } }
        public Transform[] rootRunStars{ get { return _rootRunStars; } }

        public SimUIMonsterModel monsterModel { get { return _monsterModel; } }
        public UITexture texFade { get { return _texFade;}}
        /// <summary>
        /// Write-only, so callers can set the class label but not read it back.
        /// </summary>
        public string textClass {
            set { _labelClass.text = value; }
        }

        public string textFamily {
            set { _labelFamily.text = value; }
        }

        public Transform[] rootGearSetCapsules { get { return _rootGearSetCapsules;}}

        public string monsterName
        {
            set { _labelMonsterName.text = value; }
        }

        /// <summary>
        /// Each model array is read at index 0 for gear kind 110 or higher, and at 1, 2 and 3 for
        /// kinds 101, 102 and 103. Any other kind, such as 100 or 104, logs an error and returns
        /// null, so callers must handle null.
        /// </summary>
        public SimUIHunterModel GetHunterModel(int gearKind, int gender)
        {
            SimUIHunterModel[] hunterModels = null;
            if(gender == 1) {
                hunterModels = _hunterModels;
            } else {
                hunterModels = _hunterModelsFemale;
            }
            if( 110 <= gearKind ) {
                return hunterModels[0];
            } else if( gearKind == 101 ) {
                return hunterModels[1];
            } else if( gearKind == 102 ) {
                return hunterModels[2];
            } else if( gearKind == 103 ) {
                return hunterModels[3];
            }
            SysDebug.LogError( "Unknown GearKind: {0}", gearKind );
            return null;
        }

        /// <summary>
        /// Positions count from 1, and only the sprite whose position equals type is enabled in
        /// each array. The set gear sequence passes capsule color + 1, so color 0 shows the first
        /// sprites. A type outside the array range disables all of them.
        /// </summary>
        public void SetRaritySprite(int type = (int)SimGachaConst.CapsuleColor.RED + 1){
            int cnt = 1;
            foreach( var sprite in this._topSprite){
                if( cnt == type ){
                    sprite.enabled = true;
                }else{
                    sprite.enabled = false;
                }
                cnt += 1;
            }

            // The counter restarts at 1 so the bottom sprites use the same numbering as the top
            // sprites.
            cnt = 1;
            foreach( var sprite in this._underSprite){
                if( cnt == type ){
                    sprite.enabled = true;
                }else{
                    sprite.enabled = false;
                }
                cnt += 1;
            }            

        }


        public Transform rootItemProfile { get { return _rootItemProfile; } }
        public SimUICommonIcon icon { get { return _icon; } }
        public Transform rootItemNum { get { return _rootItemNum; } }
        public UILabel[] labelItemNum { get { return _labelItemNum; } }
    }
} // namespace
