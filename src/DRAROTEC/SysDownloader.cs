/*
 * Downloads one file, optionally inflates it, and installs it under a name that carries its md5,
 * so a later run can skip files already on disk. The owner calls Update every frame. Update is a
 * phase machine that uses a CriFs install request, or WWW for jar:file URLs, to fill a .temp file.
 * That file is then either moved or handed to a SysFileDecodeTask on the thread pool, and the
 * result is finally renamed to the hashed name. Failures go through retry phases that report
 * through onErrorDownload and then wait for Retry. The request counter and the file map are static
 * and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
 
 
namespace DRAROTEC{
public class SysDownloader{
  /// <summary>
  /// The static numRequest_ is compared with this in createInstallRequest_. A sixth concurrent
  /// CriFs request is refused, and the downloader stays in phase 1 until a slot frees.
  /// </summary>
  const int MaxRequest = 5 /** 並列ダウンロード最大数 */;
  const uint MaxRetry = 4u  /** 最大リトライ回数 */;
  const float RetryWait = 2f  /** リトライ待ちの秒数 */;
  const float AccessTime = 999999  /** アクセスできない状態でタイムアウトとなる秒数 */;

  /// <summary>
  /// Negative phases lie outside the normal flow, which the halt check (phase_ &gt;= 0) relies on.
  /// CmdDispose is reached only by decrementing from CmdDownloadHalted at the end of phase 300.
  /// </summary>
  const int CmdDownloadHalted = -10;
  const int CmdDispose = -11;
  const int CmdRetry = 10;
  
  static Dictionary<string, string>  downloadFileInfo_;
  string  installPath_
    , targetPath_
    , hashedFileName_
    , filename_
    , crc_
    , md5_
    , installFileName_, targetFileName_, downloadFileName_ ;
  bool    decompress_
    , forceDownload_;

  CriFsInstallRequest reqInstall_;

  bool    isDone_;
  string  error_;
  string  error_msg_;
  bool    retry_;
  float   downloadTime_
    , decodeTime_
    , blockTime_
    , progress_
    , progress_decode_;
  SysCommandRequest  lastRequest_;
  uint retryCounter_;

  int phase_;
  bool haltRequest_;
  bool isDisposed_;
  WWW  www_;
  SysFileDecodeTask decodeTask_;
  static int numRequest_;

/*------------------------------------------------------------
  constructor

  	@param  installFileName    CriFS経由でアクセスするファイル名。
  	@param  targetFileName     ダウンロード後のファイル名。
  	@param  crc      チェック用のCRC。
  	@param  decompress  圧縮解凍する場合はtrue。
--------------------------------------------------------------*/
public SysDownloader(string installFileName, string targetFileName, bool decompress, string crc = "", string md5 = "", bool forceDownload = false){
  installFileName_ = installFileName;
  targetFileName_ = targetFileName;
  // The install chain ends at hashedFileName_; targetFileName_ and the .temp name are only
  // intermediate steps.
  hashedFileName_ = GetHashedFileName(targetFileName_, md5);
  filename_ = Path.GetFileName(installFileName);
  decompress_ = decompress;
  crc_ = crc;
  md5_ = md5;
  forceDownload_ = forceDownload;

  downloadFileName_ = targetFileName_ + ".temp";
}


/// <summary>
/// With decompression, download counts for 80% and decoding for 20%; e.g. download 1.0 and decode
/// 0.5 gives 0.8 + 0.1 = 0.9.
/// </summary>
public float  progress{ get{ return !decompress_ ? progress_ : progress_ * 0.8f + progress_decode_ * 0.2f; } }
public bool   isDone{ get{ return isDone_; } }
public string error{ get{ return error_; } }
/// <summary>
/// True only while a decode task exists, that is from phase 200 until phase 201 finishes, not
/// whenever decompress_ was requested.
/// </summary>
public bool    decompress { get { return decodeTask_ != null; } }
  
