/*
 * Drives a deck-selection panel for quests: one scrollable cell per saved deck, player slots for
 * the centered deck's hunters, a friend slot, and lock and comment indicators. Setup must run
 * first; it creates the cells once, refills them starting at the player's current deck, and forces
 * one display refresh. After that, Update polls the centered cell each frame and calls
 * updateDisplay_ when its deck id differs from deckId_, which doubles as the "already shown"
 * marker. The other update methods redraw parts of the panel after a deck is renamed, edited or
 * given new AI types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class  SimUIQuestDeckSelect : MonoBehaviour
	{
		/// <summary>
		/// Invoked by updateDisplay_ with true when any shown hunter has at least one gear in the
		/// quest's locked list.
		/// </summary>
		public Action<bool> cbLocked;

		[Serializable]
		private class DeckPlayer
		{
			public UILabel _labelTotalPower;
			public UILabel _labelHp;
			public UILabel _labelPower;
			public UISprite _spriteAiType;
			public UILabel _labelLock;
			public GameObject _goLock;

			/// <summary>
			/// Blanks the stat labels but shows the lock object with the quest_lock_hunter text.
			/// </summary>
			public void Clear()
			{
				if (_labelTotalPower != null)
					_labelTotalPower.text = string.Empty;
				if (_labelHp != null)
					_labelHp.text = string.Empty;
				if (_labelPower != null)
					_labelPower.text = string.Empty;
				if (_labelLock != null)
					_labelLock.text = SysTextData.GetText("quest_lock_hunter");
				if (_goLock != null) 
					_goLock.SetActive (true);
			}

			/// <summary>
			/// Returns the number of this hunter's gears that are locked, from 0 to 4.
			/// </summary>
			public int Setup(SimJsonPlayerData player, long[] lockGears = null)
			{
				return Setup(player.hunter, lockGears);
			}

			public int Setup(SimJsonHunterData hunter, long[] lockGears = null)
			{
				_labelTotalPower.text = hunter.totalPower.ToString();
				_labelHp.text = hunter.hp.ToString();
				_labelPower.text = hunter.power.ToString();
				// Standard and any unknown AI type share the same icon through the default case.
				switch (hunter.npcAiType) {		
				case (int)SimJsonDeckData.NpcType.Standard: 	
				default:	_spriteAiType.spriteName = "spr_icon_ai_type_03";	break;
				case (int)SimJsonDeckData.NpcType.Attack: 		_spriteAiType.spriteName = "spr_icon_ai_type_01";	break;
				case (int)SimJsonDeckData.NpcType.Support: 		_spriteAiType.spriteName = "spr_icon_ai_type_02";	break;

				}
				// Without a lock object the gear check is skipped and 0 is returned, so such a
				// slot never contributes to the deck's lock count.
				if (_goLock == null)
					return 0;
				if (lockGears == null) {
					_goLock.SetActive (false);
					return 0;
				}
				// Counts which of the four equipped pieces appear in lockGears; Contains is used,
				// so a repeated id in the array still adds only 1 per piece.
				var num = (System.Linq.Enumerable.Contains(lockGears, hunter.helmet.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.armor.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.gauntlet.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.weapon.uniqueId) ? 1 : 0);
				_goLock.SetActive (num > 0);
				_labelLock.text = SysTextData.GetText("tower_lock_hunter", num);
				return num;
			}

			/// <summary>
			/// Same as Setup but leaves the stat labels untouched, refreshing only the AI icon and
			/// lock state.
			/// </summary>
			public int SetupForChangeAI(SimJsonHunterData hunter, long[] lockGears = null)
			{
				switch (hunter.npcAiType) {		
				case (int)SimJsonDeckData.NpcType.Standard: 	
				default:	_spriteAiType.spriteName = "spr_icon_ai_type_03";	break;
				case (int)SimJsonDeckData.NpcType.Attack: 		_spriteAiType.spriteName = "spr_icon_ai_type_01";	break;
				case (int)SimJsonDeckData.NpcType.Support: 		_spriteAiType.spriteName = "spr_icon_ai_type_02";	break;

				}
				if (_goLock == null)
					return 0;
				if (lockGears == null) {
					_goLock.SetActive (false);
					return 0;
				}
				var num = (System.Linq.Enumerable.Contains(lockGears, hunter.helmet.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.armor.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.gauntlet.uniqueId) ? 1 : 0)
				+ (System.Linq.Enumerable.Contains(lockGears, hunter.weapon.uniqueId) ? 1 : 0);
				_goLock.SetActive (num > 0);
				_labelLock.text = SysTextData.GetText("tower_lock_hunter", num);
				return num;
			}
		}
			
		private List<SimUICellQuestDeck> cellDecks_ = new List<SimUICellQuestDeck>();
		/// <summary>
		/// Guards against creating the cells twice and blocks Scroll and Update until Setup has
		/// run.
		/// </summary>
		private bool setup_ = false;
		/// <summary>
		/// Id of the deck currently shown in the slots; Setup resets it to -1 so the next
		/// updateDisplay_ call is not skipped.
		/// </summary>
		private int deckId_;
		public int deckId {
			get { return deckId_; }
		}
		/// <summary>
		/// Kept so Start and Setup can reapply a comment assigned before the labels were ready.
		/// </summary>
		private string comment_;
		/// <summary>
		/// Sum of the per-slot lock counts from the last updateDisplay_ call.
		/// </summary>
		private int numLock_;

		private SimJsonQuestData questData_ = null;

		/// <summary>
		/// Locked gear ids from the quest passed to Setup; null when no quest was given, which
		/// hides every slot's lock.
		/// </summary>
		private long[] lockGear_;

		#region UI Variables

		[SerializeField] private DeckPlayer[] _players;

		[SerializeField] private DeckPlayer _friend;

		[SerializeField] private SysUILabelSetter _labelNumDeck;
		[SerializeField] private UILabel _labelCurrentNumDeck;
		[SerializeField] private Transform _trsPlayer;
		[SerializeField] private UIWrapContent _wrapContent;
		[SerializeField] private SimUIHunterModel _hunterFriend;
		[SerializeField] private UICenterOnChild _centerOnChild;

		[SerializeField] private SimUIButton _buttonLeft;
		public SimUIButton buttonLeft {
			get { return _buttonLeft; }
		}
		[SerializeField] private SimUIButton _buttonRight;
		public SimUIButton buttonRight {
			get { return _buttonRight; }
		}
		[SerializeField] private UIScrollView _scrollView;
		public UIScrollView scrollView {
			get { return _scrollView; }
		}

		[SerializeField] private SimUIQuestLimitation _questLimitation;
		public List<SimUICellQuestDeck> cellDecks {
			get { return cellDecks_; }
		}
		public void SetupQuestLimitation(SimJsonQuestQualifyData jsonData) {
			_questLimitation.Setup (jsonData);
		}

		[SerializeField] private SimUIButton _buttonChange1;
		public SimUIButton buttonChange1 {
			get{ return _buttonChange1; }
		}
		[SerializeField] private SimUIButton _buttonChange2;
		public SimUIButton buttonChange2 {
			get{ return _buttonChange2; }
		}

		[SerializeField] private GameObject _goComment;
		[SerializeField] private UILabel[] _labelComment;
		/// <summary>
		/// Write-only; an empty value hides the comment object, otherwise every comment label shows
		/// the text.
		/// </summary>
		public string comment { 
			set {
				comment_ = value;
				if (_goComment == null)
					return;
				if (value.IsNullOrEmpty ()) {
					_goComment.SetActive (false);
				} else {
					_goComment.SetActive (true);
					_labelComment.ForEach((p) =>
						{
							p.text = comment_;
						});
				}
			}
		}

		[SerializeField] private UILabel _labelUserName;
		[SerializeField] private UIInput _inputUserName;
		[SerializeField] private GameObject _objectUserName;
		public GameObject objectUserName {
			get { return _objectUserName; }
		}

		public UIInput inputUserName {
			get { return _inputUserName; }
		}

		[SerializeField] private GameObject _goLock;
		[SerializeField] private UILabel _labelLock;

		[SerializeField] private GameObject _gearCategoryBonus;
		public bool showGearCategoryBonus { get; set; }

		#endregion UI Variables

		#region Initialize
		private void Start() {
			comment = comment_;
			if (_inputUserName != null)
				SimTextUtil.AddJustFitCallback (_inputUserName);
		}

		[SerializeField] private UnityEngine.Camera _modelCamera;

		public void Setup(GameObject prefabCell, SimJsonPlayerData helper = null, SimJsonQuestData questData = null)
		{
			// Cleared on every call so a Setup without a quest does not keep the previous quest's
			// locks; questData_ however is kept.
			lockGear_ = null;
			if (questData != null) {
				lockGear_ = questData.lockGear;
				questData_ = questData;
			}

			// Cells are created once, one per deck known at that time; later calls only refill
			// them.
			if (!setup_) {
				for (var i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) 
				{
					//デッキのリストを作成
					var cellDeck = prefabCell.InstantiateAsChild(_trsPlayer).GetComponent<SimUICellQuestDeck>();
					cellDecks_.Add(cellDeck);
				}
			}
			// Fills cells starting from the active deck and wrapping, e.g. with 3 decks and deckNo
			// 2 the cells get decks 2, 3, 1. Because of this the cell index differs from the deck
			// index.
			int deckNo = SimParamManager.jsonHome.userParam.deckNo;
			for (var i = 0; i < SimParamManager.jsonDeckDatas.Length; i++)
			{
				//各セルにデータを反映
				cellDecks_[i].Setup(SimParamManager.jsonDeckDatas[deckNo - 1], _modelCamera);
				//現在使用しているデッキを先頭に
				++deckNo;
				if (SimParamManager.jsonDeckDatas.Length < deckNo) deckNo = 1;
			}
			// Resets the scroll position so the first cell, which holds the active deck, is in
			// view.
			_scrollView.transform.SetLocalPositionX(0f);
			_scrollView.panel.clipOffset = Vector2.zero;

			deckId_ = -1;
			updateDisplay_(SimParamManager.jsonDeckDatas[SimParamManager.jsonHome.userParam.deckNo - 1 ]);
			if (_hunterFriend != null && helper != null)
			{
				_hunterFriend.Setup(helper, SimHunterUtil.GetCullingLayerName (1), false, _modelCamera, SimUIHunterModel.RelicsEffectType.Normal);
				_friend.Setup(helper);
			}
			// Without a helper the friend slot is blanked; its 3D model is left as it was.
			if (helper == null)
			{
				_friend.Clear();
			}

			comment = comment_;
			setup_ = true;

			if (_objectUserName != null)
				_objectUserName.SetActive (false);
		}

		/// <summary>
		/// Centers the cell numScroll steps away from the centered one, wrapping both ways; e.g. 4
		/// cells, center at 0, numScroll -1 gives -1 % 4 = -1, raised to 3.
		/// </summary>
		public void Scroll(int numScroll) {
			if (!setup_)
				return;
			// Without a centered cell the count starts from index 0; if the centered cell is not
			// in the list the loop ends at Count, which the modulo wraps to 0.
			int tgtId = 0;
			var centerObj = _centerOnChild.centeredObject;
			if (centerObj != null) {
				var centerDeck = centerObj.GetComponent<SimUICellQuestDeck> ();
				if (centerDeck != null) {
					tgtId = 0;
					for (; tgtId < cellDecks_.Count; tgtId++) {
						if (cellDecks_ [tgtId] == centerDeck) {
							break;
						}
					}
				}
			}
			tgtId += numScroll;
			tgtId %= cellDecks_.Count;
			while (tgtId < 0)
				tgtId += cellDecks_.Count;
			while (tgtId >= cellDecks_.Count)
				tgtId -= cellDecks_.Count;
			_centerOnChild.CenterOn (cellDecks_ [tgtId].transform);
		}
		#endregion Initialize

		#region Release
		public void releaseData_()
		{
		}
		#endregion Release

		#region Update

		/// <summary>
		/// Polls the centered cell each frame and refreshes the panel only when its deck differs
		/// from the one shown.
		/// </summary>
		public void Update() {
			if (!setup_)
				return;
			var centerObj = _centerOnChild.centeredObject;
			if (centerObj == null)
				return;
			var centerDeck = centerObj.GetComponent<SimUICellQuestDeck> ();
			if (centerDeck == null)
				return;
			var deckData = centerDeck.deckData;
			if (deckData == null)
				return;
			if (deckId_ != deckData.deckId) {
				updateDisplay_ (deckData);
			}
		}

		/// <summary>
		/// Skips the work when the deck is already shown, so it is cheap to call each frame.
		/// </summary>
		public void updateDisplay_(SimJsonDeckData deckData)
		{
			if (deckData == null)
				return;
			if (deckId_ == deckData.deckId)
				return;

			deckId_ = deckData.deckId;
			var minNum = Math.Min(_players.Length, deckData.hunterData.Length);
			numLock_ = 0;
			// For a fixed-deck quest every slot is written, and slots beyond the deck's hunters
			// are cleared; otherwise only the first min(slots, hunters) slots are written and the
			// rest keep their previous content.
			if (questData_ != null && SimBaseDataUtil.GetBaseData(questData_) != null && SimBaseDataUtil.GetBaseData(questData_).fixedDeck)
			{
				for (var i = 0; i < _players.Length; i++)
				{
					if (deckData.hunterData.Length > i)
					{
						numLock_+=_players[i].Setup(deckData.hunterData[i], lockGear_);
					} else 
					{
						_players[i].Clear();
					}
					
				}
			}
			else
			{
				for (var i = 0; i < minNum; i++)
				{
					numLock_+=_players[i].Setup(deckData.hunterData[i], lockGear_);
				}
			}
			if (_goLock != null) {
				_goLock.SetActive (numLock_>0);
				_labelLock.text = SysTextData.GetText ("tower_lock_message");
			}
			if (cbLocked != null)
				cbLocked (numLock_ > 0);
			_labelCurrentNumDeck.text = deckData.name;
			// Shows the deck id with the total cell count as its two arguments.
			_labelNumDeck.SetArgs(deckId_.ToString(), cellDecks_.Count.ToString());
			if (_inputUserName != null) {
				_inputUserName.value = deckData.name;
				_labelUserName.text = deckData.name;
			}

			if (_gearCategoryBonus != null)
				_gearCategoryBonus.SetActive (deckData.gearCategoryBonus && showGearCategoryBonus);
		}

		/// <summary>
		/// Updates only the name; the input field is overwritten only when isInput is true.
		/// </summary>
		public void updateDeckName_(SimJsonDeckData deckData, bool isInput) {
			if (deckData == null)
				return;
			_labelCurrentNumDeck.text = deckData.name;
			if (_inputUserName != null && isInput) {
				_inputUserName.value = deckData.name;
				_labelUserName.text = deckData.name;
			}
		}

		/// <summary>
		/// Redraws the slots and the matching cell for an edited deck without the same-id skip;
		/// lock counts returned by the slots are not added into numLock_ here.
		/// </summary>
		public void changeDeckDisplay_(SimJsonDeckData deckData)
		{
			if (deckData == null)
				return;
			deckId_ = deckData.deckId;
			var minNum = Math.Min(_players.Length, deckData.hunterData.Length);
			for (var i = 0; i < minNum; i++)
			{
				_players[i].Setup(deckData.hunterData[i], lockGear_);
			}
			// Expects cellDecks_ to hold at least as many cells as there are decks, since it
			// indexes cells by the deck count.
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i)
			{
				if (cellDecks_[i].deckData.deckId == deckId_) {
					cellDecks_ [i].Setup(deckData, null);
					break;
				}
			}
			_labelCurrentNumDeck.text = deckData.name;
			_labelNumDeck.SetArgs(deckId_.ToString(), cellDecks_.Count.ToString());
			if (_inputUserName != null) {
				_inputUserName.value = deckData.name;
				_labelUserName.text = deckData.name;
			}
		}

		/// <summary>
		/// Matches cells by deck id rather than by index because Setup fills the cells in rotated
		/// order.
		/// </summary>
		public void updateDeckDisplay_()
		{
			for (var i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i)
			{
				foreach (var item in cellDecks_) {
					if (item.deckData.deckId == SimParamManager.jsonDeckDatas[i].deckId) {
						item.Setup (SimParamManager.jsonDeckDatas [i], _modelCamera);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes only the AI icons and locks, for when the decks' AI types change but stats do
		/// not.
		/// </summary>
		public void updateDeckAiType_(SimJsonDeckData deckData) {
			var minNum = Math.Min(_players.Length, deckData.hunterData.Length);
			for (var i = 0; i < minNum; i++)
			{
				_players[i].SetupForChangeAI(deckData.hunterData[i], lockGear_);
			}
		}
		#endregion Update
	}
}
