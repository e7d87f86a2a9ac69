/*
 * Loads the guild search panel and guild setup dialog prefabs, creates both once every load has
 * finished, and shows or hides the dialog with its animation on request. The dialog starts hidden.
 * release_ destroys both objects and unloads the assets, whether it is reached through cmdRelease
 * or through destruction.
 */
using DRAROTEC;

namespace Simulation {
  public class SimGuildSearchView : SimPanelView {

    private enum ResourceType { SimGuildSearch, SimGuildSetupDialog,
      Num }
    
    /// <summary>
    /// Paths must stay in ResourceType order, because requests_ is indexed by that enum and Num
    /// gives the count.
    /// </summary>
    private string[] ResourceNames = new string[]{
      "Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildSearch.prefab",
      "Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildSetupDialog.prefab"
    };
    private SysResourceRequest[] requests_;
    private SimUIGuildSearch guildSearch_;
    private SimUIGuildSetupDialog setupDialog_;
    public SimUIGuildSearch guildSearch { get { return guildSearch_; } }
    public SimUIGuildSetupDialog setupDialog { get { return setupDialog_; } }

    public override void cmdCreate() {
      switch(phase) {
      case 0:
        requests_ = new SysResourceRequest[(int)ResourceType.Num];
        for(int i=0;i<(int)ResourceType.Num;++i) {
          requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
        }
        ++phase;
        break;
      case 1:
        for(int i=0;i<(int)ResourceType.Num;++i) {
          // Returns until every load has finished, so both prefabs exist before anything is
          // created.
          if(!requests_[i].isDone){
            return;
          }
        }
        guildSearch_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,
          requests_[(int)ResourceType.SimGuildSearch].prefab).GetComponent<SimUIGuildSearch>();
        // The dialog goes on the dialog panel rather than this view's panel, and stays hidden
        // after SetupInit until cmdDialogDisply shows it.
        setupDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog,SysUIAnchorType.Center,
          requests_[(int)ResourceType.SimGuildSetupDialog].prefab).GetComponent<SimUIGuildSetupDialog>();
        setupDialog_.SetupInit();
        setupDialog_.gameObject.SetActive(false);
        ++phase;
        break;
      case 2:
        ++phase;
        break;
      case 3:
        Done();
        break;
      }
    }
    public override void cmdShow() {
      SelfCommand(base.cmdShow,args);
      Done();
    }

    public override void cmdRelease() { release_(); Done(); }
    protected override void OnDestroy() { release_(); base.OnDestroy(); }
    /// <summary>
    /// The null checks make a second call, e.g. OnDestroy after cmdRelease, do nothing.
    /// </summary>
    protected void release_() {
      if(guildSearch_ != null) {
        UnityEngine.Object.Destroy(guildSearch_.gameObject);
        guildSearch_ = null;
      }
      if(setupDialog_ != null) {
        UnityEngine.Object.Destroy(setupDialog_.gameObject);
        setupDialog_ = null;
      }
      if(requests_ != null) {
        for(int i=0;i<(int)ResourceType.Num;++i) { requests_[i].UnloadAsset(); }
        requests_ = null;
      }
    }

    public void cmdDialogDisply() {
      switch(phase) {
      case 0:
        // An args[0] value from 2 to 6 picks the dialog type; any other value skips Setup, but the
        // dialog is still updated with args[1] and shown.
        switch((int)args[0]){
        case 2:setupDialog_.Setup(SimGuildSetupDialogType.Policy, true);break;
        case 3:setupDialog_.Setup(SimGuildSetupDialogType.Join, true);break;
        case 4:setupDialog_.Setup(SimGuildSetupDialogType.Scale, true);break;
        case 5:setupDialog_.Setup(SimGuildSetupDialogType.Level, true);break;
        case 6:setupDialog_.Setup(SimGuildSetupDialogType.Rank, true);break;
        }
        setupDialog_.ButtonUpDate((int)args[1]);
        SysUIUtil.PlayForward(setupDialog_.anim);
        setupDialog_.gameObject.SetActive(true);
        ++phase;
        break;
      case 1:
        // The command finishes only once the opening animation has stopped.
        if(setupDialog_.anim.isPlaying) { return; }
        Done();
        break;
      }
    }

    public void cmdDialogEnd() {
      switch(phase) {
      case 0:
        // The dialog is hidden only after the reverse animation has finished.
        SysUIUtil.PlayReverse(setupDialog_.anim);
        ++phase;
        break;
      case 1:
        if(setupDialog_.anim.isPlaying) { return; }//終了するまで待つ
        setupDialog_.gameObject.SetActive(false);
        Done();
        break;
      }
    }
  }
}