/*------------------------------------------------------------
  リトライ
--------------------------------------------------------------*/
public void Retry(){
  retry_ = true;
}

/*------------------------------------------------------------
  Request を中止
--------------------------------------------------------------*/
public void HaltRequest(){
  haltRequest_ = true;
}

public bool   isDisposed{ get{ return isDisposed_; } }

/*------------------------------------------------------------
  ファイルを消去する
--------------------------------------------------------------*/
public static void  DeleteFile(string targetPath, string filename){
  deleteFile_(SysFileUtil.PathCombine(targetPath, filename));
}

public static bool  IsFileLoaded(string targetPath, string filename, string md5){
  string targetFileName = GetHashedFileName(targetPath, filename, md5);
  return IsFileLoaded(targetFileName);
}

public static bool  IsFileLoaded(string targetFileName, string md5){
  string hashedFileName = GetHashedFileName(targetFileName, md5);
  return IsFileLoaded(hashedFileName);
}

/// <summary>
/// Only existence is checked; the file's contents are not hashed again here.
/// </summary>
public static bool IsFileLoaded(string hashedFileName) {
  if (File.Exists(hashedFileName)) {
    return true;
  }
  return false;
}

public static string GetHashedFileName(string targetPath, string filename, string md5) {
  string targetFileName = SysFileUtil.PathCombine(targetPath, filename);
  return GetHashedFileName(targetFileName, md5);
}

public static string GetHashedFileName(string filename, string md5){
  if(SysStringExtension.IsNullOrEmpty(md5)){
    return filename;
  }
  
  StringBuilder sb = new StringBuilder();
  sb.Append(filename);
  sb.Append("@");
  sb.Append(md5);
  sb.Append(Path.GetExtension(filename));
  
  return sb.ToString();
}


// 1.3の途中までの形式を1.4の途中までと必ず相互運用可能にするために必要
public static void ConvertHash130to140(string targetPath){
  string[] files = Directory.GetFiles(targetPath);
  Array.Sort(files, StringComparer.Ordinal);
  
  int length = files.Length;
  for(int i=0; i < length-1; i++){
    if(files[i] + ".hash" == files[i+1]){
      // If the sidecar can't be read, the md5 is empty and the hashed name equals the file's own
      // name. File.Exists is then true, so only the sidecar is deleted.
      string md5 = readMD5_(files[i]);
      string hashedFilename = GetHashedFileName(files[i], md5);
      
      if(!File.Exists(hashedFilename)){
        moveFile_(files[i], hashedFilename);
      }
      deleteFile_(files[i+1]);
      // Skips the sidecar just handled, so it isn't paired with the next file.
      i++;
    }
  }
}

// global code

public static Action<SysDownloader>  onErrorDownload = null;


