using DRAROTEC;

public class TestSysDownloader: SysCommandExecuter {
  SysDownloadRequest request_;

  public TestSysDownloader() { }
  public void cmdEntry () {
    // Downloads a known file whose expected hash is correct and should finish.
    switch (this.phase) {
    case 0:
      // 標準
      request_ = SysDownloadManager.StartDownload("http://assets.example/DownloadFiles/CriAssets/0a96d56365b06599ce53aabf6a917029/SE_Sim.acb",
			"c:/SE_Sim.acb",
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
  /// Passes a wrong hash, so the checksum check should produce an error.
  /// </summary>
  public void cmdHashNotMatch(){
    switch( this.phase ){
    case 0:
      // 標準
      request_ = SysDownloadManager.StartDownload("http://assets.example/DownloadFiles/CriAssets/0a96d56365b06599ce53aabf6a917029/SE_Sim.acb",
			"c:/SE_Sim.acb",
                                                  false, "00000");
      this.phase++;
      break;
    case 1:
      if( request_.isDone ){
        Done();
      }else if( !string.IsNullOrEmpty(request_.error) ){
        Done(request_.error);
      }
      break;
    }
  }
}
