/*
 * Sort and filter dialog that edits a SimSortInfo through buttons and a search field, raising
 * OnSortInfoChange after each user change. Setup keeps a reference to the caller's SimSortInfo,
 * assigns sort rules to buttons, builds one ability-search row per type found in the game data and
 * refreshes the check marks. BeginAcceptButtonPress wires every button handler and enables
 * Update's polling of Escape and the search text; EndAcceptButtonPress unwires them. The caller
 * watches isDone, which the OK button or Escape sets. Property setters and tab changes refresh the
 * visuals but do not raise the change event.
 */
using DRAROTEC;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
///////////////////////////////////////////////////////////
//
public class SimUISortDialog : MonoBehaviour
{
	/// <summary>
	/// Starts with an empty handler so raising the event with no subscribers does not throw.
	/// </summary>
	public event            Action<SimSortInfo> OnSortInfoChange = (p) => {};

	/// <summary>
	/// Setup replaces this with the caller's instance; handlers modify it in place, so the caller's
	/// object sees every change.
	/// </summary>
	private SimSortInfo     sortInfo_ = new SimSortInfo();                          //!< ソート情報のインスタンス
	/// <summary>
	/// Set by BeginAcceptButtonPress and cleared by EndAcceptButtonPress; Update does nothing while
	/// it is false.
	/// </summary>
	private bool isAccept_;                                                         //!< ユーザーの入力を受け付ける状態か
	/// <summary>
	/// Reset to false by BeginAcceptButtonPress; otherwise changed only through sortOrderFlag.
	/// </summary>
	private bool isSortOrder;                                                       //!< ソート順が変更されたかどうか
	private bool isSort;                                                            //!< ソート条件が変更されたか
	/// <summary>
	/// Empty until setupAbilitySearch_ runs, so the loops over it are harmless before then.
	/// </summary>
	private SimUISortAbilitySearch[]    abilitySearch_ = new SimUISortAbilitySearch[0];

	[SerializeField] private SimSortRuleInfo[]          	_buttonSort;            //!< ソートボタン
	[SerializeField] private SimSortAttributeInfo[]     	_buttonAttributes;      //!< 属性ボタン
	[SerializeField] private SimSortItemInfo[]          	_buttonItems;           //!< ソート項目ボタン
	[SerializeField] private SimUIButton                	_buttonOrder;           //!< ソート順切り替えボタン
	[SerializeField] private UILabel                    	_labelOrder;            //!< ソート順表示ラベル
	[SerializeField] private UIInput                    	_inputSearch;           //!< 検索文字入力
	[SerializeField] private SimUIButton                	_buttonReset;           //!< テキストリセットボタン
	[SerializeField] private SimUISortAbilitySearch        	_prefabAbilitySearch;   //!< アビリティ検索プレハブ
	[SerializeField] private GameObject                 	_goSearchOn;            //!< 検索中オブジェクト
	[SerializeField] private GameObject                 	_goSearchOff;           //!< 検索中じゃない状態オブジェクト
	[SerializeField] private SimUIButton                	_buttonOK;              //!< OK ボタン

	[SerializeField] private Animation                  	_anime;                 //!< アニメーション再生コンポーネント
	[SerializeField] private SimUIButton[]              	_tabs;                  //!< タブボタン
	[SerializeField] private GameObject[]               	_roots;                 //!< 表示切り替えオブジェクト
	[SerializeField] private UILabel                    	_labelSearch;           //!< 現在のアイテム／ユニット表示

	public bool				isDone { get; set; }							//!< 完了したかどうか
	public Animation		anime { get { return this._anime; } }			//!< アニメーションコンポーネント取得

	// icon gallery accept panel 用設定関数
	public void SetIconGalleryNum(SimUIIconGalleryNum iconGalleryNum)
	{
		// Shows selected over total, e.g. 3 of 20 gives "3/20".
		this._labelSearch.text = "{0}/{1}".FormatString(iconGalleryNum.selectedNum, iconGalleryNum.totalNum);
	}
	