/*------------------------------------------------------------
  updateEntry - Command Interface
  In case other update RequestLayer belows
--------------------------------------------------------------*/
public void Update(){
  // A halt is taken only from a non-negative phase. It deletes the partial files and parks the
  // machine in CmdDownloadHalted, where every later Update does nothing.
  if(haltRequest_  &&  phase_ >= 0){
    deleteDownloadFile_(targetFileName_);
    phase_ = CmdDownloadHalted;
  }
  switch( phase_ ){
  case CmdDownloadHalted:
    break;
  // Waits for the stopped CriFs request to finish before freeing its slot in numRequest_. It then
  // marks the downloader disposed and steps to -12, a phase no case handles.
  case CmdDispose:
    if( reqInstall_ != null ){
      if( !reqInstall_.isDone ){
        break;
      }
      reqInstall_ = null;
      numRequest_--;
    }
    if(www_ != null){
      www_.Dispose();
      www_ = null;
    }
    isDisposed_ = true;
    phase_--;
    break;
  
  case 0:
    // A hashed file already on disk counts as installed unless forceDownload_ is set; phase_ stays
    // 0 in that case.
    if (!forceDownload_ && IsFileLoaded(hashedFileName_)) {
      isDone_ = true;
      progress_ = 1.0f;
    } else {
      SysDebug.Log("[DL] " + filename_
        + "\nInstall FileName: " + installFileName_
        + "\nTarget FileName: " + targetFileName_
        + "\nMD5: " + (string.IsNullOrEmpty(md5_) ? "(NONE)" : md5_)
      );
      // Old versions are cleared first because File.Move, used in phases 200 and 300, throws when
      // its destination already exists.
      deleteDownloadFile_(targetFileName_, hashedFileName_);
      goto case 1;
    }
    break;
    
  case 1:
    phase_ = 1;
    
    // jar:file URLs are read with WWW in phases 5 and 6 instead of through a CriFs request.
    if(installFileName_.StartsWith("jar:file://", StringComparison.Ordinal)){  // file url
      goto case 5;
    }
    
    // This fails while five requests are running or when CriFs returns no request. phase_ stays 1,
    // and the next Update tries again.
    if( !createInstallRequest_( installFileName_, downloadFileName_, ref reqInstall_ ) ){
      break;
    }

    progress_ = 0f;
    downloadTime_ = 0f;
    blockTime_ = 0f;
    // The loader's current retry count is kept as a baseline, so phase 2 counts only the retries
    // made since this request began.
    retryCounter_ = CriFsPlugin.criFsLoader_GetRetryCount();
  
    goto case 2;
    
  case 2:
    phase_ = 2;
    
    // ダウンロード中のファイルチェック
    // ダウンロード済みのファイルをWWWにすると処理負荷大
    downloadTime_ += Time.unscaledDeltaTime;

    // Progress that stops changing below 1 adds scaled frame time to blockTime_. A change only
    // updates the stored progress and does not reset blockTime_. downloadTime_ uses unscaled time
    // instead.
    if(progress_ < 1.0f  &&  progress_ == reqInstall_.progress){
      blockTime_ += Time.deltaTime;
    }else{
      progress_ = reqInstall_.progress;
    }

    if( blockTime_ >= AccessTime ){
      error_msg_ = "[DL] " + filename_ + " Download Timeout. Retry.";
      SysDebug.Log(error_msg_);
      goto case CmdRetry;
    }

    
    if( !string.IsNullOrEmpty( reqInstall_.error ) ){
      error_msg_ = "[DL] " + filename_ + " Download Error. Retry. " + reqInstall_.error;
      SysDebug.Log(error_msg_);
      goto case CmdRetry;
    }

    // E.g. with a baseline of 7, a loader count of 12 (> 7 + 4) sends this download to the retry
    // phase.
    if( CriFsPlugin.criFsLoader_GetRetryCount() > retryCounter_ + MaxRetry ){
      error_msg_ = "[DL] " + filename_ + " Too many Retry. " + MaxRetry.ToString();
      SysDebug.Log(error_msg_);
      goto case CmdRetry;
    }

    if( reqInstall_.isDone ){
      goto case 200;
    }
    break;
    
  case 5:
    phase_ = 5;
    www_ = new WWW(installFileName_);  // StreamingAssets以下のファイルはWWWで受け取る
    phase_++;
    break; 
  case 6:
    // Polled each frame until WWW finishes. The whole response is then written to the .temp file
    // that phase 200 expects.
    if(!www_.isDone) break;
    
    if( !string.IsNullOrEmpty( www_.error ) ){
      error_msg_ = "[DL] " + filename_ + " Download Error. Retry. " + www_.error;
      SysDebug.Log(error_msg_);
      goto case CmdRetry;
    }
    
    using( FileStream file = File.Create(downloadFileName_) ){ // 一時ファイル作成
      file.Write(www_.bytes, 0, www_.bytes.Length);
      file.Close();
    }
    www_.Dispose();
    www_ = null;
    goto case 200;
    
  // Every failure path lands here. Partial files are removed and any CriFs request is stopped, but
  // its slot is freed only in the next phase once the stop has completed.
  case CmdRetry:
    phase_ = CmdRetry;
    deleteDownloadFile_(targetFileName_);
    if(reqInstall_ != null){
      reqInstall_.Stop();
    }
    phase_++;
    break;
    
  case CmdRetry+1:
    if( reqInstall_ != null ){
      if( !reqInstall_.isDone ){
        break;
      }
      reqInstall_ = null;
      numRequest_--;
    }
    if(www_ != null){
      www_.Dispose();
      www_ = null;
    }
    // With the download-test debug flag, the error is not reported and the download restarts at
    // once.
    if(SysDebugFlag.GetFlag(SysDebugFlagType.SysDownloadTest)){
      goto case 1;
    }
    
    // error_ is set before onErrorDownload fires, so the handler can read it and call Retry, which
    // phase CmdRetry+2 waits for.
    error_ = error_msg_;
    retry_ = false;
    if(onErrorDownload != null){
      onErrorDownload(this);
    }
    phase_++;
    break;
    
  case CmdRetry+2:
    if( retry_ == false ){
      break;
    }
    goto case 1;
    
  case 200:
    phase_ = 200;
    
    // Decoding writes inflated data to targetFileName_ and checks it against crc_. An error from
    // the constructor means its streams could not be opened.
    if(decompress_){
      decodeTask_ = new SysFileDecodeTask( downloadFileName_, targetFileName_, crc_, md5_, filename_ );
      
      if( !decodeTask_.error.IsNullOrEmpty() ){
        error_msg_ = decodeTask_.error;
        SysDebug.LogError(decodeTask_.error);
        decodeTask_ = null;
        goto case CmdRetry;
      }
      SysThreadPool.AddTask(decodeTask_);
      goto case 201;
    }else{
      // Without decompression, the .temp file simply becomes targetFileName_. moveFile_ deletes
      // both paths on failure, so a retry starts with neither file.
      if( !moveFile_(downloadFileName_, targetFileName_) ){
        goto case CmdRetry;
      }
      goto case 300;
    }

  case 201:
    phase_ = 201;
    
    // progress_decode_ mirrors the worker thread's progress; this phase only polls the task and
    // never blocks on it.
    progress_decode_ = decodeTask_.progress;
    
    if( !decodeTask_.isDone ){
      break;
    }
    
    if( !decodeTask_.error.IsNullOrEmpty() ){
      error_msg_ = decodeTask_.error;
      SysDebug.LogError(decodeTask_.error);
      decodeTask_ = null;
      goto case CmdRetry;
    }
    decodeTime_ = decodeTask_.decodeTime;
    decodeTask_ = null;
    goto case 300;

  case 300:
    phase_ = 300;

    // This final rename to the md5-bearing name is what IsFileLoaded finds in phase 0 of a later
    // run.
    if( !moveFile_(targetFileName_, hashedFileName_) ){
      goto case CmdRetry;
    }
    
    if( decompress_ ){
      SysDebug.Log("[DL] " + filename_ + " Install Done. \nDownloadTime:{0}[s], DecodeTime;{1}[s]", downloadTime_.ToString("0.00"), decodeTime_.ToString("0.00") );
    }else{
      SysDebug.Log("[DL] " + filename_ + " Install Done. \nDownloadTime:{0}[s]", downloadTime_.ToString("0.00"), decodeTime_.ToString("0.00") );
    }
    
    isDone_ = true;
    phase_ = CmdDownloadHalted;
    if(reqInstall_ != null){
      reqInstall_.Stop();
    }
    phase_--;
    break;
  }
}
/*------------------------------------------------------------
  部品
--------------------------------------------------------------*/
//───────────────────────────────────── 
// コマンド送信
//───────────────────────────────────── 
bool  createInstallRequest_( string srcPath, string dstPath, ref CriFsInstallRequest request ){
  // Any request still held is stopped and its slot returned before the limit check, so replacing a
  // request never counts twice.
  releaseInstallRequest_( ref request );
  
  if( numRequest_ >= MaxRequest ){
    return false;
  }
  // Sources starting with "http" go to WebInstall; any other path uses CriFs's local Install.
  if (srcPath.StartsWith ("http")) {
    request = CriFsUtility.WebInstall (srcPath, dstPath, null);
    SysDebug.Log ("CriFsUtility.WebInstall");
  } else {
    request = CriFsUtility.Install (srcPath, dstPath);
    SysDebug.Log ("CriFsUtility.Install from streamingAssetsPath");
  }
  if( request == null  ){
    return false;
  }
  numRequest_++;

  return true;
}
//───────────────────────────────────── 
void  releaseInstallRequest_( ref CriFsInstallRequest request ){
  if( request == null ){
    return;
  }
  request.Stop();
  request = null;
  numRequest_--;
}

