/*
 * Persistent singleton for achievements on Google Play Games through Unity's Social API. On waking
 * it activates the platform and tries a silent sign-in; a successful sign-in, silent or from Auth
 * or ShowAchievementUI, loads the achievement list. ReportAchievements unlocks the given IDs that
 * the cached list does not show as complete and then reloads the list, refusing while a load is
 * pending. IsAchievementBusy is raised when a load starts and lowered when its callback fills
 * Achievements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using DRAROTEC;
using GooglePlayGames;


public class SocialPlatformManager : SysSingletonBase<SocialPlatformManager>
{

	#region 変数

	private List<IAchievement> m_Achievements = null;		//!< 実績情報

	#endregion

	#region プロパティ

	/// 利用可能か

	public bool IsAvailable
	{
		get 
		{
			// Only Android and iOS players count as available; the editor and desktop players do
			// not.
			return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
		}
	}
	
	/// 認証済みか
	public bool IsAuthenticated
	{
		get 
		{
			return Social.localUser.authenticated;
		}
	}

	/// 実績情報
	public List< IAchievement > Achievements
	{
		get
		{
			return m_Achievements;
		}
		set
		{
			m_Achievements = value;
		}
	}

	/// 実績情報読み込み中か
	public bool IsAchievementBusy { get; set; }

	#endregion

	#region MonoBehaviourイベント

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();

		// サインイン
		PlayGamesPlatform.Activate() ;  

		// Activate above makes Play Games the Social platform, so later Social calls go through
		// it; the true argument asks for a silent sign-in, and failure is only logged.
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			if (success) {
				AppDebug.Log("PlayGamesPlatform: Authentication successful(Silent)");
				
				LoadAchievements();	// 実績取得
			} else {
				AppDebug.Log("PlayGamesPlatform: Failed to authenticate(Silent)");
				}
			}, true);
	}

	protected override void OnSingletonDestroy()
	{
	}

	#endregion

	#region クラスメソッド

	/// ログイン
	public void Auth()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				AppDebug.Log("SocialPlatformManager: Authentication successful.");
				LoadAchievements();	// 実績取得
			} else {
				AppDebug.Log("SocialPlatformManager: Failed to authenticate");
				}
			});		
	}	

	/// 実績報告
	public bool ReportAchievements( string[] achivementIDArray )
	{
		AppDebug.Log( "ReportAchievements:" );

		// Returns false without reporting when unavailable, signed out or while a load is pending,
		// and true otherwise, even when every ID was already complete.
		if( IsAvailable && IsAuthenticated )
		{
			if (IsAchievementBusy != false) {
				return false;
			}

			Boolean anyNewAchievement = false;

			foreach( string achievementID in achivementIDArray )
			{
				AppDebug.Log("unlocking " + achievementID);
				
				var ach = FindAchievementByID( achievementID );
				// An ID missing from the cached list, including when no list has loaded yet, is
				// reported as well.
				if( ach == null || ach.completed == false )
				{

					// Reports 100 percent progress, which unlocks the achievement; the success
					// flag is ignored.
					Social.ReportProgress( achievementID, 100.0f, (bool success)=>{
					});
					anyNewAchievement = true;
				}
			}

			// The reload refreshes the cache and makes further reports return false until its
			// callback runs.
			if( anyNewAchievement )
			{
				// このままだと、実績取得まで時間がかかるため、毎回アンロックしてしまう。
				LoadAchievements();				
			}
			return true;
		}		
		
		return false;
	}
	
	/// 実績UI表示
	public void ShowAchievementUI()
	{
		AppDebug.Log( "ShowAchievementUI:IsAvailable=" + IsAvailable + ",IsAuthenticated=" + IsAuthenticated );

		// The inner check adds only IsAvailable, so an authenticated user on another platform gets
		// no UI.
		if( IsAuthenticated )
		{
			if( IsAvailable && IsAuthenticated )
			{
				Social.ShowAchievementsUI();
			}
		}
		else if( IsAvailable )
		{
			// 認証処理をしていないとシンプルに失敗する。
			Social.localUser.Authenticate( (bool success)=>{
				// The list load is only started here, so the UI opens before the new list arrives.
				if( success )
				{
					AppDebug.Log("SocialPlatformManager: Authentication successful.");
					LoadAchievements();	// 実績取得
					Social.ShowAchievementsUI();
				}
				else
				{
					AppDebug.Log("SocialPlatformManager: Failed to authenticate");
				}
			});

		}
	}

	/// 現在解除している実績一覧
	public string[] GetCompleteAchievements()
	{
		// The cache stays null until a load has finished, giving an empty result.
		if( Achievements == null )
		{
			return new string[0]{};
		}

		var achList = Achievements.FindAll( (IAchievement i)=>{ return i.completed; } );

		if( achList == null || achList.Count == 0 )
		{
			return new string[0]{};
		}
		// Returns the IDs of completed achievements in list order.
		return achList.ConvertAll( ( IAchievement ach ) =>{ return ach.id; } ).ToArray();
	}

	public void ResetAchievements()
	{
	}

	/// サインアウト	
	public void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();		
	}
	
	#endregion
	
	#region privateメソッド

	/// 実績情報の読み込み
	void LoadAchievements()
	{
		AppDebug.Log( "LoadAchievements:" );

		// Set before the request so ReportAchievements refuses calls until the callback below
		// clears it; if the callback never runs, the flag stays set.
		IsAchievementBusy = true;

		Social.LoadAchievements( ( achievements )=>{

			// Replaces the whole cache with a new list built from the returned achievements.
			Achievements = new List<IAchievement>( achievements );

			IsAchievementBusy = false;
			AppDebug.Log( "LoadAchievements finished");
		});
	}

	/// 実績検索
	IAchievement FindAchievementByID( string id )
	{
		// Stays null when no list is loaded or the ID is absent.
		IAchievement achievement = null;

		if( Achievements != null)
		{
			achievement = Achievements.Find( (IAchievement i)=>{ return i.id == id; } );
		}

		return achievement;	
	}
	#endregion
}
