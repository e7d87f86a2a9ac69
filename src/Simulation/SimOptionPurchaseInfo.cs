/*
 * Shows paid and free gear counts as labels, each number followed by the localized "item_count_ko"
 * text; for example, 12 becomes "12" plus that text.
 */
namespace Simulation {
    using DRAROTEC;
    using UnityEngine;

    public class SimOptionPurchaseInfo : MonoBehaviour {

        [SerializeField]
        UILabel _paidGear;
        [SerializeField]
        UILabel _freeGear;

        public void setPaidGear(int num)
        {
            _paidGear.text =  num.ToString()+ DRAROTEC.SysTextData.GetText ("item_count_ko");
        }

        public void setFreeGear(int num)
        {   
            _freeGear.text =  num.ToString()+ DRAROTEC.SysTextData.GetText ("item_count_ko");
        }

    }
}