private static void writeMD5_(string targetFileName, string hash){
  string hashFile = targetFileName+".hash";
  using( StreamWriter file = File.CreateText(hashFile) ){
    file.Write(hash);
    file.Close();
  }
}
/// <summary>
/// Returns only the first line of the sidecar, or an empty string on any read error.
/// </summary>
private static string readMD5_(string targetFileName){
  string hashFile = targetFileName+".hash";
  try{
    using( StreamReader file = new StreamReader(hashFile) ){
      string result = file.ReadLine();
      return result;
    }
  }catch( Exception ){
    // ファイルアクセスエラー
    return string.Empty;
  }
}

/// <summary>
/// Clears every file belonging to one target: the older hashed version listed in downloadFileInfo_,
/// the target itself, its .temp file and, if given, the expected hashed name.
/// </summary>
private static void deleteDownloadFile_(string targetFileName, string hashedFileName = null){
  if(downloadFileInfo_ == null){
    string targetPath = Path.GetDirectoryName(targetFileName);
    InitializeDownloadFileInfo(targetPath);
  }
  
  string hashedFilename;
  if(downloadFileInfo_.TryGetValue(targetFileName, out hashedFilename)){
    deleteFile_(hashedFilename);
  }
  deleteFile_(targetFileName);
  deleteFile_(targetFileName + ".temp");
  if(hashedFileName != null){
    deleteFile_(hashedFileName);
  }
}

