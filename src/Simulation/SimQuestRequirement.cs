/*
 * Keeps quest requirement settings as static accessors over SysUserSaveData, with each property or
 * Get/Set pair reading and writing one named key. Booleans are stored as 1 or 0, and any nonzero
 * value reads back as true. The flags choice and sustain_choice are plain static properties held
 * only in memory. Save passes straight through to SysUserSaveData.Save.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestRequirement
	{
		public const int DefaultId = 1;		//!< デフォルトID
		public static readonly Color32 colorKick = new Color32( 255, 76, 76, 255 );	//!< 禁止色
		public static readonly Color32 colorNormal = new Color32( 255, 245, 116, 255 );	//!< 通常色

		public static int selectedId
		{
			// Falls back to DefaultId (1) when nothing has been stored.
			get { return SysUserSaveData.GetInt( "SimQuestRequirement_SelectedId", DefaultId ); }
			set { SysUserSaveData.SetInt( "SimQuestRequirement_SelectedId", value ); }
		}
		public static string comment
		{
			get { return SysUserSaveData.GetString("SimQuestRequirement_Comment", string.Empty); }
			set { SysUserSaveData.SetString("SimQuestRequirement_Comment", value); }
		}
		public static bool check
		{
			get { return SysUserSaveData.GetInt("SimQuestRequirement_Check", 0) == 0 ? false : true; }
			set { SysUserSaveData.SetInt("SimQuestRequirement_Check", value ? 1 : 0); }
		}
		public static bool continueLimited
		{
			get { return SysUserSaveData.GetInt("SimQuestRequirement_ContinueLimited", 0) == 0 ? false : true; }
			set { SysUserSaveData.SetInt("SimQuestRequirement_ContinueLimited", value ? 1 : 0); }
		}

		public static bool autoDisable
		{
			get { return ( SysUserSaveData.GetInt("SimQuestRequirement_AutoDisable", 0) == 0 ) ? false : true; }
			set { SysUserSaveData.SetInt("SimQuestRequirement_AutoDisable", value ? 1 : 0); }
		}

		public static bool multiBonus
		{
			// Unlike the flags above, this one defaults to 1, so multiBonus reads true until it is
			// set to false.
			get { return ( SysUserSaveData.GetInt("SimQuestRequirement_MultiBonus", 1) == 0 ) ? false : true; }
			set { SysUserSaveData.SetInt("SimQuestRequirement_MultiBonus", value ? 1 : 0); }
		}
		
		public static bool GetRequirementChoice( int id )
		{
			// The id goes into the key template, so each requirement id keeps its own flag; an id
			// that was never set reads as true because the default is 1.
			return ( SysUserSaveData.GetInt( "SimQuestRequirement_Choice_{0}".FormatString( id ), 1 ) == 0 ) ? false : true;
		}
		
		public static void SetRequirementChoice( int id, bool flag )
		{
			SysUserSaveData.SetInt( "SimQuestRequirement_Choice_{0}".FormatString( id ), flag ? 1 : 0 );
		}

		public static bool GetCategoryChoice( int id )
		{
			// Category flags are also stored per id and read as true when unset.
			return ( SysUserSaveData.GetInt( "SimQuestRequirement_Category_{0}".FormatString( id ), 1 ) == 0 ) ? false : true;
		}
		
		public static void SetCategoryChoice( int id, bool flag )
		{
			SysUserSaveData.SetInt( "SimQuestRequirement_Category_{0}".FormatString( id ), flag ? 1 : 0 );
		}

		public static bool GetLockedExclude()
		{
			// The stored key includes "Get"; the setter uses the same key, so both strings must
			// change together or reads would miss the written values.
			return ( SysUserSaveData.GetInt( "SimQuestRequirement_GetLockedExclude", 0 ) == 0 ) ? false : true;
		}
		
		public static void SetLockedExclude( bool flag )
		{
			SysUserSaveData.SetInt( "SimQuestRequirement_GetLockedExclude", flag ? 1 : 0 );
		}

		public static bool GetAutoExclude()
		{
			return ( SysUserSaveData.GetInt( "SimQuestRequirement_GetAutoExclude", 0 ) == 0 ) ? false : true;
		}
		
		public static void SetAutoExclude( bool flag )
		{
			SysUserSaveData.SetInt( "SimQuestRequirement_GetAutoExclude", flag ? 1 : 0 );
		}

		public static bool GetContinueLimitExclude()
		{
			return ( SysUserSaveData.GetInt( "SimQuestRequirement_GetContinueLimitExclude", 0 ) == 0 ) ? false : true;
		}
		
		public static void SetContinueLimitExclude( bool flag )
		{
			SysUserSaveData.SetInt( "SimQuestRequirement_GetContinueLimitExclude", flag ? 1 : 0 );
		}

		/// <summary>
		/// Held only in static memory, not in SysUserSaveData.
		/// </summary>
		public static bool choice { get; set; }	//!< 項目の選択をしたか
		public static bool sustain_choice { get; set; }	//!< 項目の選択状況が残っているか
		
		public static void Save()
		{
			// セーブ
			SysUserSaveData.Save();
		}
	}
}
