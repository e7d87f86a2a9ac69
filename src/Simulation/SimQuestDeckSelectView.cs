/*
 * Builds the quest deck-select panel from prefabs that are loaded asynchronously. cmdCreate phase
 * 0 starts one load per entry of ResourceNames, and phase 1 waits until every load has finished
 * before it instantiates the deck selector, the OK button, the gear-bonus button, the equipment
 * button and the NPC action button. The gear-bonus button starts hidden and disabled, and the
 * selector's lock callback is passed on through cbLocked. release_, called from both cmdRelease
 * and OnDestroy, destroys the selector, the NPC action button and the gear-bonus button, and
 * clears each field so a second call skips it.
 */
using UnityEngine;
using DRAROTEC;
using System;

namespace Simulation
{
	public class SimQuestDeckSelectView : SimPanelView
	{
		/// <summary>
		/// Raised with the flag from the deck selector's own lock callback, which is hooked up in
		/// cmdCreate.
		/// </summary>
		public	Action<bool> 	cbLocked;

		/// <summary>
		/// Each value indexes both requests_ and ResourceNames, so their orders must match; Num is
		/// the count that sizes the request array.
		/// </summary>
		private enum ResourceType
		{			
			QuestDeckSelect = 0,
			CellQuestDeck,
			QuestButtonOK,
			MenuSubEquip,
			NpcActionSelect,
			EquipBonus,
			Num,
		};
		/// <summary>
		/// One load request per resource type; every entry must be done before phase 1 goes on.
		/// </summary>
		private	SysResourceRequest[]	requests_			= null;
		private SimUIQuestDeckSelect 	questDeckSelect_  	= null;
		private SimUIButton				questButtonOK_		= null;
		private SimUIButton 			questButtonEquip_	= null;
		private SimUIButton				buttonGearBonus_	= null;
		private SimJsonPlayerData 		helper_				= null;

		private SimUIButton				buttonAiType_		= null;		// NPC アクション選択起動ボタン
		private SimJsonQuestData		questData_			= null;     // クエスト情報

		/// <summary>
		/// Listed in the same order as ResourceType.
		/// </summary>
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestDeckSelect.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimCellQuestDeck.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestButtonOK.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubEquip.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimNpcActionSelect.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimBtnEquipBonus.prefab",
		};

		/// <summary>
		/// The quest and helper data are kept until cmdCreate and Setup pass them to the deck
		/// selector.
		/// </summary>
		public SimQuestDeckSelectView(SimJsonQuestData questData, SimJsonPlayerData helper)
		{
			this.questData_	= questData;
			this.helper_	= helper;
		}

		public SimUIButton questButtonOK{
			get { return questButtonOK_;}
		}
		public SimUIButton questButtonEquip{
			get { return questButtonEquip_;}
		}
		/// <summary>
		/// Reads through to the deck selector, so this needs cmdCreate to have finished.
		/// </summary>
		public int deckId{
			get{return questDeckSelect_.deckId;}
		}

		public SimUIQuestDeckSelect questDeckSelect {
			get { return this.questDeckSelect_; }
		}

		public SimUIButton buttonAiType {
			get { return this.buttonAiType_; }
		}

		public SimUIButton buttonGearBonus {
			get {return this.buttonGearBonus_; }
		}

		public void SetupQuestLimitation( SimJsonQuestQualifyData jsonData )
		{
			questDeckSelect_.SetupQuestLimitation( jsonData );
		}

		/// <summary>
		/// Sets up the selector again with the same cell prefab, helper and quest, using the loads
		/// kept in requests_.
		/// </summary>
		public void Setup()
		{
			questDeckSelect_.Setup( this.requests_[(int)ResourceType.CellQuestDeck].prefab, this.helper_, this.questData_ );
		}


		public override void cmdCreate()
		{
			switch(this.phase)
			{
			case 0:
				// リソース読み込みリクエスト
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				// Loads are only started here; phase 1 checks for completion.
				for(int i = 0; i < (int)ResourceType.Num; i++)
					requests_[i] = SysResourceLoader.Load( ResourceNames[i],SysResourceLoadType.Async );
				++this.phase;
				break;
			case 1:
				// 画像、テクスチャ、Prefabが読み込み終了したか調べ、終了してたら
				// Panel に貼りつける
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					// Returning without advancing keeps phase 1, so the check repeats until every
					// load is done.
					if(!requests_[i].isDone)
						return;
				}

				// ResourceNames[0] : TypeIdQuestDeckSelect
				questDeckSelect_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale, requests_[(int)ResourceType.QuestDeckSelect].prefab).GetComponent<SimUIQuestDeckSelect>();
				questDeckSelect_.transform.SetLocalPositionY(-30f);
				// The wrapper checks cbLocked at call time, so handlers added after creation still
				// receive the flag.
				questDeckSelect_.cbLocked += flag => {
					if(this.cbLocked != null) {
						this.cbLocked( flag );
					}
				};

				var questBaseData = SimBaseDataUtil.GetBaseData(this.questData_);
				// Shown only when the quest has base data that does not set noGearBonus.
				this.questDeckSelect_.showGearCategoryBonus = (questBaseData != null && !questBaseData.noGearBonus);

				questDeckSelect_.Setup( this.requests_[(int)ResourceType.CellQuestDeck].prefab, this.helper_, this.questData_ );

				// ResourceNames[2] : TypeIdButtonOK
				questButtonOK_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale, requests_[(int)ResourceType.QuestButtonOK].prefab).GetComponent<SimUIButton>();
				questButtonOK_.transform.SetLocalPositionY(-30f);

				buttonGearBonus_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale, requests_[(int)ResourceType.EquipBonus].prefab).GetComponent<SimUIButton>();
				// Stays hidden and disabled until its owner turns it on.
				this.buttonGearBonus_.isEnable = false;
				this.buttonGearBonus_.isDisplay = false;

				// ResourceNames[3] : TypeIdButtonEquip
				questButtonEquip_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubEquip].prefab).GetComponent<SimUIButton>();

				// NPC アクション選択ボタン作成
				buttonAiType_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.NpcActionSelect].prefab).GetComponent<SimUIButton>();
				// Centre-anchored and moved to the right of the panel centre.
				buttonAiType_.transform.SetLocalPositionX(470f);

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
			// Clearing each field after destroying it makes a release from both cmdRelease and
			// OnDestroy skip work that is already done.
			if(questDeckSelect_ != null)
			{
				UnityEngine.Object.Destroy(questDeckSelect_.gameObject);
				questDeckSelect_ = null;
			}
			// NPC アクション選択起動ボタン
			if (this.buttonAiType_ != null)
			{
				UnityEngine.Object.Destroy(this.buttonAiType_.gameObject);
				this.buttonAiType_ = null;
			}

			if (this.buttonGearBonus_ != null)
			{
				UnityEngine.Object.Destroy(this.buttonGearBonus_.gameObject);
				this.buttonGearBonus_ = null;
			}
		}
	}
}
