/*
 * Shows one ability-search choice: Setup keeps the search data entry and displays its title, and
 * spriteOn turns the on-state sprite on or off.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソート能力検索ボタン

	public class SimUISortAbilitySearchButton : MonoBehaviour
	{
		//===============================================================================================================
		// コンポーネント

		[SerializeField]	private			SimUIButton					_button						= null;
		[SerializeField]	private			UILabel						_label						= null;
		[SerializeField]	private			GameObject					_spriteOn					= null;

		//===============================================================================================================
		// メンバ

		SimJsonAbilitySearchData jsonData_;

		//===============================================================================================================
		// プロパティ

		public	SimUIButton					button                      { get{ return _button; } }

		/// <summary>
		/// Reads activeSelf, the object's own flag, so it reports the last value set even when a
		/// parent is inactive.
		/// </summary>
		public	bool						spriteOn					{ get{ return _spriteOn.activeSelf; } set{ _spriteOn.SetActive( value ); } }

		public	SimJsonAbilitySearchData	jsonData					{ get{ return jsonData_; } }

		//===============================================================================================================
		// メソッド

		public	void	Setup( SimJsonAbilitySearchData jsonData )
		{
			// jsonData must be non-null, since its title is read at once.
			jsonData_    = jsonData;
			_label.text  = jsonData.title;
		}
	}
}
