/*
 * Connection states that RpgSpLogin.state reports; Error is -1, and the rest count up from 0.
 */
using UnityEngine;

namespace Rpg
{
    //--
    //-- ログイン時のステータス
    //--
    public enum RpgSpLoginState
    {
        Error = -1,
        None,
        Connecting,
        SelectLobby,
        SelectRoom,
        InRoom,
        Logout,
    }
}
