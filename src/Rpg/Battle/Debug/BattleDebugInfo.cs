/*
 * Debug overlay that shows multiplayer network metrics on a UI label during battle. Create
 * instantiates the overlay prefab, links it to a BattleMaster and hides the label. From then on,
 * Update rebuilds the text each frame while the performance-meter debug flag is on. Destroy
 * removes the singleton's game object.
 */
using UnityEngine;
using System.Text;
using DRAROTEC;

namespace Rpg.Battle.Debug
{
public class BattleDebugInfo : SysSingletonBase<BattleDebugInfo>
{
    [SerializeField]
    private UILabel label;

    private BattleMaster battleMaster;
    private StringBuilder strBuf = new StringBuilder();

    /// <summary>
    /// The label is shown only when a battle master is linked and the flag is set. Otherwise it is
    /// hidden.
    /// </summary>
    private void Update()
    {
        var isShow = false;

        if (battleMaster != null && DRAROTEC.SysDebugFlag.GetFlag(DRAROTEC.SysDebugFlagType.SysPerformanceMeter)) {
            // Clearing the length reuses the builder's buffer each frame instead of allocating a
            // new one.
            this.strBuf.Length = 0;

            var negotia = this.battleMaster.Negotiator;
            if (negotia.IsMultiPlay) {
                // X8 prints the id as eight hex digits, so 255 becomes 000000FF.
                this.strBuf.AppendLine(string.Format("通信状況 : {0:X8}", negotia.UserSPID));
                if (negotia.IsHostPlayer) {
                    this.strBuf.AppendLine("この端末はホストです");
                }
                else {
                    this.strBuf.AppendLine("この端末はゲストです");
                }

                foreach (var metrics in negotia.MetricsList) {
                    // Prints one line per metrics entry with three-decimal times.
                    this.strBuf.AppendLine(string.Format("{0:X8} : Min {1:F3} : Max {2:F3} : Ave {3:F3}", metrics.userSpid, metrics.minTime, metrics.maxTime, metrics.aveTime));
                }
            }

            // In single play the text is empty but the label is still enabled.
            this.label.text = this.strBuf.ToString();
            isShow = true;
        }

        // Assigns enabled only when the value changes.
        if (this.label.enabled != isShow) {
            this.label.enabled = isShow;
        }
    }

    public static void Create(BattleMaster battleMaster)
    {
        if (battleMaster != null) {
            var debugObj = SysUIPanelManager.Instantiate2d(SysUIPanelId.Debug, SysUIAnchorType.TopLeft, SysResourceLoader.LoadImmediate("Assets/Battle Assets/Interfaces/Prefabs/BattleDebugInfo.prefab", false).prefab);
            var battleDebugInfo = debugObj.GetComponent<BattleDebugInfo>();
            battleDebugInfo.battleMaster = battleMaster;
            // Starts hidden until the first Update decides whether to show it.
            battleDebugInfo.label.enabled = false;
        }
    }

    public static void Destroy()
    {
        if (SysSingletonBase<BattleDebugInfo>.instance != null) {
            GameObject.Destroy(SysSingletonBase<BattleDebugInfo>.instance.gameObject);
        }
    }
}
}
