/*
 * One member slot in a quest room screen. Most setters cache a value and write the matching label,
 * sprite or child object. The int setters write only when the value changes. Setup(index) resets
 * the slot to an empty waiting state. SetAttributeAttack ranks attributes by attack with
 * table-based tie-breaks to fill the highlight slots. SetGearInfo creates pooled gear and orb
 * icons and reuses them on later calls. ShowParameter and parameter choose the visible parameter
 * page. The kick button shows only when both ShowKick and enableKick are true.
 */
using U = UnityEngine;

namespace Simulation
{
    public class SimUIQuestRoomMember : U.MonoBehaviour
    {
        /// <summary>
        /// Pairs an attribute id with its attack value so the list can be sorted and still report
        /// which attribute won.
        /// </summary>
        public class AttrInfo
        {
            public int attrId;
            public int attack;
        }

        public int userId;

        /// <summary>
        /// The row is chosen by topAttr (0 to 5). Each row lists attribute ids in tie-break order,
        /// and an id's position is its rank. For example, in row 3 {3,2,1,5,4}, id 3 ranks 0 and id
        /// 4 ranks 4.
        /// </summary>
        private int[][] SortOrder = new int[][]{
                                                   new int[]{1, 2, 3, 4, 5},
                                                   new int[]{1, 3, 2, 5, 4},
                                                   new int[]{2, 1, 3, 5, 4},
                                                   new int[]{3, 2, 1, 5, 4},
                                                   new int[]{5, 4, 1, 2, 3},
                                                   new int[]{4, 5, 1, 2, 3}
                                               };

        /// <summary>
        /// Turns a position in the attributes arrays into an attribute id: positions 0 to 4 give
        /// ids 1, 2, 3, 5, 4.
        /// </summary>
        private int[] IndexToAttr = new int[]{1, 2, 3, 5, 4};

        [U.SerializeField] private SimUIHunterModel _hunterModel;
        [U.SerializeField] private SimUIHunterDegree _degree;
        [U.SerializeField] private UILabel _labelTotalPower;
        [U.SerializeField] private UILabel _labelHp;
        [U.SerializeField] private UILabel _labelPower;
        [U.SerializeField] private UISprite _sprEquip;
        [U.SerializeField] private U.GameObject _waiting;
        [U.SerializeField] private UILabel _labelName;
        [U.SerializeField] private UILabel _labelLevel;
        [U.SerializeField] private SimUIHunterRank _hunterRank;
        [U.SerializeField] private U.GameObject _goParameter;
        [U.SerializeField] private UILabel _labelMatchingNear;
        [U.SerializeField] private UISprite[] _sprAttrAttackHigh = null;
        [U.SerializeField] private UILabel[] _labelAttrAttackHigh = null;
        [U.SerializeField] private U.GameObject[] _goAttrAttackHigh = null;
        [U.SerializeField] private UILabel[] _labelAttrAttack = null;
        [U.SerializeField] private UILabel[] _labelAttrDefence = null;
        [U.SerializeField] private IconInfo[] _iconInfo = null;
        [U.SerializeField] private U.GameObject[] _goParameters = null;
        [U.SerializeField] private SimUIButton _buttonKick = null;
        [U.SerializeField] private SimUIButton _buttonBG = null;
        [U.SerializeField] private UILabel _labelDetail = null;
        [U.SerializeField] private UISprite _spriteLock = null;
        [U.SerializeField] private U.GameObject _iconRootRelationship = null;
        [U.SerializeField] private U.GameObject _iconRootFriend = null;
        [U.SerializeField] private U.GameObject _iconRootRealFriend = null;
        [U.SerializeField] private U.GameObject _iconRootGuildMember = null;
        [U.SerializeField] private U.GameObject _iconRootBlock = null;
        [U.SerializeField] private SimUIButton _buttonStamp;
        [U.SerializeField] public U.Animation _animationStamp;
        [U.SerializeField] public SimUITextureLoader _textureLoaderStamp;
        [U.SerializeField] private U.GameObject _goRanking = null;
        [U.SerializeField] private UILabel _labelPvpRanking = null;
        [U.SerializeField] public UISprite _spritePvpRankPlate = null;

