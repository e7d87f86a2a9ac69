/*
 * Holds one sort and filter setting: the rule to sort by, its order, the attribute and item
 * filters, free search text and the chosen ability-search entries. IsSelected reports whether any
 * of these narrows the list, and UpdateSearchWords turns the text and ability ids into word arrays
 * for matching.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソート情報２

	public class SimSortInfo
	{
		// ソートの条件（このルールを最初に比較する）

		public	SimSortRule				sortRule		  = SimSortRule.GetOrder;

		// ソートの属性（このルールのフィルタリング（複数設定可））

		public	SimSortAttribute		sortAttributes	  = SimSortAttribute.All;

		// ソートの出力順（昇順・降順）

		public	SimSortOrder			sortOrder;

		// カテゴリー（可変の表示カテゴリー（能力、依頼、タブ名））

		public	SimSortOccasion			occasion;

		// ソートアイテムタイプ

		public	SimSortItem				sortItems		  = SimSortItem.All;

		// ダイアログのタブ（現在のタブの状態（能力検索））

		public	int						selectedTab;

		// ダイアログのタブ（開いているタブの状態（能力検索））

		public	int						dialogTab;

		// 検索　文字列
		public	string					searchText		  = string.Empty;

		// 検索ことば
		public	string[]				searchWords;
		/// <summary>
		/// Both word arrays stay null until UpdateSearchWords fills them.
		/// </summary>
		public	string[]				searchWordsCategory;

		// 能力検索タブによる検索
		public	List<int>				abilitySearch	  = new List<int>();

		// 能力検索カテゴリーによる検索
		public	List<int>				abilitySearchCategory = new List<int>();

		//===============================================================================================================
		// メソッド

		public bool	IsSelected()
		{
			// フィルタリング
			//   - ツリー検索
			//   - 属性
			//   - 検索語句による絞込み

			if( (sortAttributes    & SimSortAttribute.Checked) != SimSortAttribute.Checked )		{ return true; }

			// As with the attribute test above, this is true when at least one bit of the Checked
			// mask is cleared. A filter with every checked bit set does not count as narrowing.
			if( (sortItems         & SimSortItem     .Checked) != SimSortItem     .Checked )       { return true; }

			// Whitespace-only text does not count. searchText must be non-null, since Trim is
			// called on it.
			if( !searchText.Trim().IsNullOrEmpty() )												{ return true; }

			if( abilitySearch.Count             >  0 )												{ return true; }

			if( abilitySearchCategory.Count     >  0 )												{ return true; }

			// False means the default view: all checked flags set, no text and no ability picks.
			return false;
		}

		/// <summary>
		/// Text is split on commas, ASCII spaces and full-width spaces, then trimmed, and empty
		/// entries are dropped, so "fire, ice" gives fire and ice. Ability ids without search data
		/// are skipped.
		/// </summary>
		public void	UpdateSearchWords()
		{
			// 検索文字を分割
			var userWords = searchText.Split( new []{ ',' , ' ' , '　' } ).Select( p => p.Trim() ).Where( p => !p.IsNullOrEmpty() );

			// タブからく検索文字を入手
			var abilityWords = abilitySearch.Select( p => SimBaseDataUtil.GetAbilitySearchData( p ) ).Where( p => p != null ).Select ( p => p.text );

			// カテゴリからく検索文字を入手
			var abilityWordsCategory = abilitySearchCategory.Select( p => SimBaseDataUtil.GetAbilitySearchData( p ) ).Where( p => p != null ).Select ( p => p.text );

			// User words and tab ability texts go into one array, and category texts go into a
			// separate one.
			searchWords         = userWords.Concat( abilityWords ).ToArray();
			searchWordsCategory = abilityWordsCategory.ToArray();
		}
	}
}
