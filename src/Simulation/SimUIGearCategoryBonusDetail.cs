/*
 * A dialog that lists bonus rows in four blocks (total, main, sub1, sub2) and runs its own open,
 * input and close loop. Setup stores the data and clones the title and cell templates into the
 * scroll view. Start is a coroutine: it keeps the dialog at zero scale until Setup has run, plays
 * the open animation, then waits for OK, Escape or the web button. OK and Escape close the dialog
 * and set isDone, which the owning sequence polls. The web button opens a web view and, once that
 * closes, re-arms the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGearCategoryBonusDetail : MonoBehaviour
	{
		[SerializeField]
		private GameObject _prefabTitle = null;

		[SerializeField]
		private GameObject _prefabCell = null;

		[SerializeField]
		private UIScrollView _scrollView = null;

		[SerializeField]
		private SimUIScrollView _uiScrollView = null;

		[SerializeField]
		private SimUIButton _buttonOK = null;

		[SerializeField]
		private SimUIButton _buttonWeb = null;

		[SerializeField]
		private Animation _animation = null;

		[SerializeField]
		private float _heightTitle = 0.0f;

		[SerializeField]
		private float _heightCell = 0.0f;

		[SerializeField]
		private float _spaceBlock = 0.0f;

		private bool setup_ = false;

		private SimJsonGearCategoryBonus jsonData_ = null;

		private SimUIMonsterSkillSet[] skillSets_ = null;

		public bool isDone { get; private set; }

		private int numSkill_;
		private int maxSkill_;

		public void Setup( SimJsonGearCategoryBonus jsonData )
		{
			jsonData_ = jsonData;
			if ( SysDebug.VerifyNotNull( jsonData_ ) == false ) { return; }
			createCells_();
			_uiScrollView.ResetPosition( true );
			// Scrolling stays off until Start's addCallback turns it on after the open animation.
			_scrollView.enableScroll = false;

			setup_ = true;
		}
		
		private void createCells_()
		{
			// The first title goes where the title template sits, and each block continues from
			// where the previous one ended.
			var positionCell = _prefabTitle.transform.localPosition;
			positionCell = createBlock_( positionCell, SimUIGearCategoryBonusTitle.TitleType.Total, jsonData_.total );
			positionCell = createBlock_( positionCell, SimUIGearCategoryBonusTitle.TitleType.Main, jsonData_.main );
			positionCell = createBlock_( positionCell, SimUIGearCategoryBonusTitle.TitleType.Sub1, jsonData_.sub1 );
			positionCell = createBlock_( positionCell, SimUIGearCategoryBonusTitle.TitleType.Sub2, jsonData_.sub2 );

			// The templates are hidden only after all clones are made, since createBlock_
			// instantiates from them.
			_prefabTitle.SetActive( false );
			_prefabCell.SetActive( false );
		}

		/// <summary>
		/// Returns the position for the next block. Example: with heightTitle -40, heightCell -30,
		/// spaceBlock -10 and two cells from y 0, the title sits at 0, the cells at -40 and -70,
		/// and the result is -110.
		/// </summary>
		private Vector3 createBlock_( Vector3 position, SimUIGearCategoryBonusTitle.TitleType titleType, SimJsonGearCategoryBonusData[] bonusData )
		{
			var obj = _prefabTitle.InstantiateAsChild( _scrollView.transform, position );
			var script = obj.GetComponent<SimUIGearCategoryBonusTitle>();
			script.Setup( titleType );
			position.y += _heightTitle;

			for ( int i = 0; i < bonusData.Length; i++ )
			{
				obj = _prefabCell.InstantiateAsChild( _scrollView.transform, position );
				var tableCell = obj.GetComponent<SimUIGearCategoryBonusCell>();
				tableCell.Setup( bonusData[i] );

				position.y += _heightCell;
			}

			position.y += _spaceBlock;

			return position;
		}

		// Use this for initialization
		public IEnumerator Start()
		{
			// Zero scale keeps the dialog invisible until OpenDialog restores it.
			transform.localScale = Vector3.zero;

			_scrollView.enableScroll = false;

			while ( setup_ == false ) { yield return null; }

			yield return StartCoroutine( OpenDialog() );

			int response = 0;
			// Clearing both handlers makes any further press during the close or the web view do
			// nothing.
			var removeCallback = new System.Action( () => {
				_buttonOK.onPressOn = null;
				_buttonWeb.onPressOn = null;
				_scrollView.enableScroll = false;
			} );
			var addCallback = new System.Action( () => {
				_buttonOK.onPressOn = new System.Action<int>( (_) => { 
					response = 1; 
					removeCallback();
				} );
				_buttonWeb.onPressOn = new System.Action<int>( (_) => {
					response = 2;
					removeCallback();
				} );
				_scrollView.enableScroll = true;
			} );

			while ( true )
			{
				response = 0;
				addCallback();
				while ( response == 0 )
				{
					// Escape acts like OK.
					if ( Input.GetKeyDown( KeyCode.Escape ) )
					{
						response = 1;
						removeCallback();
					}
					else
					{
						yield return null;
					}
				}

				switch( response )
				{
				case 1: // OK
					yield return StartCoroutine( CloseDialog() );
					isDone = true;
					yield break;

				case 2: // WEB
					var webData = SimBaseDataUtil.GetWebBaseData( 57 );
					if ( webData == null )
					{
						SysDebug.LogError( "URLが未設定です" );
						webData = new SimJsonWebBaseData() { id = 57, url = "https://www.yahoo.co.jp", openType = 2, title = "ダミー" };
					}
					var dialog = new SimSeqWebViewDialog( webData.title, webData.url, WebViewSize.Dialog );
					// Waits until the web view's request is done; the outer loop then resets
					// response and adds the callbacks again.
					while ( dialog.request.isDone == false ) { yield return null; }
					break;
				}
			}
		}

		private IEnumerator OpenDialog()
		{
			// Scale is restored before the forward animation plays; CloseDialog plays the same
			// clip in reverse.
			transform.localScale = Vector3.one;

			var activeAnimation = ActiveAnimation.Play( _animation, "common_window_01", AnimationOrTween.Direction.Forward );
			while ( activeAnimation.isPlaying ) { yield return null; }
		}

		private IEnumerator CloseDialog()
		{
			var activeAnimation = ActiveAnimation.Play( _animation, "common_window_01", AnimationOrTween.Direction.Reverse );
			while ( activeAnimation.isPlaying ) { yield return null; }
		}
	}
}