        /// <summary>
        /// The int caches start at -1. The first assignment of 0, as in Setup, therefore differs
        /// and writes "0" into the label.
        /// </summary>
        private bool showParameter_ = false;
        private int parameter_ = 0;
        private int totalPower_ = -1;
        private int hp_ = -1;
        private int power_ = -1;
        private string equipIcon_ = string.Empty;
        private int level_ = -1;
        private bool showKick_ = false;
        private bool enableKick_ = false;

        public SimUIHunterModel hunterModel { get { return _hunterModel; } }
        public SimUIHunterDegree degree { get { return _degree; } }

        public int totalPower
        {
            get
            {
                return totalPower_;
            }
            set
            {
                // An equal value skips the label write.
                if (totalPower_ != value)
                {
                    totalPower_ = value;
                    _labelTotalPower.text = totalPower_.ToString();
                }
            }
        }

        public int hp
        {
            get
            {
                return hp_;
            }
            set
            {
                if (hp_ != value)
                {
                    hp_ = value;
                    _labelHp.text = hp_.ToString();
                }
            }
        }

        public int power
        {
            get
            {
                return power_;
            }
            set
            {
                if (power_ != value)
                {
                    power_ = value;
                    _labelPower.text = power_.ToString();
                }
            }
        }

        public string equipIcon
        {
            get
            {
                return equipIcon_;
            }
            set
            {
                // There is no equality check here, so every assignment rewrites the sprite name.
                equipIcon_ = value;
                _sprEquip.spriteName = equipIcon_;
            }
        }

        public int level
        {
            get
            {
                return level_;
            }
            set
            {
                if (level_ != value)
                {
                    level_ = value;
                    // For example, 12 shows "Lv12". Zero or a negative level clears the label.
                    _labelLevel.text = level_ > 0 ? "Lv" + level_.ToString() : string.Empty;
                }
            }
        }

        public string playerName { get { return _labelName.text; } set { _labelName.text = value; } }

        /// <summary>
        /// Reads and writes the object directly. This is separate from the showParameter_ field
        /// that ShowParameter keeps.
        /// </summary>
        public bool showParameter { get { return _goParameter.activeSelf; } set { _goParameter.SetActive(value); } }

        public bool waiting { get { return _waiting.activeSelf; } set { _waiting.SetActive(value); } }

        /// <summary>
        /// Write-only. Each value is passed straight to the rank widget's Setup.
        /// </summary>
        public int rank { set { _hunterRank.Setup(value); } }

        public bool matchingNear { get { return _labelMatchingNear.enabled; } set { _labelMatchingNear.enabled = value; } }

        public bool isShowRelationship { get { return _iconRootRelationship.activeSelf; } set { _iconRootRelationship.SetActive(value); } }
        public bool isFriend { get { return _iconRootFriend.activeSelf; } set { _iconRootFriend.SetActive(value); } }
        public bool isRealFriend { get { return _iconRootRealFriend.activeSelf; } set { _iconRootRealFriend.SetActive(value); } }
        public bool isGuildMember { get { return _iconRootGuildMember.activeSelf; } set { _iconRootGuildMember.SetActive(value); } }
        public bool isBlock { get { return _iconRootBlock.activeSelf; } set { _iconRootBlock.SetActive(value); } }