public static void InitializeDownloadFileInfo(string targetPath){
  // A fresh map replaces the old one. The directory is listed once, so files installed later are
  // not added until this is called again.
  downloadFileInfo_ = new Dictionary<string, string> ();
  
  string[] files = Directory.GetFiles(targetPath);
  foreach(var i in files){
    string filename = i.Replace ('\\', '/');
    
    int index = filename.LastIndexOf ('@');
    if(index >= 0){
      string base_filename = filename.Substring(0, index);
      // When several versions share a base name, the last one listed wins.
      downloadFileInfo_[base_filename] = filename;
    }
  }
}

//───────────────────────────────────── 
// ファイル削除
//───────────────────────────────────── 
static void  deleteFile_( string targetFileName ){
  // Errors are swallowed: a file that can't be deleted stays, and the caller isn't told.
  try{
    if( System.IO.File.Exists( targetFileName ) ){
      System.IO.File.Delete( targetFileName );
    }
  }catch( Exception ){
    // ファイルアクセスエラー
  }
}
//───────────────────────────────────── 
// ファイル移動
//───────────────────────────────────── 
static bool  moveFile_( string sourceFileName, string destFileName ){
  try{
    System.IO.File.Move( sourceFileName, destFileName );
  }catch( Exception ){
    deleteFile_(sourceFileName);
    deleteFile_(destFileName);
    
    // ファイルアクセスエラー
    return false;
  }
  return true;
}


}// class SysDownloader
}// namespace DRAROTEC
