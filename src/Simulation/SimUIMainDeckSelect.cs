using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Shows either a "main" marker or a button that makes this deck the main one, depending on
	/// whether the shown deck is the saved main deck.
	/// </summary>
	public class SimUIMainDeckSelect : MonoBehaviour
	{
		private int	mainDeckNum_;
		
		[SerializeField]
		private SimUIButton _buttonMain;
		
		[SerializeField]
		private GameObject _goMain;	        	    
		
		//==========================================================================
		/// <summary>
		/// Getter
		/// </summary>
		/// <description>
		/// Getter
		/// </description>
		//==========================================================================
		public GameObject goMain
		{
			get{ return _goMain; }
		}
		
		//==========================================================================
		/// <summary>
		/// Getter
		/// </summary>
		/// <description>
		/// Getter
		/// </description>
		//==========================================================================
		public SimUIButton buttonMain
		{
			get{ return _buttonMain; }
		}


		//==========================================================================
		/// <summary>
		/// デッキ番号と保存デッキを設定
		/// Setup deck number and save deck number
		/// </summary>
		//==========================================================================
		public void Setup( int mainNum, int nowDeckNo )
		{
			_goMain.SetActive( true );
        	_buttonMain.gameObject.SetActive( false );

        	mainDeckNum_ = mainNum;
			
			// The current deck number is compared with the saved one, and the saved value is left
			// unchanged.
			UpDate( nowDeckNo, false );
		}

		//==========================================================================
		/// <summary>
		/// デッキ番号と保存デッキを比較して、デッキ選択を自動更新
		/// Automatically update the deck selection
		/// comparing deck number and save deck number
		/// </summary>
		//==========================================================================
		public void UpDate( int mainNum, bool isUpdate = false )
		{
			if ( isUpdate || mainDeckNum_ == mainNum )
			{
				_goMain.SetActive( true );
	        	_buttonMain.gameObject.SetActive( false );        	
			}
			else
			{
				_goMain.SetActive( false );
	        	_buttonMain.gameObject.SetActive( true );        	
			}

			if ( isUpdate )
			{
				// The saved main deck moves only when asked, and the display above already
				// treats the new value as the main deck.
				mainDeckNum_ = mainNum;
			}
		}

	
	}
}
