/*
 * Lays out the icons for a list of drawn gacha results on a grid of icon roots and sizes the
 * scroll bounds to fit. Setup first releases the icons from any earlier call. It places single
 * gears first, then gives each gear set its own block of five slots: the set's icon followed by
 * its members. The scroll view bounds are then set to the rows used, and scrolling is turned off.
 * SimGachaGearSet groups a set's icon, its data and its member icons so they can be released
 * together.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
using System.Linq;

namespace Simulation
{
    public class SimGachaGearSet
    {
        public SimUICommonIcon gearSet;
        public SimJsonGachaCapsuleData jsonData;
        public List<SimUICommonIcon> gears = new List<SimUICommonIcon>();

        /// <summary>
        /// Releases the set icon when it exists, then every member icon.
        /// </summary>
        public void Release()
        {
            if( gearSet ) {
                gearSet.Release();
            }
            foreach( var g in gears ) {
                g.Release();
            }
        }
    }

    /// <summary>
    /// Each index in _rootIcons is one grid slot, so the array must hold a slot for every icon
    /// Setup places.
    /// </summary>
    public class SimUIGachaGearList : MonoBehaviour
    {
        List<SimUICommonIcon> gears_ = new List<SimUICommonIcon>();
        SimJsonGachaCapsuleData[] capsuleGears_;
        List<SimGachaGearSet> gearSets_ = new List<SimGachaGearSet>();

        [SerializeField] private Transform[] _rootIcons;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private UIScrollBar _scrollBar;
        [SerializeField] private int _columnCount = 5;
        [SerializeField] private int _scrollRowCount = 4;
        [SerializeField] private float _scrollRowSize = 140.0f;
        [SerializeField] private BoxCollider[] _colliders;

        public List<SimUICommonIcon> gears { get { return gears_; } }
        public SimJsonGachaCapsuleData[] capsuleGears { get { return capsuleGears_; } }
        public List<SimGachaGearSet> gearSets { get { return gearSets_; } }
        public UIScrollBar scrollBar { get { return _scrollBar; } }
        public bool enableScroll {
            set { _scrollBar.enableScroll = _scrollView.enableScroll = value; }
        }
        public UIScrollView scrollView { get { return _scrollView; } }

        /// <summary>
        /// The number of icons in one scrolling page, which is 20 with the default 5 columns and 4
        /// rows.
        /// </summary>
        public int scrollCount { get { return _columnCount * _scrollRowCount; } }
        public int scrollRowCount { get { return _scrollRowCount; } }
        public float scrollRowSize { get { return _scrollRowSize; } }

        public void Setup(SimJsonGachaCapsuleData[] jsonDatas, bool single)
        {
            foreach( var gear in gears_ ) {
                gear.Release();
            }
            gears_.Clear();
            foreach( var gearset in gearSets_ ) {
                gearset.Release();
            }
            gearSets_.Clear();

            if( _scrollBar != null ) {
                _scrollBar.value = 0.0f;
            }

            // Entries with an empty set become single gear icons. Every other entry is handled as
            // a gear set.
            capsuleGears_ = jsonDatas.Where( p => p.set.Length == 0 ).ToArray();
            var capsuleGearSets = jsonDatas.Where( p => p.set.Length > 0 );

            int mergeCount = 0;
            foreach( var jsonData in capsuleGears_ ) {
                var icon = SimObjectPool.CreateCommonIcon( _rootIcons[mergeCount] );
                // A count above 1 is passed on for display, and -1 is passed for a count of 1 or
                // less.
                icon.Setup( jsonData.id, jsonData.level, jsonData.isNew, jsonData.num > 1 ? jsonData.num : -1 );
                icon.CreateCapsule(jsonData.id, jsonData.rarity);
                gears_.Add( icon );
                mergeCount++;
            }
            // Rounds up to a multiple of 5 so the sets start on a fresh row of five. For example,
            // 7 singles give 10, and 0 stays 0.
            mergeCount = ( mergeCount + 4 ) / 5 * 5;

            foreach( var jsonData in capsuleGearSets ) {
                var gearSet_ = new SimGachaGearSet();
                gearSet_.jsonData = jsonData;
                // The set icon takes the first slot of its block and its members take the
                // following slots, so a set fits in its block only if it has 4 or fewer members.
                gearSet_.gearSet = SimObjectPool.CreateCommonIcon( _rootIcons[mergeCount] );
                var gearBaseData = SimParamManager.jsonGameBaseData.GetGearBaseData( gearSet_.jsonData.set[0].id);
                gearSet_.gearSet.CreateGearSetCapsule( jsonData );
                for( int i = 0; i < jsonData.set.Length; ++i )
                {
                    var icon = SimObjectPool.CreateCommonIcon( _rootIcons[mergeCount + i + 1] );
                    icon.Setup( jsonData.set[i].id, jsonData.set[i].level, jsonData.set[i].isNew, jsonData.set[i].num > 1 ? jsonData.set[i].num : -1 );
                    icon.CreateCapsule(jsonData.set[i].id, jsonData.set[i].rarity);
                    // In a multi draw, member icons are made but hidden, and only the set icon
                    // shows.
                    if( single == false ) {
                    	icon.gameObject.SetActive( false );
                    }
                    gearSet_.gears.Add( icon );
                }
                
                
                gearSets_.Add( gearSet_ );

                // Each set takes exactly five slots, whatever its member count.
                mergeCount += 5;
            }

            var bounds = new Bounds( Vector3.zero, Vector3.zero );
            if( 0 < mergeCount ) {
                var topLeft = new Vector2( -100.0f, _scrollRowSize / 2 );
                // The lower edge sits at the bottom of the last used row. With mergeCount 10, 5
                // columns and a row size of 140, it is (2 - 1) * -140 - 70 = -210, so the bounds
                // run from y 70 down to -210, which is two rows.
                var buttomRight = new Vector2( 100.0f, ( mergeCount / _columnCount - 1 ) * -_scrollRowSize - _scrollRowSize / 2 );
                bounds.Encapsulate( topLeft );
                bounds.Encapsulate( buttomRight );
            }
            // With no icons placed the bounds stay at zero size.
            _scrollView.OverrideBounds( true, bounds );
            enableScroll = false;
        }
    }
} // namespace
