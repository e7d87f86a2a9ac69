/*
 * Inflates a raw-deflate file on a SysThreadPool worker, either into a target file or into a
 * shared in-memory stream, and hashes the inflated bytes to compare with an expected value. The
 * constructor opens the streams and records any failure in error. Execute then reads into one of
 * two alternating 1 MB buffers while the previous one is written asynchronously. It updates
 * progress from the input position and compares the hash at the end. SysDownloader polls progress,
 * isDone and error.
 */
using System;
using System.Diagnostics;
using System.IO;
using Ionic.Zlib;

namespace DRAROTEC
{
	/// <summary>
	/// ファイルを解凍・md5計算するタスク
	/// 圧縮されたファイルからmd5を予め計算する術が無いため
	/// </summary>
	public class SysFileDecodeTask:SysThreadTask
	{
		private IAsyncResult  ar_;
		/// <summary>
		/// One MemoryStream is shared by every in-memory task. Execute copies it out to bytes_ and
		/// then empties it.
		/// </summary>
		private static MemoryStream  memoryStream_;
		private string  srcFileName_, targetFileName_;
		private float decodeTime_;
		private Stream  inputStream_, outputStream_;
		/// <summary>
		/// ファイル書き込みかどうか、false メモリ上に保持する場合
		/// </summary>
		private bool isFile_;
		private byte[]  bytes_;
		private string crc_, filename_;
		private string error_;
		private bool forceDownload_;
		
		/// <summary>
		/// Static, so all tasks share the same two buffers and the same current_ index.
		/// </summary>
		private static byte[]  buffer0_ = null, buffer1_;
		private static int current_;
		
		// コンストラクタ
		public SysFileDecodeTask( string srcFileName, string targetFileName, string crc, string md5, string filename ){
			srcFileName_ = srcFileName;
			targetFileName_ = targetFileName;
			isFile_ = true;
			
			// Any open failure sets error_, which makes Execute return at once. Streams already
			// opened are closed here.
			try{
				inputStream_  = new FileStream(srcFileName_, FileMode.Open, FileAccess.Read);
				outputStream_ = new FileStream(targetFileName_, FileMode.Create, FileAccess.Write);
			}catch( Exception ex ){
				error_ = string.Format("Exception raised!Source :{0} Message :{1} ", ex.Source, ex.Message);
				if( inputStream_ != null ){
					inputStream_.Close();
				}
				if( outputStream_ != null ){
					outputStream_.Close();
				}
			}
			crc_ = crc;
			filename_ = filename;
		}
		// コンストラクタ
		public SysFileDecodeTask( string srcFileName, string crc, string md5, string filename ){
			srcFileName_ = srcFileName;
			isFile_ = false;

			try{
				inputStream_  = new FileStream(srcFileName_, FileMode.Open, FileAccess.Read);
				if (memoryStream_ == null)
					memoryStream_ = new MemoryStream ();
				outputStream_ = memoryStream_;
			}catch( Exception ex ){
				error_ = string.Format("Exception raised!Source :{0} Message :{1} ", ex.Source, ex.Message);
				if( inputStream_ != null ){
					inputStream_.Close();
				}
			}
			crc_ = crc;
			filename_ = filename;
		}

		public float  decodeTime{ get{ return decodeTime_; } }
		public string error{ get{ return error_; } }
		public byte[]  bytes{ get{ return bytes_; } }

		private float progress_;
		public  float  progress{ get{ return progress_; } }

		private int inputLength_;
		public int inputLength{ get{ return inputLength_; } }
		
		private int outputlength_;
		public int outputlength{ get{ return outputlength_; } }
		
		// 更新
		public override void Execute(){
			if( !error_.IsNullOrEmpty() ){
				return;
			}
			Stopwatch sw = new Stopwatch();
			sw.Start();

			SysCheckSum  checkSum_ = null;

			if(!SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugDisableDownloadCheck) ){
				checkSum_ = new SysCheckSum();
			}
			// 0.13a size 44,037,407, clockTime 12.28
			// 0.13b size 44,037,407, clockTime 10.01

			inputLength_ = (int)inputStream_.Length;
			outputlength_ = 0;

