/*
 * Draws one cell of a wrapping degree list. The array overload of Setup keeps the whole data set
 * so that later WrapSetup calls, made as cells are reused, can find the entry for any list index.
 * The single-entry overload draws the degree, its condition text, the new icon and the progress
 * state.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションメニュー等のキャラクタ称号リストのアイテム。
	/// </summary>
	public class SimOptionHunterDegree : SimUICell
	{
        [SerializeField]
        UILabel msgText_;

		[SerializeField]
		private SimUIHunterDegree _degree;

        [SerializeField]
        SimUIButton button_;

        [SerializeField]
        UISprite newIcon_;

        [SerializeField]
        UISprite useIcon_;

        [SerializeField]
        UISprite darkCell_;

        [SerializeField]
        UILabel progressText_;

        /// <summary>
        /// WrapSetup reads this array, so the array overload of Setup has to run before the first
        /// WrapSetup.
        /// </summary>
        private SimJsonDegreeData[] degreeDatas_;

        public SimUIButton Button
        {
            get { return button_; }
        }

        public bool NewIconShow
        {
            set { newIcon_.enabled = value; }
        }

		public void Setup(SimJsonDegreeData[] degreeDatas, int cellNo, int listIndex)
		{
            degreeDatas_ = degreeDatas;
			this.listIndex = listIndex;

            Setup(degreeDatas[listIndex], cellNo, listIndex);
        }

        public void Setup(SimJsonDegreeData degreeData, int cellNo, int listIndex)
        {
            this.listIndex = listIndex;

            _degree.Setup(degreeData);
            msgText_.text = degreeData.condition.ToString();

            if (newIcon_ != null)
            {
                if (degreeData.isNew == true)
                {
                    newIcon_.enabled = true;
                }
                else
                {
                    newIcon_.enabled = false;
                }
            }

            //称号追加
            //　称号獲得条件を満たしているかチェック
            if( degreeData.progress < degreeData.progressBase )
            {
                // For example, progress 3 with base 5 takes this branch: the button is dimmed and
                // disabled, and the mission_progress text shows both numbers. Progress equal to or
                // above the base enables the button instead.
                button_.isEnable = false;
                button_.isDim = true;

                progressText_.enabled = true;
                progressText_.text = SysTextData.GetText("mission_progress", new object[] { degreeData.progress.ToString(), degreeData.progressBase.ToString() });
            }
            else
            {
                button_.isEnable = true;
                button_.isDim = false;

                progressText_.enabled = false;
            }
        }

        public override void WrapSetup(int cellNo, int listIndex)
        {
            base.WrapSetup(cellNo, listIndex);
            // List indexes past the end of the data hide the cell instead of drawing it; for
            // example, index 10 of a 10-entry array hides it.
            gameObject.SetActive(listIndex < degreeDatas_.Length);

            if (listIndex < degreeDatas_.Length)
            {
                Setup(degreeDatas_[listIndex], cellNo, listIndex);
            }
        }
    }

}
