/*
 * Lays out one ability-search category as a titled grid of buttons cloned from a template button.
 * Setup takes the column and row steps from two marker transforms placed relative to the template,
 * positions one clone for each data entry, records the block height for the caller, and then hides
 * the template.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソート能力検索ボタンリスト

	public class SimUISortAbilitySearch : MonoBehaviour
	{
		//===============================================================================================================
		// コンポーネント

		[SerializeField]	private			UILabel							_labelTitle					= null;
		[SerializeField]	private			SimUISortAbilitySearchButton	_prefabButton				= null;
		[SerializeField]	private			Transform						_buttonNext					= null;
		[SerializeField]	private			Transform						_buttonNextLine				= null;
		/// <summary>
		/// Columns per row. It must be non-zero, since Setup divides by it.
		/// </summary>
		[SerializeField]	private			int								_numButtonInLine			= 0;
		[SerializeField]	private			float							_step						= 0;

		//===============================================================================================================
		// メンバ

		int								numButton_                  = 0;
		int								numButtonLine_				= 0;
		float							height_;

		SimUISortAbilitySearchButton[]	buttons_;

		//===============================================================================================================
		// プロパティ

		public	float							height{ get{ return height_; } }

		public	SimUISortAbilitySearchButton[]	buttons{ get{ return buttons_; } }

		//===============================================================================================================
		// メソッド

		public	void	Setup( int abilityType, SimJsonAbilitySearchData[] jsonDatas )
		{
			// 文字設定
			_labelTitle.text = SysTextData.GetText( "sort_search_category_{0}".FormatString(abilityType));

			numButton_     = jsonDatas.Length;
			// Rounds up: 7 buttons at 3 per line gives (7 + 2) / 3 = 3 lines.
			numButtonLine_ = (numButton_ + _numButtonInLine - 1) / _numButtonInLine;

			Vector3	pos = _prefabButton.button.transform.localPosition;
			// The offsets from the template to the two markers give one column step and one row
			// step.
			Vector3	vx  = _buttonNext    .localPosition - pos;
			Vector3	vy  = _buttonNextLine.localPosition - pos;

			// Height grows by vy.y for each line, so its sign follows the y of the row step.
			height_ = _step + (numButtonLine_ * vy.y);
			buttons_ = new SimUISortAbilitySearchButton[ numButton_ ];

			for( int i = 0; i < numButton_; i ++ )
			{
				// With 3 per line, i = 4 gives column 1 and row 1.
				int		ix = i % _numButtonInLine;
				int		iy = i / _numButtonInLine;

				Vector3	v = pos + ( vx * ix ) + ( vy * iy );

				// Clones take the template's parent and scale.
				GameObject goButton				= _prefabButton.gameObject.InstantiateAsChild( _prefabButton.transform.parent , v , Quaternion.identity , _prefabButton.transform.localScale );
				SimUISortAbilitySearchButton button = goButton.GetComponent<SimUISortAbilitySearchButton>();

				button.Setup( jsonDatas[ i ] );

				buttons_[ i ] = button;
			}

			// The template is hidden after cloning, so only the data-driven buttons show.
			_prefabButton.gameObject.SetActive( false );
		}
	}
}