        /// <summary>
        /// Returns attr's position in row topAttr, or -1 if it is absent. With the default row 0
        /// {1,2,3,4,5}, attr 5 gives 4.
        /// </summary>
        private int getSortOrder_(int attr, int topAttr = 0)
        {
            int[] sortOrders = SortOrder[topAttr];
            for (int i = 0; i < sortOrders.Length; ++i)
            {
                if (sortOrders[i] == attr)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// index must be 0 to 4, or the array access throws.
        /// </summary>
        private int indexToAttr_(int index)
        {
            return IndexToAttr[index];
        }

        private int attrToIndex_(int attr)
        {
            for (int i = 0; i < IndexToAttr.Length; ++i)
            {
                if (IndexToAttr[i] == attr)
                {
                    return i;
                }
            }
            // An unknown attr falls back to index 0, the same as attr 1.
            return 0;
        }

        /// <summary>
        /// attributes must be no longer than IndexToAttr (five) and _labelAttrAttack. The highlight
        /// arrays must not be longer than attributes.
        /// </summary>
        public void SetAttributeAttack(int[] attributes)
        {
            for (int i = 0; i < attributes.Length; ++i)
            {
                _labelAttrAttack[i].text = attributes[i].ToString();
            }

            var attrList = new System.Collections.Generic.List<AttrInfo>();
            for (int i = 0; i < attributes.Length; ++i)
            {
                attrList.Add(new AttrInfo { attrId = indexToAttr_(i), attack = attributes[i] });
            }
            // The first sort runs by attack, highest first, with ties broken by row 0. Its winner
            // becomes topAttr. The second sort breaks ties using row topAttr. Example:
            // {10,30,30,0,5} gives id 1:10, 2:30, 3:30, 5:0, 4:5. Ids 2 and 3 tie, and row 0 puts
            // 2 first, so topAttr is 2. Row 2 {2,1,3,5,4} keeps 2 ahead of 3, so the final order
            // is 2, 3, 1, 4, 5.
            attrList.Sort((p, q) => p.attack != q.attack ? q.attack - p.attack : getSortOrder_(p.attrId) - getSortOrder_(q.attrId));
            int topAttr = attrList[0].attrId;
            attrList.Sort((p, q) => p.attack != q.attack ? q.attack - p.attack : getSortOrder_(p.attrId, topAttr) - getSortOrder_(q.attrId, topAttr));

            for (int i = 0; i < _sprAttrAttackHigh.Length; ++i)
            {
                _sprAttrAttackHigh[i].spriteName = "spr_attribute_" + SimIconUtil.GetAttributePostFix(attrList[i].attrId);
                _labelAttrAttackHigh[i].text = attrList[i].attack.ToString();
                // A highlight slot is shown only when its attack is above zero.
                _goAttrAttackHigh[i].SetActive(attrList[i].attack > 0);
            }
        }

        public void SetPvpRanking(int pvpRanking, int pvpRankZone)
        {
            _goRanking.SetActive(true);

            // A rank of zero or below shows the no-rank text instead of a number.
            _labelPvpRanking.text = pvpRanking > 0
                ? DRAROTEC.SysTextData.GetText("pvp_ranking_rank", pvpRanking)
                : DRAROTEC.SysTextData.GetText("pvp_no_rank");

            // The plate sprite is picked by name. For example, zone 3 gives "slc_ranking_frame_3".
            _spritePvpRankPlate.spriteName = "slc_ranking_frame_" + pvpRankZone;
        }

        public void SetAttributeDefence(int[] attributes)
        {
            // attributes must be no longer than _labelAttrDefence.
            for (int i = 0; i < attributes.Length; ++i)
            {
                _labelAttrDefence[i].text = attributes[i].ToString();
            }
        }

        /// <summary>
        /// One entry per gear slot. The roots and slot sprites come from the inspector. The icons
        /// are not serialized: SetGearInfo creates them on first use and keeps them for later
        /// calls.
        /// </summary>
        [System.Serializable]
        class IconInfo
        {
            [System.NonSerialized]
            public SimUIGearIcon _iconGear;
            [U.SerializeField]
            public U.Transform _rootGear;
            [System.NonSerialized]
            public SimUIOrbIcon[] _iconOrb = null;
            [U.SerializeField]
            public U.Transform[] _rootOrb;
            [U.SerializeField]
            public UISprite[] _sprOrbSlot;
        }

        /// <summary>
        /// gearInfo must match _iconInfo in length, and each gear's orb count must not exceed its
        /// orb roots. Both are checked by debug asserts.
        /// </summary>
        public void SetGearInfo(SimQuestGearInfo[] gearInfo)
        {
            DRAROTEC.SysDebug.Assert(gearInfo.Length == _iconInfo.Length);
            for (int i = 0; i < gearInfo.Length; ++i)
            {
                SimJsonGearBaseData jsonGearBaseData = SimBaseDataUtil.GetGearBaseData(gearInfo[i].id);
                if (_iconInfo[i]._iconGear == null)
                {
                    _iconInfo[i]._iconGear = SimObjectPool.CreateGearIcon(_iconInfo[i]._rootGear);
                    _iconInfo[i]._iconGear.button.disableCollider = true;
                }
                _iconInfo[i]._iconGear.Setup(gearInfo[i].id, false, gearInfo[i].level, false, gearInfo[i].awakeCount);
                _iconInfo[i]._iconGear.showLabel = SimUIGearIcon.IconLabel.Level;

                if (_iconInfo[i]._iconOrb == null)
                {
                    _iconInfo[i]._iconOrb = new SimUIOrbIcon[_iconInfo[i]._rootOrb.Length];
                }
                DRAROTEC.SysDebug.Assert(gearInfo[i].orb.Length <= _iconInfo[i]._rootOrb.Length);
                for (int j = 0; j < gearInfo[i].orb.Length; ++j)
                {
                    if (_iconInfo[i]._iconOrb[j] == null)
                    {
                        _iconInfo[i]._iconOrb[j] = SimObjectPool.CreateOrbIcon(_iconInfo[i]._rootOrb[j]);
                        _iconInfo[i]._iconOrb[j].button.disableCollider = true;
                    }
                    int orbId = gearInfo[i].orb[j].id;
                    // An orb id of 0 means the slot is empty. Its orb icon is hidden and the slot
                    // sprite shows the slot state.
                    if (orbId == 0)
                    {
                        // A negative slotLevel hides the slot sprite entirely.
                        if (gearInfo[i].orb[j].slotLevel < 0)
                        {
                            _iconInfo[i]._sprOrbSlot[j].enabled = false;
                        }
                        else
                        {
                            bool waitAwake = false;
                            bool waitAwakePanel = false;
                            int awakeCount = 0;
                            // Only slots at index 4 and above are checked against awake data. For
                            // j below 4, checkIndex is negative, waitAwake stays false, and the
                            // slot is white.
                            int checkIndex = j - 4;

                            // awakeCount counts the awake entries before the first one that opens
                            // slot checkIndex. Example: j=5 gives checkIndex 1. If
                            // awake[0].orbSlotOpen is {0,0} and awake[1] is {0,1}, the loop stops
                            // at entry 1 with awakeCount 1.
                            foreach (var a in jsonGearBaseData.awake)
                            {
                                if (checkIndex >= 0 && a.orbSlotOpen.Length > checkIndex && a.orbSlotOpen[checkIndex] > 0)
                                {
                                    waitAwake = true;
                                    break;
                                }
                                awakeCount++;
                            }
                            if (waitAwake && gearInfo[i].awakeCount < awakeCount)
                            {
                                waitAwakePanel = true;
                            }

                            // Red only when the slot level is 0 and the gear has not yet reached
                            // the awake count that opens it. In the example above, a gear with
                            // awakeCount 0 turns the slot red.
                            if (gearInfo[i].orb[j].slotLevel == 0 && waitAwakePanel)
                            {
                                _iconInfo[i]._sprOrbSlot[j].color = U.Color.red;
                            }
                            else
                            {
                                _iconInfo[i]._sprOrbSlot[j].color = U.Color.white;
                            }
                            _iconInfo[i]._sprOrbSlot[j].enabled = true;
                            _iconInfo[i]._sprOrbSlot[j].spriteName = "spr_orb_slot_s_" + gearInfo[i].orb[j].slotLevel;
                        }
                        _iconInfo[i]._iconOrb[j].gameObject.SetActive(false);
                    }
                    else
                    {
                        _iconInfo[i]._iconOrb[j].gameObject.SetActive(true);
                        _iconInfo[i]._iconOrb[j].Setup(gearInfo[i].orb[j].id, gearInfo[i].orb[j].level);
                        // A filled slot shows the orb icon in place of the slot sprite.
                        _iconInfo[i]._sprOrbSlot[j].enabled = false;
                    }
                }
                // Slots beyond this gear's orb count get their slot sprite hidden.
                for (int j = gearInfo[i].orb.Length; j < _iconInfo[i]._rootOrb.Length; ++j)
                {
                    _iconInfo[i]._sprOrbSlot[j].enabled = false;
                }
            }
        }

        /// <summary>
        /// With show true, parameter_ 0 shows page 0 and 1 shows page 1. Values 2 and 3 share page
        /// 2: 2 shows orb slots 0 to 3 and 3 shows slots 4 and up. Any other value leaves every
        /// page off. Pages 2 and 3 read _iconOrb, which stays null until SetGearInfo has run for
        /// each slot.
        /// </summary>
        public void ShowParameter(bool show)
        {
            showParameter_ = show;
            if (!showParameter_)
            {
                for (int i = 0; i < _goParameters.Length; ++i)
                {
                    _goParameters[i].SetActive(false);
                }
            }
            else
            {
                _goParameters[0].SetActive(parameter_ == 0);
                _goParameters[1].SetActive(parameter_ == 1);
                _goParameters[2].SetActive(parameter_ == 2 || parameter_ == 3);
                if (parameter_ == 2 || parameter_ == 3)
                {
                    for (int i = 0; i < _iconInfo.Length; ++i)
                    {
                        for (int j = 0; j < _iconInfo[i]._iconOrb.Length; ++j)
                        {
                            _iconInfo[i]._sprOrbSlot[j].gameObject.SetActive(
                                (parameter_ == 2 && j < 4) ||
                                (parameter_ == 3 && j >= 4));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write-only. The page is reapplied at once using the current show state.
        /// </summary>
        public int parameter { set { parameter_ = value; ShowParameter(showParameter_); } }

        public void ShowKick(bool show)
        {
            showKick_ = show;
            // Displayed only when both flags are true. enableKick applies the same rule, so either
            // can be called first.
            buttonKick.isDisplay = showKick_ && enableKick_;
        }

        public bool enableKick
        {
            get
            {
                return enableKick_;
            }
            set
            {
                enableKick_ = value;
                buttonKick.isDisplay = showKick_ && enableKick_;
            }
        }

        public SimUIButton buttonKick { get { return _buttonKick; } }
        public SimUIButton buttonBG { get { return _buttonBG; } }

        public uint spid { get; set; }

        /// <summary>
        /// The detail label and lock sprite are optional, so both setters do nothing when the
        /// reference is unset.
        /// </summary>
        public string detail { set { if (_labelDetail != null) { _labelDetail.text = value; } } }

        public bool isLock { set { if (_spriteLock != null) { _spriteLock.enabled = value; } } }

        public SimUIButton buttonStamp
        {
            get { return _buttonStamp; }
        }

        public U.Animation animationStamp
        {
            get { return _animationStamp; }
        }

        public SimUITextureLoader textureLoaderStamp
        {
            get { return _textureLoaderStamp; }
        }

        /// <summary>
        /// index picks the hunter model's culling layer. Because the int caches start at -1, the
        /// zero assignments here refresh the labels on first use. Clearing showParameter_ and then
        /// calling ShowParameter(false) hides every page. enableKick = false hides the kick button
        /// whatever ShowKick last set.
        /// </summary>
        public void Setup(int index)
        {
            _hunterModel.layerName = SimHunterUtil.GetCullingLayerName(index);
            totalPower = 0;
            hp = 0;
            power = 0;
            // This writes the field only, so the equipment sprite keeps its previous name until
            // equipIcon is assigned.
            equipIcon_ = string.Empty;
            level = 0;
            rank = 0;
            waiting = true;
            matchingNear = true;
            showParameter = false;
            playerName = string.Empty;
            showParameter_ = false;
            parameter_ = 0;
            hunterModel.Clear();
            ShowParameter(false);
            enableKick = false;
        }
    }
}