			// Ionic's DeflateStream reads raw deflate data, with no zlib or gzip header.
			DeflateStream input = new DeflateStream(inputStream_, CompressionMode.Decompress);

			if( buffer0_ == null ){
				buffer0_ = new byte[ 0x00100000 ];// 1MByte
				buffer1_ = new byte[ 0x00100000 ];// 1MByte
				current_ = 0;
			}
			
			try{
				for(;;){
					byte[] buffer_ = (current_==0) ? buffer0_ : buffer1_;
					
					// A read returning 0 bytes marks the end of the inflated data.
					int length = input.Read( buffer_, 0, buffer_.Length );
					if (length == 0) {
						break;
					}
					
					// This buffer was filled while the other one may still have been writing. That
					// pending write is finished before a new write starts, so a buffer is never
					// refilled while it is still being written.
					if (ar_ != null) {
						ar_.AsyncWaitHandle.WaitOne ();
						outputStream_.EndWrite (ar_);
						ar_ = null;
					}
					
					if (checkSum_ != null) {
						// The checksum covers the inflated output in the same order it is written.
						checkSum_._HashCore (buffer_, 0, length);
					}
					
					ar_ = outputStream_.BeginWrite (buffer_, 0, length, null, null);
					outputlength_ += length;

					current_ = 1 - current_;

					// Progress follows compressed bytes consumed; e.g. 3 MB read from a 12 MB file
					// gives 0.25.
					progress_ = (float)(inputStream_.Position) / (float)(inputLength_);
				}
			}catch( Exception ex ){
				// After an exception the method still flushes, closes and deletes the source
				// below, and error_ keeps the message.
				error_ = string.Format( "Exception raised!Source :{0} Message :{1} ", ex.Source, ex.Message );
			}finally{
				if (ar_ != null)
				{
					//If we don't wait here,崩溃
					ar_.AsyncWaitHandle.WaitOne ();
					//Flush the write data to file system
					outputStream_.EndWrite (ar_);
					ar_ = null;
				}
			}

			outputStream_.Flush();
			progress_ = 1f;
			if (!isFile_) {
				// Copies the inflated data out, then empties the shared stream for the next
				// in-memory task.
				bytes_ = ((MemoryStream)outputStream_).ToArray ();
				memoryStream_.Position = 0;
				memoryStream_.SetLength(0);
			}
			inputStream_.Close();
			input.Close();

			if (isFile_) {
				// 解凍終了したら元ファイルは削除
				File.Delete (srcFileName_);
				outputStream_.Close ();
			}

			// The comparison runs only when checksums are enabled and an expected value was given.
			// A mismatch only sets error_; the inflated target file stays on disk.
			if( checkSum_ != null  &&  !crc_.IsNullOrEmpty() ){
				string	finalHash = SysCheckSum.GetByteString( checkSum_._HashFinal() );
				if(crc_ != finalHash){
					error_ = "[DL]CRC Error. " + srcFileName_ + "\nCurrent'" + finalHash + "' Should Be'" + crc_;
				}
			}
			// Elapsed milliseconds become seconds; e.g. 1250 ms gives 1.25.
			sw.Stop();

			// 処理にかかった時間を保存
			decodeTime_ = sw.ElapsedMilliseconds/1000f;
		}// Execute()

		private static bool readFile_(string filename, out byte[] data){
			data = null;
			
			try{
				// アーカイブファイル読み込み
				using( FileStream input = new FileStream(filename, FileMode.Open, FileAccess.Read) ){
					data = new byte[input.Length];
					input.Read( data, 0, data.Length );
					input.Close();
				}
			}catch( Exception ex ){
				SysDebug.LogError(string.Format( "Exception raised!Source :{0} Message :{1} ", ex.Source, ex.Message ));
				return false;
			}
			
			return true;
		}
		private static bool writeFile_(string filename, byte[] data){
			try{
				using( FileStream output = File.Create( filename ) ){
					output.Write( data, 0, data.Length );
					output.Close();
				}
			}catch( Exception ex ){
				SysDebug.LogError(string.Format( "Exception raised!Source :{0} Message :{1} ", ex.Source, ex.Message ));
				return false;
			}
			
			return true;
		}
	}
}
