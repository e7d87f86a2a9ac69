/*
 * Builds the victory result screen: Create instantiates the root prefab, whose Awake instantiates
 * four sub-views through the panel manager, plays the victory track and leaves only the position
 * view visible. Callers place each hunter by rank with PlaceHunter, reveal title and detail with
 * ShowDetail, and toggle the hunter dialog with ShowDialog and HideDialog. Preload can run earlier
 * to load every prefab these views use, and OnDestroy removes the sub-views along with the root.
 */
using Rpg.Battle.Data;

using UnityEngine;

namespace Rpg.Battle
{
	public class ResultSuccessView : MonoBehaviour
	{
		/// <summary>
		/// Each view is null if its prefab lacks the component or after OnDestroy has run, which is
		/// why every method checks it first.
		/// </summary>
		private ResultSuccessPositionView positionView;
		private ResultSuccessTitleView titleView;
		private ResultSuccessDetailView detailView;
		private ResultSuccessDialogView dialogView;

		public ResultSuccessDetailView DetailView { get { return detailView; } }
		public ResultSuccessDialogView DialogView { get { return dialogView; } }

		private void Awake()
		{
			string path = BattleResources.CommonModelPath( "ResultSuccessPosition" );
			GameObject modelObj = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Center, BattleResources.GetPrefab( path ) );
			positionView = modelObj.GetComponent<ResultSuccessPositionView>();
			
			path = BattleResources.CommonModelPath( "ResultSuccessTitle" );
			modelObj = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Top, BattleResources.GetPrefab( path ) );
			// Title, detail and dialog start hidden until ShowDetail or ShowDialog activates them,
			// while the position view is visible from the start.
			modelObj.SetActive( false );
			titleView = modelObj.GetComponent<ResultSuccessTitleView>();

			path = BattleResources.CommonModelPath( "ResultSuccessDetail" );
			modelObj = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Bottom, BattleResources.GetPrefab( path ) );
			modelObj.SetActive( false );
			detailView = modelObj.GetComponent<ResultSuccessDetailView>();
			
			path = BattleResources.CommonModelPath( "ResultSuccessDialog" );
			modelObj = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, BattleResources.GetPrefab( path ) );
			modelObj.SetActive( false );
			dialogView = modelObj.GetComponent<ResultSuccessDialogView>();

			DRAROTEC.SysAudioPlayer.PlayBGM( "se_battle_victory01" );
		}
		
		private void OnDestroy()
		{
			// The sub-views were instantiated through the panel manager rather than as part of
			// this object, so they are destroyed explicitly, and the fields are cleared so that
			// later calls skip them.
			if ( positionView != null )
			{
				Destroy( positionView.gameObject );
				positionView = null;
			}
			if ( titleView != null )
			{
				Destroy( titleView.gameObject );
				titleView = null;
			}
			if ( detailView != null )
			{
				Destroy( detailView.gameObject );
				detailView = null;
			}
			if ( dialogView != null )
			{
				Destroy( dialogView.gameObject );
				dialogView = null;
			}			
		}

		/// <summary>
		/// Fills both places for a rank: the position view gets the hunter's view object, and the
		/// detail view gets the hunter itself.
		/// </summary>
		public void PlaceHunter( int rankId, Hunter hunter )
		{
			if ( positionView != null )
			{
				positionView.PlaceHunter( rankId, hunter.View );
			}
			if ( detailView != null )
			{
				detailView.UpdateRankInfo( rankId, hunter );
			}
		}

		public void ShowDetail()
		{
			if ( titleView != null )
			{
				titleView.gameObject.SetActive( true );
			}

			if ( detailView != null )
			{
				detailView.gameObject.SetActive( true );
			}
		}
		
		public void ShowDialog( Hunter[] hunter )
		{
			if ( dialogView != null )
			{
				dialogView.gameObject.SetActive( true );
				dialogView.ShowDialogCell();
				dialogView.SetHunterList( hunter );
			}
		}

		public void HideDialog()
		{
			if ( dialogView != null )
			{
				dialogView.gameObject.SetActive( false );
				dialogView.HideDialogCell();
			}
		}

		public static ResultSuccessView Create()
		{
			ResultSuccessView retObj = null;

			// Returns null when the root prefab cannot be loaded; otherwise Awake builds the
			// sub-views during instantiation.
			string path = BattleResources.CommonModelPath( "ResultSuccess" );
			GameObject resourceObj = BattleResources.GetPrefab( path );
			if ( resourceObj != null )
			{
				GameObject modelObj = Instantiate( resourceObj ) as GameObject;
				retObj = modelObj.GetComponent<ResultSuccessView>();
			}

			return retObj;
		}
		
		public static void Preload()
		{
			// Loads the four prefabs Awake uses plus the dialog cell and the detail indicator,
			// with the indicator taken from the UI model path rather than the common one.
			BattleResources.PreloadPrefab( BattleResources.CommonModelPath( "ResultSuccessPosition" ), true );
			BattleResources.PreloadPrefab( BattleResources.CommonModelPath( "ResultSuccessTitle" ), true );
			BattleResources.PreloadPrefab( BattleResources.CommonModelPath( "ResultSuccessDetail" ), true );
			BattleResources.PreloadPrefab( BattleResources.CommonModelPath( "ResultSuccessDialog" ), true );
			BattleResources.PreloadPrefab( BattleResources.CommonModelPath( "ResultSuccessDialogCell" ), true );
			BattleResources.PreloadPrefab( BattleResources.UIModelPath( "ResultSuccessDetailIndicator" ), true );
		}
	}
}