	/// <summary>
	/// These setters refresh the check marks or label but, unlike the button handlers, never raise
	/// OnSortInfoChange.
	/// </summary>
	public SimSortRule			sortRule { get { return this.sortInfo_.sortRule; } set { this.sortInfo_.sortRule = value; this.updateSortRule_(); } }
	public SimSortAttribute		sortAttributes { get { return this.sortInfo_.sortAttributes; } set { this.sortInfo_.sortAttributes = value; this.updateAttributes_(); } }
	public SimSortItem			sortItems { get { return this.sortInfo_.sortItems; } set { this.sortInfo_.sortItems = value; this.updateItems_(); } }
	public SimSortOrder			sortOrder { get { return this.sortInfo_.sortOrder; } set { this.sortInfo_.sortOrder = value; this.updateSortOrder_(); } }
	/// <summary>
	/// Without an input field, reading gives an empty string and writing is ignored.
	/// </summary>
	public string				search { get { return null != this._inputSearch ? this._inputSearch.value : string.Empty; } set { if(null != this._inputSearch) { this._inputSearch.value = value; } } }
	public int					tabId { get { return this.sortInfo_.dialogTab; } set { this.sortInfo_.dialogTab = value; this.updateTab_(); } }
	public bool					sortOrderFlag { get {return isSortOrder; } set {isSortOrder = value;} }
	public bool					sortFlag { get { return isSort; } }
	
	/////////////////////////////////////////////////////////
	// セットアップ
	// param:
	//	sortInfo	表示すべきソート情報
	//	sortRules	ソート条件リスト (null の場合はデフォルトのものを使用)
	public void Setup(SimSortInfo sortInfo, SimSortRule[] sortRules)
	{
		// Keeps the caller's instance, not a copy.
		this.sortInfo_ = sortInfo;
		// Runs before updateSortInfo_ so the buttons carry their new rules before the checks are
		// compared against sortRule.
		this.setupSortInfo_(sortRules);
		this.updateSortInfo_();
		this.updateTab_();

		// 検索ワードの設定
		this.search = sortInfo.searchText;

		// アビリティボタンの設定
		this.setupAbilitySearch_();
	}

	/////////////////////////////////////////////////////////
	// セットアップ
	public void Setup()
	{
		// Keeps the current sortInfo_ and rule buttons; only the tab and ability rows are
		// refreshed.
		this.updateTab_();
		
		// アビリティボタンの設定
		this.setupAbilitySearch_();
	}

	/////////////////////////////////////////////////////////
	// ボタン押下開始
	public void BeginAcceptButtonPress()
	{
		this.isAccept_ = true;

		// ソートボタンを接続
		foreach(var x in this._buttonSort)
		{
			// The enum value is stored as buttonNo so one shared handler can cast it back, as
			// onPressSort does.
			x.button.buttonNo = (int)x.sortRule;
			x.button.onClick += onPressSort;
		}

		// 属性ボタンを接続
		foreach(var x in this._buttonAttributes)
		{
			x.button.buttonNo = (int)x.sortAttribute;
			x.button.onClick += onPressAttribute;
		}

		// ソート項目ボタンを接続
		foreach(var x in this._buttonItems)
		{
			x.button.buttonNo = (int)x.sortItem;
			x.button.onClick += onPressItem;
		}

		// ソート順切替ボタンを接続
		if(null != this._buttonOrder)
		{
			this._buttonOrder.onClick += onPressOrder;
		}

		// タブボタン
		for(int i = 0; i < this._tabs.Length; i++)
		{
			// The tab index is the buttonNo, and updateTab_ uses the same index into _roots.
			this._tabs[i].buttonNo = i;
			this._tabs[i].onClick += this.onPressTab;
		}

		// アビリティ検索ボタン
		foreach(var abilitySearch in this.abilitySearch_)
		{
			foreach(var buttonSearch in abilitySearch.buttons)
			{
				// Ability buttons carry the ability data id, which onPressAbilitySearch looks up.
				buttonSearch.button.buttonNo = buttonSearch.jsonData.id;
				buttonSearch.button.onClick += this.onPressAbilitySearch;
			}
		}
		// OK ボタン
		this._buttonOK.onClick += onPressOK;

		// リセットボタン
		if(null != this._buttonReset) {
			this._buttonReset.onClick += onPressReset;
		}

		// Cleared so a finish from an earlier session does not count.
		this.isDone = false;
		this.isSortOrder = false;
	}

