/*
 * Shows owned-versus-maximum counts as "n/max". Setup first writes the equipment list length back
 * into userParam.gear and refreshes the shared user UI before building the text, so the count
 * shown always matches the loaded list. Example: 37 items and gearMax 100 give "37/100". The
 * Monpedia overloads show a monster count over either the total in the base data or a given
 * maximum.
 */
using UnityEngine;
using DRAROTEC; //※必須

namespace Simulation
{
	//==================================================================================================//
	// 所持数表示
	//==================================================================================================//
	public class SimUIIventory : MonoBehaviour
	{
		//==================================================================================================//
		//  public
		//==================================================================================================//
		//-----------------------------------------------------//
		// プロパティ
		//-----------------------------------------------------//
		public UILabel		numberLabel{
			get	{return(_numberLabel);}
			set	{_numberLabel = value;}
		}

		//-----------------------------------------------------//
		// パブリックメソッド
		//-----------------------------------------------------//
		public void Setup()
		{
			SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;
			SimUserParamUtil.ApplyToUI();
			_numberLabel.text = SimParamManager.jsonHome.userParam.gear.ToString() + "/" + 
				SimParamManager.jsonHome.userParam.gearMax.ToString();
		}

		public void SetupMonpedia(int getMonNum)
		{
			// The maximum is the number of monster entries in the base data, not a collected
			// total.
			_numberLabel.text = getMonNum.ToString() + "/" + SimParamManager.jsonGameBaseData.monster.Length.ToString();
		}

        public void SetupMonpedia(int getMonNum,int MaxNum)
		{
            _numberLabel.text = getMonNum.ToString() + "/" + MaxNum.ToString();
		}
        //==================================================================================================//
        //  private
        //==================================================================================================//
        [SerializeField]private UILabel				_numberLabel;
	}

}
