/*
 * Wraps a CRI Mana movie controller assigned in the Unity inspector, so simulation UI code can
 * start a movie by path, stop it and read its playback status.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUISofdecMovie : MonoBehaviour
    {
        [SerializeField]
        CriManaPlayer _manaPlayer;
        [SerializeField]
        CriManaMovieController _manaController;
        //----------------------------------------
        // 再生 
        //----------------------------------------
        public void Play(string filename)
        {
            // The path is assigned before Play so that this call uses the new file.
            _manaController.moviePath = filename;

            _manaController.Play();
        }

        //----------------------------------------
        // 停止 
        //----------------------------------------
        public void Stop()
        {
            _manaController.Stop();
        }

        //----------------------------------------
        // 再生ステータス
        //----------------------------------------
        public CriMana.Player.Status GetStatus()
        {
            // Status comes from the controller's underlying player object, not from the controller
            // itself.
            return _manaController.player.status;
        }
    }
}