	/////////////////////////////////////////////////////////
	// ボタン押下終了
	public void EndAcceptButtonPress()
	{
		// Removes the same delegates that BeginAcceptButtonPress added; Update stops polling once
		// this is false.
		this.isAccept_ = false;

		// ソートボタンを切断
		foreach(var x in this._buttonSort)
		{
			x.button.onClick -= onPressSort;
		}

		// 属性ボタンを切断
		foreach(var x in this._buttonAttributes)
		{
			x.button.onClick -= onPressAttribute;
		}

		// ソート項目ボタンを切断
		foreach(var x in this._buttonItems)
		{
			x.button.onClick -= onPressItem;
		}

		// ソート順切替ボタンを切断
		if(null != this._buttonOrder)
		{
			this._buttonOrder.onClick -= onPressOrder;
		}

		// タブボタン
		for(int i = 0; i < this._tabs.Length; i++)
		{
			this._tabs[i].onClick -= this.onPressTab;
		}

		// アビリティ検索ボタン
		foreach(var abilitySearch in this.abilitySearch_)
		{
			foreach(var buttonSearch in abilitySearch.buttons)
			{
				buttonSearch.button.onClick -= this.onPressAbilitySearch;
			}
		}

		// OK ボタンを切断
		this._buttonOK.onClick -= onPressOK;

		// リセットボタンを切断
		if(null != this._buttonReset) {
			this._buttonReset.onClick -= onPressReset;
		}
	}
	
	
	/////////////////////////////////////////////////////////
	// アビリティ検索のセットアップ
	public void setupAbilitySearch_()
	{
		// Rows are built from the abilitySearchData list in the game base data, grouped by each
		// entry's type.
		var jsonData = SimParamManager.jsonGameBaseData.abilitySearchData;

		// サーチタイプ
		//  0 未定義
		//  1 アイテム効果
		//  2 SEED効果
		//  3 アビリティカテゴリ
		//	4 ステータス
		//	5 詳細ドロップテーブルの進化形
		//  6 ドロップテーブル
		//  7 リーダースキル特殊効果
		//  8 リーダースキルキャラクエスト
		var types = new []
		{
			3,
			1,
			2,
			4,
			5,
			6,
			7,
			8,
		};
	
		// 存在しないタイプを除去
		types = types
			.Where((p) => { return jsonData.Any(q => q.type == p); })
			.ToArray();

		// ポインタをもつオブジェクトをもとに生成
		if(null != this._prefabAbilitySearch)
		{
			// Only types that have at least one data entry get a row, in the fixed order of the
			// types array.
			var list = new List<SimUISortAbilitySearch>();
			var height = 0.0f;
			foreach(var type in types)
			{
				// Each row is a copy of the template under the same parent, offset by the summed
				// heights of earlier rows, e.g. heights 40 and 60 put the third row at 100.
				var obj = this._prefabAbilitySearch.gameObject.InstantiateAsChild(this._prefabAbilitySearch.transform.parent, new Vector3(0, height, 0));
				var obj_component = obj.GetComponent<SimUISortAbilitySearch>();
				list.Add(obj_component);
				obj_component.Setup(type, jsonData.Where(p => p.type == type).ToArray());
				height += obj_component.height;
			}
			this.abilitySearch_ = list.ToArray();
			// The template is hidden so only the generated rows show.
			this._prefabAbilitySearch.gameObject.SetActive(false);
		}

		// 表示状態を更新
		this.updateAbilitySearch_();
	}
	
	/////////////////////////////////////////////////////////
	// ソート情報の初期化に必要なものを優先にする
	//  ソート順を設定
	//  ソートプロパティの設定
	//  検索ワードを設定
	public void setupSortInfo_(SimSortRule[] sortRules)
	{
		// When sortRules is null, the buttons keep their current rules and only the labels are
		// refreshed.
		if(null != sortRules)
		{
			var len = sortRules.Length;
			// Extra rules are dropped: with 8 rules and 6 buttons an error is logged and only the
			// first 6 are used.
			if(len > this._buttonSort.Length)
			{
				SysDebug.LogError("[SortDialog] Not Enough Button Length");
				len = this._buttonSort.Length;
			}
			
			for(int i = 0; i < len; ++i)
			{
				this._buttonSort[i].sortRule = sortRules[i];
				this._buttonSort[i].button.isDisplay = true;
			}
			
			// Buttons beyond the rule count are hidden.
			for(int i = len; i < this._buttonSort.Length; ++i)
			{
				this._buttonSort[i].button.isDisplay = false;
			}
		}
		
		foreach(var x in this._buttonSort)
		{
			if(null != x.label)
			{
				// The label key is "sort_" followed by the enum name of the button's rule.
				x.label.text = SysTextData.GetText("sort_" + x.sortRule.ToString());
			}
		}
	}
	
