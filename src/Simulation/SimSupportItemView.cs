/*
 * Holds a support dialog with a scrollable item list, plus a separate item detail view. cmdCreate
 * loads three prefabs asynchronously and instantiates the dialog and the detail view, both
 * inactive. SetupItem then turns a quest menu's support items into item data and fills the
 * dialog's scroll view with cells built from the third prefab. release_, reached from cmdRelease
 * or OnDestroy, destroys both views and empties the item list.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimSupportItemView : SimViewBase
    {
        private enum ResourceType
        {
            Support,
            SupportItem,
            Item,
            Num,
        }
        
        private SysResourceRequest[] requests_;
        /// <summary>
        /// Path i matches ResourceType value i; Num (3) sizes the request array.
        /// </summary>
        private string[] ResourceNames = {
            "Assets/Common Assets/Interfaces/Prefabs/Dialog/SimSupportDialog.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimSupportItem.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Item/SimDialogItem.prefab"
        };
        
        private SimUISupportDialog support_;
        private SimUIItemDetail itemDetail_;
        /// <summary>
        /// Support items from the last SetupItem call; itemList_ holds the same id and count pairs
        /// as SimJsonItemData.
        /// </summary>
        private SimJsonSupportItemData[] itemData_;
        private System.Collections.Generic.List<SimJsonItemData> itemList_ = new System.Collections.Generic.List<SimJsonItemData>();
        /// <summary>
        /// Cells built by the last itemUpdate, in item order.
        /// </summary>
        private System.Collections.Generic.List<SimUIItem> cellItem_ = new System.Collections.Generic.List<SimUIItem>();

        public SimUISupportDialog Support
        {
            get { return this.support_; }
        }

        public SimUIItemDetail itemDetail
        {
            get { return itemDetail_; }
        }

        public System.Collections.Generic.List<SimJsonItemData> itemList
        {
            get { return itemList_; }
        }

        public System.Collections.Generic.List<SimUIItem> cellItem
        {
            get { return cellItem_; }
        }

        /// <summary>
        /// Needs cmdCreate to have finished, because itemUpdate uses support_ and the loaded item
        /// prefab. Each call replaces the list rather than adding to it.
        /// </summary>
        public void SetupItem(SimJsonQuestMenu jsonData)
        {
            itemData_ = jsonData.supportItem;
            
            itemList_.Clear();
            for (int i = 0; i < itemData_.Length; i++)
            {
                SimJsonItemData data = new SimJsonItemData();
                data.id = itemData_[i].itemId;
                data.num = itemData_[i].itemNum;
                itemList_.Add(data);
            }

            itemUpdate();
        }

        public override void cmdCreate()
        {
            switch (phase)
            {

            case 0:
                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                }
                phase++;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (!requests_[i].isDone)
                    {
                        return;
                    }
                }

                // Both views start inactive. The scroll view is deactivated separately from the
                // dialog, and the detail's open animation is stopped.
                support_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Support].prefab).GetComponent<SimUISupportDialog>();
                support_.gameObject.SetActive(false);
                support_.scrollView.gameObject.SetActive(false);
                
                itemDetail_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.SupportItem].prefab).GetComponent<SimUIItemDetail>();
                itemDetail_.gameObject.SetActive(false);
                itemDetail_.animOpen.Stop();

                Done();
                break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done();
        }

        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        protected void release_()
        {
            if(null != support_) 
            { 
                Object.Destroy(support_.gameObject);
                support_ = null;
            }
            
            if(null != itemDetail_)
            {
                Object.Destroy(itemDetail_.gameObject);
                itemDetail_ = null;
            }

            itemList_.Clear();
        }

        /// <summary>
        /// WrapCell receives the full item count, but at most 10 cells are instantiated: 25 items
        /// give 10 cells, 3 items give 3. Each cell gets the whole item array plus its own index.
        /// </summary>
        private void itemUpdate()
        {
            //アイテム一覧
            cellItem_.Clear();
            support_.scrollView.ClearCells(true);
            support_.scrollView.WrapCell(true, this.itemList_.Count);
            int count = Mathf.Min(10, this.itemList_.Count);
            for(int i = 0; i < count; ++i)
            {
                GameObject cell = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Item].prefab);
                SimUIItem item = cell.GetComponentInChildren<SimUIItem>();
                item.Setup(this.itemList_.ToArray(), i);
                support_.scrollView.AddCell(item);
                this.cellItem_.Add(item);
            }
            support_.scrollView.ResetPosition(true);
        }
    }
} // namespace Simulation
