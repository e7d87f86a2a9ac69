/*
 * Builds the quest room panel. It loads a fixed set of prefabs asynchronously, instantiates the
 * room panel, gear bonus, start and cancel buttons, title and board comment, and exposes them to
 * the controlling window. cmdCreate must finish before any other member is used, because each one
 * dereferences these instantiated components. SetupStamp rebuilds the stamp icons inside the board
 * comment's scroll view as a grid. release_ destroys the room panel, buttons and title and nulls
 * them, so repeated calls are harmless.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
    // ルーム選択画面画面
    public class SimQuestRoomView : SimPanelView
    {
        /// <summary>
        /// One load request per ResourceType entry, indexed by the enum value.
        /// </summary>
        private DRAROTEC.SysResourceRequest[]    requests_;

        /// <summary>
        /// Values index both ResourceNames and requests_, and Num is the count. A new entry needs a
        /// path at the same position in ResourceNames.
        /// </summary>
        private enum ResourceType
        {
            QuestRoom = 0,
            ButtonStart,
            ButtonCancel,
            Title,
            BoardComment,
            ButtonGearBonus,
            
            Num,
        }

        /// <summary>
        /// Order must match ResourceType. For example, index 5 is the gear bonus prefab.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRoom.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestButtonStart.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestButtonCancel.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRoomTitle.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/Menu/SimBoardComment.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubRoomGearBouns.prefab",
        };

        private SimUIQuestRoom    questRoom_;
        public SimUIQuestRoom questRoom{ get{ return this.questRoom_; } }

        private SimUIButton       buttonGearBonus_;
        public SimUIButton buttonGearBonus{ get{ return this.buttonGearBonus_; } }

        private SimUIButton       buttonStart_;
        private SimUIButton       buttonCancel_;
        private SimUIQuestRoomTitle    title_;

        private SimUIBoardComment boardComment_;

        public SimUIButton buttonStart{ get{ return this.buttonStart_; } }
        public SimUIButton buttonCancel{ get{ return this.buttonCancel_; } }

        public void SetupQuestLimitation(SimJsonQuestQualifyData jsonData)
        {
            this.questRoom_.SetupQuestLimitation(jsonData);
        }

        public string comment{
            set{ this.questRoom_.comment = value; }
        }

		public void SetRequirement(SimJsonRequirementBaseData jsonData) {
            this.questRoom_.SetRequirement(jsonData);
        }

        public GameObject GetTitle(string title, string message)
        {
            this.title_.labelTitle.text = title;
            this.title_.labelPremium.text = message;
            // The premium part is shown only when the message is non-empty.
            this.title_.goPremium.SetActive(!message.IsNullOrEmpty());
            return this.title_.gameObject;
        }

        //  ボードコメント
        public SimUIBoardComment boardComment   { get { return this.boardComment_;  } }
        private SimUIItemIcon[]   stamps_     = new SimUIItemIcon[]{};
        public SimUIItemIcon[]      stamps      { get { return this.stamps_;        } }

        public void SetStampHistory(bool isHistory)
        {
            // The two buttons are always shown opposite to each other.
            this.boardComment.buttonAll.isDisplay = isHistory;
            this.boardComment.buttonHistory.isDisplay = !isHistory;
        }
        
        public override void cmdCreate()
        {
            switch(this.phase){
            case 0:
                // Phase 0 starts every load at once. Phase 1 waits for all of them.
                this.requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                for(int n=0 ; n<(int)ResourceType.Num ; ++n){
                    this.requests_[n] = DRAROTEC.SysResourceLoader.Load(this.ResourceNames[n]);
                }
                ++this.phase;
                break;

            case 1:
                for(int n=0 ; n<(int)ResourceType.Num ; ++n){
                    // Returns and retries on the next call while any request is still loading.
                    if(!this.requests_[n].isDone){
                        return;
                    }
                }

                this.questRoom_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.QuestRoom].prefab
                ).GetComponent<SimUIQuestRoom>();
                this.questRoom_.Setup();

                this.buttonGearBonus_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.TopRight, this.requests_[(int)ResourceType.ButtonGearBonus].prefab
                ).GetComponent<SimUIButton>();
                // The gear bonus button starts hidden and disabled, and the start button starts
                // disabled. Callers turn them on later.
                this.buttonGearBonus_.isEnable = false;
                this.buttonGearBonus_.isDisplay = false;

                this.buttonStart_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.ButtonStart].prefab
                ).GetComponent<SimUIButton>();
                this.buttonStart_.isEnable = false;

                this.buttonCancel_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.ButtonCancel].prefab
                ).GetComponent<SimUIButton>();

                this.title_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.CenterScale, this.requests_[(int)ResourceType.Title].prefab
                ).GetComponent<SimUIQuestRoomTitle>();
                // The title is created hidden. GetTitle fills it and returns its object for the
                // caller to place.
                title_.gameObject.SetActive(false);

                this.boardComment_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                    this.panelId, DRAROTEC.SysUIAnchorType.Center, this.requests_[(int)ResourceType.BoardComment].prefab
                ).GetComponent<SimUIBoardComment>();
                
                this.Done();
                break;
            }
        }

        public override void cmdRelease()
        {
            this.release_();
            // Unlike OnDestroy, this also reports completion of the release command.
            this.Done();
        }

        protected override void OnDestroy()
        {
            this.release_();
            base.OnDestroy();
        }

        protected void release_()
        {
            if(this.questRoom_ != null){
                GameObject.Destroy(this.questRoom_.gameObject);
                this.questRoom_ = null;
            }

            if(this.buttonGearBonus_ != null){
                GameObject.Destroy(this.buttonGearBonus_.gameObject);
                this.buttonGearBonus_ = null;
            }
            
            if(this.buttonStart_ != null){
                GameObject.Destroy(this.buttonStart_.gameObject);
                this.buttonStart_ = null;
            }

            if(this.buttonCancel_ != null){
                GameObject.Destroy(this.buttonCancel_.gameObject);
                this.buttonCancel_ = null;
            }

            if(this.title_ != null){
                GameObject.Destroy(this.title_.gameObject);
                this.title_ = null;
            }
        }

        public void SetupStamp(int[] stampIds)
        {
            // Icons from a previous call are destroyed before the new ones are built.
            foreach(var stampObject in this.stamps_)
            {
                GameObject.Destroy(stampObject.gameObject);
            }

            const int       LINE_MAX      = 4;
            const float     COLLOMN_WIDTH = 150.0f;
            const float     LINE_HEIGHT   = 146.0f;
            const float     COLUMN_OFFSET = -220f;
            const float     LINE_OFFSET   = 246f;
            
            // Icons are laid out four per row. For index 5: x = (5 % 4) * 150 - 220 = -70 and y =
            // (5 / 4) * -146 + 246 = 100. Index 0 sits at (-220, 246). An empty id array leaves no
            // icons.
            this.stamps_ = stampIds.Select((stampId, index)=>{
                var x = (index % LINE_MAX) * COLLOMN_WIDTH + COLUMN_OFFSET;
                var y = (index / LINE_MAX) * -LINE_HEIGHT  + LINE_OFFSET;

                var stamp = SimResourceManager.GetPrefab(
                        "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIItemIcon.prefab")
                    .InstantiateAsChild(this.boardComment.scrollView.scrollView.transform)
                    .GetComponent<SimUIItemIcon>();

                stamp.transform.SetLocalPosition(x, y);
                stamp.transform.SetLocalScale(1.4f, 1.4f);

                stamp.Setup(stampId, -1);
                // The button number is the stamp id, not the grid position, so click handlers
                // receive the id directly.
                stamp.button.buttonNo = stampId;

                return stamp;
            }).ToArray();
                
            // Sets the vertical scrollbar to 0 and refreshes the scrollbars after the content
            // changes.
            this.boardComment.scrollView.scrollView.verticalScrollBar.value = 0f;
            this.boardComment.scrollView.scrollView.UpdateScrollbars();
        }
    }
}
