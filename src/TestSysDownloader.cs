using DRAROTEC;

public class TestSysDownloader: SysCommandExecuter {
  SysDownloadRequest request_;

  public TestSysDownloader() { }
  /// <summary>The test file on the build setting's download server (this machine's stand-in).</summary>
  static string srcPath_ {
    get {
      if (SysBuildSetting.instance == null) SysBuildSettingUtil.LoadBuildSetting();
      return SysFileUtil.PathCombine(SysBuildSetting.downloadServer, "DownloadFiles/CriAssets/0a96d56365b06599ce53aabf6a917029/SE_Sim.acb");
    }
  }
  static string targetPath_ { get { return SysFileUtil.PathCombine(UnityEngine.Application.persistentDataPath, "SE_Sim.acb"); } }
  public void cmdEntry () {
    // Downloads a known file whose expected hash is correct and should finish.
    switch (this.phase) {
    case 0:
      // 標準
      request_ = SysDownloadManager.StartDownload(srcPath_,
			targetPath_,
                                                  false, "0a96d56365b06599ce53aabf6a917029");
      this.phase++;
      break;
    case 1:
      if (request_.isDone) {
        Done ();
      } else if (!string.IsNullOrEmpty(request_.error)) {
        Done(request_.error);
      }
      break;
    }
  }
  /// <summary>
  /// Passes a wrong hash and downloads the file again compressed, so that its checksum is checked and gives an error.
  /// </summary>
  public void cmdHashNotMatch(){
    switch( this.phase ){
    case 0:
      // 標準
      request_ = SysDownloadManager.StartDownload(srcPath_,
			targetPath_,
                                                  true, "00000", string.Empty, true);
      this.phase++;
      break;
    case 1:
      if( !string.IsNullOrEmpty(request_.error) ){
        Done();
      }else if( request_.isDone ){
        Done("Expected a hash mismatch error");
      }
      break;
    }
  }
}
