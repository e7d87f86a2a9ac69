/*
 * Stores SimSortInfo settings in user save data, with one set of keys for each SimSortOccasion.
 * Each key is the occasion name plus a field suffix, and the private helpers append _storage02 for
 * ints or _storage02_str for strings before calling SysUserSaveData. Every Save overload writes
 * its fields and then commits, while the Load overloads only read. The full Save and Load pair
 * round-trips a whole SimSortInfo. The smaller overloads write or read subsets of the same keys,
 * so a partial save leaves the other stored fields as they were.
 */
using UnityEngine;
using System;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソートメモライズ
	public class SimSortMemorize
	{
		//===============================================================================================================
		// メンバ

		public static void	Save( SimSortInfo sortInfo )
		{
			// The occasion forms the key prefix. dialogTab and the word arrays are not stored.
			string occasionStr = sortInfo.occasion.ToString();

			SetInt(    occasionStr + "_sort_rule"		, (int)sortInfo.sortRule );
			SetInt(    occasionStr + "_sort_attribute"	, (int)sortInfo.sortAttributes );
			SetInt(    occasionStr + "_sort_item2"		, (int)sortInfo.sortItems );
			SetInt(    occasionStr + "_sort_order"		, (int)sortInfo.sortOrder );
			SetInt(    occasionStr + "_sort_tab"		, sortInfo.selectedTab );
			SetString( occasionStr + "_sort_searchText"	, sortInfo.searchText );
			// Ability lists are stored as comma-joined text, so [3, 7] is saved as "3,7".
			SetString( occasionStr + "_sort_abilitySearch"			, string.Join( "," , sortInfo.abilitySearch.Select( p => p.ToString() ).ToArray() ) );
			SetString( occasionStr + "_sort_abilitySearchCategory"	, string.Join( "," , sortInfo.abilitySearchCategory.Select( p => p.ToString() ).ToArray() ) );
			Save();
		}

		/// <summary>
		/// Starts from a new SimSortInfo, so each missing key falls back to its default, such as
		/// rule GetOrder and attributes All.
		/// </summary>
		public static SimSortInfo	Load( SimSortOccasion occasion )
		{
			SimSortInfo sortInfo = new SimSortInfo();
			string occasionStr = occasion.ToString();

			sortInfo.occasion       = occasion;
			sortInfo.sortRule       = (SimSortRule)GetInt( occasionStr + "_sort_rule"		, (int)sortInfo.sortRule );
			sortInfo.sortAttributes = (SimSortAttribute)GetInt( occasionStr + "_sort_attribute"	, (int)sortInfo.sortAttributes );
			sortInfo.sortItems		= (SimSortItem)GetInt( occasionStr + "_sort_item2"			, (int)sortInfo.sortItems );
			sortInfo.sortOrder      = (SimSortOrder)GetInt( occasionStr + "_sort_order"		, (int)sortInfo.sortOrder );
			sortInfo.selectedTab    = GetInt(    occasionStr + "_sort_tab"		, sortInfo.selectedTab );
			sortInfo.searchText     = GetString( occasionStr + "_sort_searchText"	, sortInfo.searchText );
			// An absent or empty string splits into one empty entry, which the filter drops,
			// giving an empty list. "3,7" gives [3, 7].
			sortInfo.abilitySearch  = GetString( occasionStr + "_sort_abilitySearch", string.Empty ).Split( new[]{ ',' } ).Where( p => !p.IsNullOrEmpty() ).Select( p => int.Parse( p ) ).ToList();
			sortInfo.abilitySearchCategory = GetString( occasionStr + "_sort_abilitySearchCategory", string.Empty ).Split( new[]{ ',' } ).Where( p => !p.IsNullOrEmpty() ).Select( p => int.Parse( p ) ).ToList();
			return sortInfo;
		}

		// ソートオブジェクトダイアログ（ソートルール）
		public static void	Save( SimSortOccasion occasion, SimSortRule rule, SimSortAttribute attribute = SimSortAttribute.All, SimSortOrder sortOrder = SimSortOrder.Decending, int selectedTab = 0, string searchText = "" )
		{
			// Writes rule, attribute, order, tab and text, but not items or ability lists, which
			// keep any value stored earlier.
			SetInt(    occasion.ToString() + "_sort_rule"		, (int)rule );
			SetInt(    occasion.ToString() + "_sort_attribute"	, (int)attribute );
			SetInt(    occasion.ToString() + "_sort_order"   	, (int)sortOrder );
			SetInt(    occasion.ToString() + "_sort_tab"   		, selectedTab );
			SetString( occasion.ToString() + "_sort_searchText"	, searchText );
			Save();
		}

		// 種別ソート（主に取り込み時にか使用）
		public static void	Save( SimSortOccasion occasion, SimSortItem sortItem )
		{
			// Only the item key is written.
			SetInt(    occasion.ToString() + "_sort_item2", (int)sortItem );
			Save();
		}

		// ソートダイアログ（ルールと順序のみ）
		public static void	Save( SimSortOccasion occasion, SimSortRule sortRule, SimSortOrder sortOrder )
		{
			SetInt(    occasion.ToString() + "_sort_rule"   , (int)sortRule );
			SetInt(    occasion.ToString() + "_sort_order"  , (int)sortOrder );
			Save();
		}

		public static void	Load( SimSortOccasion occasion, ref SimSortRule rule )
		{
			// The value passed in is the fallback and is kept when nothing is stored.
			rule = (SimSortRule)GetInt( occasion.ToString() + "_sort_rule"		, (int)rule );
		}

		// 取り込み画面に使用
		public static void	Load( SimSortOccasion occasion, ref SimSortRule rule, ref SimSortAttribute attribute )
		{
			rule = (SimSortRule)GetInt( occasion.ToString() + "_sort_rule"		, (int)rule );
			attribute = (SimSortAttribute)GetInt( occasion.ToString() + "_sort_attribute"	, (int)attribute );

			// An attribute lacking the FirstBreed bit, whether stored or passed in, gains both
			// Breed and FirstBreed, so the result always has FirstBreed set.
			if(	 (attribute &  SimSortAttribute.FirstBreed) == 0 ) { attribute |= SimSortAttribute.Breed | SimSortAttribute.FirstBreed; }
		}

		public static void	Load( SimSortOccasion occasion, ref SimSortRule rule, ref SimSortAttribute attribute, ref SimSortOrder sortOrder )
		{
			rule      = (SimSortRule)GetInt( occasion.ToString() + "_sort_rule"		, (int)rule );
			attribute = (SimSortAttribute)GetInt( occasion.ToString() + "_sort_attribute"	, (int)attribute );
			sortOrder = (SimSortOrder)GetInt( occasion.ToString() + "_sort_order"		, (int)sortOrder );

			if(	 (attribute &  SimSortAttribute.FirstBreed) == 0 ) { attribute |= SimSortAttribute.Breed | SimSortAttribute.FirstBreed; }
		}

		public static void	Load( SimSortOccasion occasion, ref SimSortRule rule, ref SimSortAttribute attribute, ref SimSortOrder sortOrder, ref string searchText )
		{
			rule       = (SimSortRule)GetInt( occasion.ToString() + "_sort_rule"		, (int)rule );
			attribute  = (SimSortAttribute)GetInt( occasion.ToString() + "_sort_attribute"	, (int)attribute );
			sortOrder  = (SimSortOrder)GetInt( occasion.ToString() + "_sort_order"		, (int)sortOrder );
			// Unlike the other fields, the text falls back to an empty string rather than the
			// value passed in.
			searchText = GetString( occasion.ToString() + "_sort_searchText"	, string.Empty );

			if(	 (attribute &  SimSortAttribute.FirstBreed) == 0 ) { attribute |= SimSortAttribute.Breed | SimSortAttribute.FirstBreed; }
		}

		public static void	Load( SimSortOccasion occasion, ref SimSortItem sortItem, ref SimSortRule sortRule, ref SimSortOrder sortOrder )
		{
			// Reads the keys written by the item-only Save and the rule-and-order Save.
			sortItem  = (SimSortItem)   GetInt( occasion.ToString() + "_sort_item2"		, (int)sortItem );
			sortRule  = (SimSortRule)   GetInt( occasion.ToString() + "_sort_rule"		, (int)sortRule );
			sortOrder = (SimSortOrder)  GetInt( occasion.ToString() + "_sort_order"		, (int)sortOrder );
		}

		//===============================================================================================================
		// 内部

		private static void		SetInt( string key , int value )
		{
			// For example, the key X_sort_rule is stored as X_sort_rule_storage02.
			SysUserSaveData.SetInt(key     + "_storage02", value );
		}
		private static int		GetInt( string key , int defValue )
		{
			return SysUserSaveData.GetInt(key + "_storage02", defValue );
		}

		private static void		SetString( string key , string value )
		{
			// Strings use a separate suffix, so an int and a string with the same base key do not
			// collide.
			SysUserSaveData.SetString( key + "_storage02_str", value );
		}
		private static string	GetString( string key , string defValue )
		{
			return SysUserSaveData.GetString( key + "_storage02_str", defValue );
		}

		private static void		Save()
		{
			// Commits pending writes. Each Save overload calls this once at the end.
			SysUserSaveData.Save();
		}
	}
}
