using UnityEngine;
using Rpg;

namespace Rpg
{
    //--
    //-- ログイン管理クラス(シングルトン)
    //--
    public class RpgSpLogin : SysSingletonBase<RpgSpLogin>
    {

    }
}