	/////////////////////////////////////////////////////////
	//
	void onPressSort(int buttonNo)
	{
		var sortRule = (SimSortRule)buttonNo;
		// Pressing the already selected rule changes nothing and raises no event.
		if(sortInfo_.sortRule != sortRule)
		{
			this.sortInfo_.sortRule = sortRule;
			this.updateSortRule_();
			
			// 変更通知
			this.OnSortInfoChange(this.sortInfo_);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void onPressAttribute(int buttonNo)
	{
		// Attributes are bit flags; pressing a button toggles its bits, e.g. pressing a set flag
		// clears it and pressing it again sets it.
		var sortAttributes = (SimSortAttribute)buttonNo;

		// X を選択
		if(0 == (this.sortInfo_.sortAttributes & sortAttributes))
		{
			this.sortInfo_.sortAttributes |= sortAttributes;
		}
		// X が選択されていた場合、選択を無効にする
		else
		{
			this.sortInfo_.sortAttributes &= ~sortAttributes;
		}

		this.updateAttributes_();
		
		// 変更通知
		this.OnSortInfoChange(this.sortInfo_);
	}

	/////////////////////////////////////////////////////////
	//
	void onPressItem(int buttonNo)
	{
		// Items are toggled the same way as attributes.
		var sortItems = (SimSortItem)buttonNo;

		// X を選択
		if(0 == (this.sortInfo_.sortItems & sortItems))
		{
			this.sortInfo_.sortItems |= sortItems;
		}
		// X が選択されていた場合、選択を無効にする
		else
		{
			this.sortInfo_.sortItems &= ~sortItems;
		}

		this.updateItems_();
		
		// 変更通知
		this.OnSortInfoChange(this.sortInfo_);
	}

	/////////////////////////////////////////////////////////
	//
	void onPressOrder(int buttonNo)
	{
		// Any value other than Ascending becomes Ascending.
		this.sortInfo_.sortOrder = (this.sortInfo_.sortOrder == SimSortOrder.Ascending) ? SimSortOrder.Decending : SimSortOrder.Ascending;
		this.updateSortOrder_();
		
		// 変更通知
		this.OnSortInfoChange(this.sortInfo_);
	}

	/////////////////////////////////////////////////////////
	//
	void onPressAbilitySearch(int buttonNo)
	{
		// Unknown ids are ignored without raising the event.
		var targetData =  SimParamManager.jsonGameBaseData.abilitySearchData.Find(p => { return p.id == buttonNo; });
		if(null == targetData) {
			return;
		}

		// Type 3 entries go into abilitySearchCategory, and all others into abilitySearch; the
		// chosen collection is modified in place.
		var abilitySearchTypes = targetData.type == 3 ? sortInfo_.abilitySearchCategory : sortInfo_.abilitySearch;
		
		// 入っているものならば削除する
		if(abilitySearchTypes.Contains(buttonNo))
		{
			abilitySearchTypes.Remove(buttonNo);
		}
		// 入っていないものならば追加する
		else
		{
			abilitySearchTypes.Add(buttonNo);
		}

		this.updateAbilitySearch_();

		// ソート情報の変更を通知
		this.OnSortInfoChange(this.sortInfo_);
	}
	
	/////////////////////////////////////////////////////////
	//
	void onPressOK(int buttonNo)
	{
		// Only raises the flag; the caller decides when to close the dialog.
		isDone = true;
	}

	/////////////////////////////////////////////////////////
	//
	void onPressTab(int buttonNo)
	{
		// A tab change updates the display but does not raise OnSortInfoChange.
		this.sortInfo_.dialogTab = buttonNo;
		this.updateTab_();
	}

	/////////////////////////////////////////////////////////
	//
	void onPressReset(int buttonNo)
	{
		this.search = string.Empty;

		// The field is always cleared, but the event fires only if the stored text was not already
		// empty.
		if(this.sortInfo_.searchText != string.Empty)
		{
			this.sortInfo_.searchText = string.Empty;

			// 変更通知
			this.OnSortInfoChange(this.sortInfo_);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void onInputChange()
	{
		// 入力が変化
		if(this.sortInfo_.searchText != this.search)
		{
			// Polled every frame from Update, so each edit in the field raises the event once the
			// text differs.
			this.sortInfo_.searchText = this.search;

			// 変更通知
			this.OnSortInfoChange(this.sortInfo_);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void Start()
	{
		// Registers the search field with SimTextUtil's fit callback once, when the component
		// starts.
		SimTextUtil.AddJustFitCallback(_inputSearch);
	}

	/////////////////////////////////////////////////////////
	//
	void Update()
	{
		// 入力を受け付けない状態なら何もしない
		if(!this.isAccept_) {
			return;
		}

		// OK
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape behaves like the OK button.
			this.onPressOK(1);
		}

		// The search text is compared against sortInfo_ each frame while input is accepted.
		this.onInputChange();
	}
	
	/////////////////////////////////////////////////////////
	//
	void updateSortInfo_()
	{
		this.updateSortRule_();
		this.updateAttributes_();
		this.updateItems_();
		this.updateSortOrder_();
	}
	
	/////////////////////////////////////////////////////////
	//
	void updateTab_()
	{
		// ボタン
		for(int i = 0; i < this._tabs.Length; i++)
		{
			// The current tab's button is disabled and the others enabled; an out-of-range
			// dialogTab leaves every tab enabled.
			this._tabs[i].isEnable = (i != sortInfo_.dialogTab);
		}

		// 表示オブジェクト
		for(int i = 0; i < this._roots.Length; i++)
		{
			// Only the root matching dialogTab is active; an out-of-range dialogTab hides them
			// all.
			this._roots[i].SetActive(i == sortInfo_.dialogTab);
		}
	}
	
	/////////////////////////////////////////////////////////
	//
	void updateSortRule_()
	{
		foreach(var x in this._buttonSort)
		{
			// Exactly the buttons whose rule equals the current rule show their check.
			x.check.SetActive(x.sortRule == sortInfo_.sortRule);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void updateAttributes_()
	{
		foreach(var x in this._buttonAttributes)
		{
			// A check shows when any of the button's bits overlap the selected attributes.
			x.check.SetActive((x.sortAttribute & sortInfo_.sortAttributes) != 0);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void updateItems_()
	{
		foreach(var x in this._buttonItems)
		{
			x.check.SetActive((x.sortItem & sortInfo_.sortItems) != 0);
		}
	}

	/////////////////////////////////////////////////////////
	//
	void updateSortOrder_()
	{
		if(null != this._labelOrder)
		{
			// Any other order value leaves the label unchanged.
			switch(sortInfo_.sortOrder)
			{
				case SimSortOrder.Ascending: this._labelOrder.text = SysTextData.GetText("sort_order_ascending"); break;
				case SimSortOrder.Decending: this._labelOrder.text = SysTextData.GetText("sort_order_decending"); break;
			}
		}
	}

	/////////////////////////////////////////////////////////
	//
	void updateAbilitySearch_()
	{
		bool isOn = false;

		foreach(var abilitySearch in abilitySearch_)
		{
			foreach(var buttonSearch in abilitySearch.buttons)
			{
				// A button is lit if its id is in either the ability list or the category list.
				buttonSearch.spriteOn = (sortInfo_.abilitySearch.Contains(buttonSearch.jsonData.id) || sortInfo_.abilitySearchCategory.Contains(buttonSearch.jsonData.id));
				// isOn ends true if any button is lit, and it drives the searching and
				// not-searching indicators.
				isOn = isOn || buttonSearch.spriteOn;
			}
		}

		// 検索中であると表示
		if(null != this._goSearchOn)
		{
			this._goSearchOn.SetActive(isOn);
		}

		// 検索していない状態であると表示
		if(null != this._goSearchOff)
		{
			this._goSearchOff.SetActive(!isOn);
		}
	}

	/////////////////////////////////////////////////////////
	//
	// ソートルール情報
	//
	[Serializable]
	class SimSortRuleInfo
	{
		public SimSortRule		sortRule;		//!< ソート情報
		public SimUIButton		button;			//!< ソートボタン
		public GameObject		check;			//!< 選択時のチェック
		public UILabel			label;			//!< 選択時に表示するテキスト
	}

	/////////////////////////////////////////////////////////
	//
	// 属性優先情報
	//
	[Serializable]
	class SimSortAttributeInfo
	{
		public SimUIButton			button;				//!< ボタン
		public GameObject			check;				//!< 選択時のチェック
		/// <summary>
		/// Defaults to All until assigned per button.
		/// </summary>
		public SimSortAttribute		sortAttribute = SimSortAttribute.All; //!< 属性情報
	}

	/////////////////////////////////////////////////////////
	//
	// ソート項目情報
	//
	[Serializable]
	class SimSortItemInfo
	{
		public SimUIButton			button;				//!< ボタン
		public GameObject			check;				//!< 選択時のチェック
		/// <summary>
		/// Defaults to All until assigned per button.
		/// </summary>
		public SimSortItem			sortItem = SimSortItem.All; //!< ソート項目
	}
}
}
