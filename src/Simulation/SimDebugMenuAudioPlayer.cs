/*
 * Builds a debug window that plays or stops BGM and sound effects by name. Each text field writes
 * into a local variable that the button lambdas close over, so a button always acts on the name
 * typed last.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimDebugMenuAudioPlayer : SysSingletonBase<SimDebugMenuAudioPlayer>
    {
        public static SysDebugMenuWindow CreateDebugMenu()
        {
            var window = new SysDebugMenuWindow();

            // Both names start empty; pressing play before typing passes an empty name to the
            // player.
            string bgmName = string.Empty;
            string seName = string.Empty;

            window.AddText("BGM名", info => bgmName = info.stringValue, string.Empty);
            window.AddButton("BGM再生", info => SysAudioPlayer.PlayBGM(bgmName));
            window.AddButton("BGM停止", info => SysAudioPlayer.StopBGM());

            window.AddText("SE名", info => seName = info.stringValue, string.Empty);
            window.AddButton("SE再生", info => SysAudioPlayer.PlaySE(seName));
            // Stops every sound effect at once, unlike the single-name play button above.
            window.AddButton("SE全停止", info => SysAudioPlayer.StopAllSEWithoutReleaseTime());


            return window;
        }
    }
}
