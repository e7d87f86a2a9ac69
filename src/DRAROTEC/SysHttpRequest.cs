/*
 * Wraps HttpWebRequest for Unity so a caller can queue form fields, send them as GET or POST, and
 * poll the result. Fields added through AddField form one group, which RequestStart can encrypt
 * into a single param value. Fields added through AddUnencryptedField form a second group that is
 * appended as plain text. After the request is sent, static callbacks read the response in chunks
 * into memory, and a SysThreadPool task gunzips it when it starts with the gzip header.
 * cbDecompress_ then fills result and sets the flags that callers poll. Every state change happens
 * under lock(this), and all instances share one static CookieContainer.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Threading;
using System.Runtime.CompilerServices;
using UnityEngine;
using Ionic.Zlib;


namespace DRAROTEC
{
	public class SysHttpRequest : System.IDisposable
	{
		private byte[] buffer_ = new byte[bufferSize_];
		public bool useSecureRequest              { get { return useSecureRequest_;              } set { useSecureRequest_ = value; } }
		public bool usePostMethod                 { get { return usePostMethod_;                 } set { usePostMethod_ = value; } }
		public int timeoutTime                    { get { return timeoutTime_;                   } set { timeoutTime_ = value; } }
		public bool isBusy                        { get { return isBusy_;                        } }
		public bool isReady                       { get { return isReady_;                       } }
		public bool isError                       { get { return isError_;                       } }
		public string result                      { get { return result_;                        } }
		public bool isCompressed                  { get { return isCompressed_;                  } }
		public HttpStatusCode statusCode          { get { return statusCode_;                    } }
		public WebExceptionStatus exceptionStatus { get { return exceptionStatus_;               } }
		public string userAgent                   { get { return userAgent_;                     } set { userAgent_ = value; } }
		public string encryptKey                  { get { return encryptKey_;                    } set { encryptKey_ = value; } }
		public bool clearServicePointCache        { get { return clearServicePointCache_;        } set { clearServicePointCache_ = value; } }
		public int receivedLength                 { get { return receivedLength_;                } }
		public int decompressedLength             { get { return decompressedLength_;            } }
		public bool keepAlive                     { get { return keepAlive_;                     } set { keepAlive_ = value; } }


		private const int bufferSize_ = 65536;
		
		private string encryptedFields_;
		private string unencryptedFields_;
		private string url_;
		private string uri_;
		private HttpWebRequest httpRequest_;
		private HttpWebResponse httpResponse_;
		private Stream stream_;
		private MemoryStream memoryStream_;
		private bool isCompressed_;
		private bool isBusy_;
		private bool isReady_;
		private bool isError_;
		private bool isCanceled_;
		private int receivedLength_;
		private int decompressedLength_;
		private bool useSecureRequest_ = true;
		private bool usePostMethod_;
		private int timeoutTime_ = -1;
		private string result_;
		private string userAgent_;
		private string encryptKey_;
		private bool keepAlive_ = true;
		private HttpStatusCode statusCode_ = HttpStatusCode.OK;
		private bool clearServicePointCache_;
		private WebExceptionStatus exceptionStatus_;


		public SysHttpRequest()
		{
		}


		/// <summary>
		/// Drops the shared container, so all instances lose their cookies; the next read of
		/// cookieContainer creates a new empty one.
		/// </summary>
		public static void ClearCookie()
		{
			cookieContainer_ = null;
		}


		/// <summary>
		/// Builds an '&amp;'-joined, URL-escaped name=value list that RequestStart may encrypt as a
		/// whole; e.g. ("a","1") then ("b","2") gives "a=1&amp;b=2".
		/// </summary>
		public void AddField( string name, string data )
		{
			if ( string.IsNullOrEmpty( encryptedFields_ ) ) {
				encryptedFields_ = string.Format( "{0}={1}", WWW.EscapeURL( name ), WWW.EscapeURL( data ) );
			} else {
				encryptedFields_ = string.Format( "{0}&{1}={2}", encryptedFields_, WWW.EscapeURL( name ), WWW.EscapeURL( data ) );
			}
		}


		/// <summary>
		/// Builds the same kind of list, but RequestStart always sends it in plain form after the
		/// encrypted group.
		/// </summary>
		public void AddUnencryptedField( string name, string data )
		{
			if ( string.IsNullOrEmpty( unencryptedFields_ ) ) {
				unencryptedFields_ = string.Format( "{0}={1}", WWW.EscapeURL( name ), WWW.EscapeURL( data ) );
			} else {
				unencryptedFields_ = string.Format( "{0}&{1}={2}", unencryptedFields_, WWW.EscapeURL( name ), WWW.EscapeURL( data ) );
			}
		}


		[MethodImpl( MethodImplOptions.NoOptimization )]
		public void RequestStart( string url )
		{
			// The same lock guards the response, read and decompress callbacks, so they cannot
			// change state while the request is being set up.
			lock ( this ) {
				isBusy_ = true;

				url_ = url;
				if ( !useSecureRequest ) {
					url_ = url_.Replace( "https:", "http:" );
				}

				string rawFields;
				string debugRawFields;
				
				// With a key, AddField("a","1") and AddUnencryptedField("b","2") give
				// "param=<encrypted a=1>&b=2". Without a key, the two groups are simply joined. If
				// only unencrypted fields exist, they are used as they are, and rawFields may be
				// null when no fields were added.
				if ( !string.IsNullOrEmpty( encryptedFields_ ) ) {
					debugRawFields = encryptedFields_;
					if ( !string.IsNullOrEmpty( encryptKey ) ) {
						rawFields = "param=" + ServerParamsUtil.Encrypt( encryptedFields_, encryptKey );
					} else {
						rawFields = encryptedFields_;
					}
					if ( !string.IsNullOrEmpty( unencryptedFields_ ) ) {
						rawFields = rawFields + "&" + unencryptedFields_;
						debugRawFields = debugRawFields + "&" + unencryptedFields_;
					}
				} else {
					rawFields = unencryptedFields_;
					debugRawFields = unencryptedFields_;
				}

				// The +1 counts the '?' of a query string; e.g. a 200-character URL with 49
				// characters of fields reaches 250 and switches to POST. The setter is used, so
				// the instance stays in POST mode for later calls.
				if ( url_.Length + ( rawFields != null ? rawFields.Length : 0 ) + 1 >= 250 ) {
					usePostMethod = true;
				}

				// For GET the fields ride in the query string; for POST the URI is the bare URL
				// and the fields go into the body.
				if ( !string.IsNullOrEmpty( rawFields ) && !usePostMethod ) {
					uri_ = url_ + "?" + rawFields;
				} else {
					uri_ = url_;
				}


				// Logs the fields before encryption, so the log shows readable values even when an
				// encrypted param is sent.
				SysDebug.Log( "WebRequest[" + ( usePostMethod ? "POST" : "GET" ) + "]:" + url_ + "?" + debugRawFields + "\nKeepAlive:" + keepAlive );

				try {
					httpRequest_ = ( HttpWebRequest )WebRequest.Create( uri_ );

					// UnityEditorでの「ERR_CONTENT_LENGTH_MISMATCH」対策
					if ( clearServicePointCache_ || SysDebugFlag.GetFlag( SysDebugFlagType.SysHttpClearServicePointCache ) ) {
						var sp = httpRequest_.ServicePoint;
						// Recycling is only attempted when no connection on this service point is
						// open; otherwise an error is logged and the request proceeds.
						if ( sp.CurrentConnections <= 0 ) {
							// IdleSince and RecycleServicePoints are looked up by reflection, so
							// each lookup is checked for null and logged when it is absent.
							var pi = sp.GetType().GetProperty( "IdleSince" );
							if ( pi != null ) {
								pi.SetValue( sp, DateTime.MinValue, null );
							} else {
								SysDebug.LogError( "IdleSince not found" );
							}
							
							var mi = typeof( ServicePointManager ).GetMethod( "RecycleServicePoints", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static );
							if ( mi != null ) {
								mi.Invoke( null, null );
							} else {
								SysDebug.LogError( "RecycleServicePoints() not found" );
							}
						} else {
							SysDebug.LogError( "remaining connections" );
						}
						SysDebug.Log( "WebRequest ServicePoint Cache Clear" );
					}

					// The default of -1 means no timeout for HttpWebRequest; the same value limits
					// both waiting for the response and each stream read or write.
					httpRequest_.ReadWriteTimeout = timeoutTime_;
					httpRequest_.Timeout = timeoutTime_;
					httpRequest_.KeepAlive = keepAlive_;
					httpRequest_.Headers.Add( "Accept-Encoding:gzip" );
					httpRequest_.UserAgent = userAgent;
					httpRequest_.CookieContainer = cookieContainer;

					if ( usePostMethod ) {
						// The body is written synchronously, and ContentLength is set to its byte
						// count before the request stream is opened.
						byte[] postDataBytes = System.Text.Encoding.ASCII.GetBytes( rawFields );
						httpRequest_.Method = "POST";
						httpRequest_.ContentType = "application/x-www-form-urlencoded";
						httpRequest_.ContentLength = postDataBytes.Length;
						using ( var stream = httpRequest_.GetRequestStream() ) {
							stream.Write( postDataBytes, 0, postDataBytes.Length );
						}
					}

					// The instance is passed as state because scbResponse_ is static and recovers
					// it from AsyncState.
					httpRequest_.BeginGetResponse( new System.AsyncCallback( scbResponse_ ), this );
				} catch ( WebException ex ) {
					SysDebug.LogError( string.Format( "WebException on RequestStart\n{0}\n{1}\n{2}", ex.Message, ex.Status, ex.StackTrace ) );
					isBusy_ = false;
					isError_ = true;
					exceptionStatus_ = ex.Status;
				}
				catch ( Exception ) {
					SysDebug.LogError( string.Format( "{0} Connection Fail", uri_ ) );
					// Closes anything already created and marks the request canceled, so later
					// callbacks do not report errors.
					release_();
					isBusy_ = false;
					isError_ = true;
				}
			}
		}


		/// <summary>
		/// Sets isCanceled_ first so that exceptions raised in pending callbacks, after their
		/// objects are closed, are swallowed instead of logged. Abort is only called when the debug
		/// flag is on; otherwise the request reference is just dropped.
		/// </summary>
		private void release_()
		{
			isCanceled_ = true;

			if ( httpRequest_ != null ) {
				if ( SysDebugFlag.GetFlag( SysDebugFlagType.SysHttpUseAbort ) ) {
					httpRequest_.Abort();
				}
				httpRequest_ = null;
			}

			if ( stream_ != null ) {
				stream_.Close();
				stream_ = null;
			}

			if ( memoryStream_ != null ) {
				memoryStream_.Close();
				memoryStream_ = null;
			}

			if ( httpResponse_ != null ) {
				httpResponse_.Close();
				httpResponse_ = null;
			}
		}
		
		private void releaseUnmanaged_()
		{
		}


		/// <summary>
		/// Static trampoline that recovers the instance from AsyncState and forwards to the
		/// instance callback.
		/// </summary>
		private static void scbResponse_( System.IAsyncResult ar )
		{
			logDetail_( "scbResponse" );

			var self = ( SysHttpRequest )ar.AsyncState;
			self.cbResponse_( ar );
		}


		private void cbResponse_( System.IAsyncResult ar )
		{
			logDetail_( "cbResponse" );
			lock ( this ) {
				// Returns early once an error has cleared isBusy_, so a late callback cannot
				// overwrite the result.
				if ( !isBusy_ ) { return; }

				try {
					logDetail_( "URI:" + httpRequest_.RequestUri );
					httpResponse_ = ( HttpWebResponse )httpRequest_.EndGetResponse( ar );
					memoryStream_ = new System.IO.MemoryStream();
					stream_ = httpResponse_.GetResponseStream();

					logDetail_( "BeginRead Begin" );
					stream_.BeginRead( buffer_, 0, bufferSize_, new System.AsyncCallback( scbRead_ ), this );
					logDetail_( "BeginRead End" );
				}
				catch ( WebException ex ) {
					// A cancel via release_ causes these exceptions, so they are ignored and the
					// busy state is left untouched.
					if ( !isCanceled_ ) {
						SysDebug.LogError( string.Format( "WebException on Response\n{0}\n{1}\n{2}", ex.Message, ex.Status, ex.StackTrace ) );

						// A ProtocolError still carries a response, so its HTTP status (e.g. 404)
						// is copied into statusCode; other failures leave it at OK.
						if ( ex.Status == WebExceptionStatus.ProtocolError ) {
							httpResponse_ = ( HttpWebResponse )ex.Response;
							if ( httpResponse_ != null ) {
								statusCode_ = httpResponse_.StatusCode;
							}
						}

						isBusy_ = false;
						isError_ = true;
						exceptionStatus_ = ex.Status;
					}
				}
				catch ( Exception ex ) {
					if ( !isCanceled_ ) {
						SysDebug.LogError( string.Format( "Exception raised!Source :{0} Message :{1} ",
							ex.Source,
							ex.Message
						));
						isBusy_ = false;
						isError_ = true;
					}
				}
			}
		}


		private static void scbRead_( System.IAsyncResult ar )
		{
			logDetail_( "scbRead" );

			var self = ( SysHttpRequest )( ar.AsyncState );
			self.cbRead_( ar );
		}


		private void cbRead_( System.IAsyncResult ar )
		{
			logDetail_( "cbRead" );

			lock ( this ) {
				if ( !isBusy_ ) { return; }

				try {
					logDetail_( "cbRead: EndRead Begin" );
					// Each EndRead returns up to 65536 bytes, which are appended to memoryStream_
					// before the next read is chained. A return of 0 marks the end of the body.
					var length = stream_.EndRead( ar );
					logDetail_( "cbRead: EndRead End" );
					if ( length > 0 ) {
						logDetail_( "cbRead: Write" );
						memoryStream_.Write( buffer_, 0, length );

						logDetail_( "cbRead: BeginRead Begin" );
						stream_.BeginRead( buffer_, 0, bufferSize_, new System.AsyncCallback( scbRead_ ), this );
						logDetail_( "cbRead: BeginRead End" );
					} else {
						logDetail_( "cbRead: Task" );
						// memoryStream_ and buffer_ are handed over to the task, which is safe
						// because reading has finished; they stay alive until cbDecompress_ calls
						// release_.
						var task = new DecompressTask( memoryStream_, buffer_, cbDecompress_ );
						SysThreadPool.AddTask( task );
					}
				}
				catch ( WebException ex ) {
					logDetail_( "cbRead: WebException" );
					if ( !isCanceled_ ) {
						SysDebug.LogError( string.Format( "WebException on Read\n{0}\n{1}\n{2}", ex.Message, ex.Status, ex.StackTrace ) );
						isBusy_ = false;
						isError_ = true;
						exceptionStatus_ = ex.Status;
					}
				}
				catch ( Exception ex ) {
					logDetail_( "cbRead: Exception" );
					if ( !isCanceled_ ) {
						SysDebug.LogError( string.Format( "Exception raised!Source :{0} Message :{1} ",
							ex.Source,
							ex.Message
						));
						isBusy_ = false;
						isError_ = true;
					}
				}
			}
		}


		/// <summary>
		/// Called on the pool thread, so it takes the lock. A null array means the task failed,
		/// which is reported as an error. Otherwise the bytes are decoded as UTF-8 before release_
		/// closes the streams.
		/// </summary>
		private void cbDecompress_( byte[] bytes, bool isCompressed, int inputLength, int outputLength )
		{
			lock ( this ) {
				if ( bytes == null ) {
					isBusy_ = false;
					isError_ = true;
					release_();
				} else {
					result_ = System.Text.Encoding.UTF8.GetString( bytes );
					release_();

					isCompressed_ = isCompressed;
					// isReady_ is set together with the lengths while the lock is held, so a
					// poller that takes the same lock sees a complete result.
					isBusy_ = false;
					isReady_ = true;
					receivedLength_ = inputLength;
					decompressedLength_ = outputLength;
				}
			}
		}


		private static void logDetail_( string log )
		{
		}


		/// <summary>
		/// Runs on SysThreadPool. It copies the received bytes and inflates them only when the
		/// first two bytes are the gzip magic number 0x1F 0x8B.
		/// </summary>
		private class DecompressTask : SysThreadTask
		{
			private System.IO.MemoryStream inputStream_;
			private System.Action<byte[], bool, int, int> cbDecompress_;
			private byte[] buffer_;
			private int inputLength_;
			private int outputlength_;

			public DecompressTask(
				System.IO.MemoryStream inputStream,
				byte[] buffer,
				System.Action<byte[],bool, int, int> cbDecompress
			)
			{
				inputStream_ = inputStream;
				cbDecompress_ = cbDecompress;
				buffer_ = buffer;
			}
			
			public override void Execute()
			{
				byte[] outputArray = null;
				var isCompressed = false;
				try {
					outputArray = inputStream_.ToArray();
					// Both lengths start as the raw size, so uncompressed data reports equal
					// numbers. A 1000-byte gzip body that inflates to 4000 bytes reports 1000 and
					// 4000.
					inputLength_ = outputArray.Length;
					outputlength_ = outputArray.Length;

					if ( ( outputArray.Length >= 2 ) && ( outputArray[0] == 0x1F ) && ( outputArray[1] == 0x8B ) ) {
						outputlength_ = 0;

						// Writes left the position at the end, so it is rewound before GZipStream
						// reads from the start.
						inputStream_.Position = 0;
						var decompressedStream = new System.IO.MemoryStream();
						// leaveOpen is true so that inputStream_ stays owned by the request and is
						// closed in release_.
						var gzipStream = new GZipStream( inputStream_, CompressionMode.Decompress, true );
						while ( true ) {
							var length = gzipStream.Read( buffer_, 0, buffer_.Length );
							if ( length == 0 ) { break; }
							decompressedStream.Write( buffer_, 0, length );
							outputlength_ += length;
						}
						isCompressed = true;

						outputArray = decompressedStream.ToArray();
					}
				}
				catch (Exception ex) {
					SysDebug.LogError( string.Format( "Exception raised!Source :{0} Message :{1} ",
						ex.Source,
						ex.Message
					));
					outputArray = null;
				}
				// Always invoked, even after an exception; a null array signals the failure to the
				// request.
				cbDecompress_( outputArray, isCompressed, inputLength_, outputlength_ );
			}
		}


		//-----------------------------------------
		//	CookieContainer

		private static CookieContainer cookieContainer_;

		/// <summary>
		/// Created lazily and shared by every instance, so cookies set by one response are sent
		/// with later requests.
		/// </summary>
		public static CookieContainer cookieContainer {
			get {
				if ( cookieContainer_ == null ) {
					cookieContainer_ = new CookieContainer();
				}
				return cookieContainer_;
			}
		}


		//-----------------------------------------
		//	Dispose


        private bool disposed_ = false;
		
		public void Dispose()
		{
			Dispose( true );
            System.GC.SuppressFinalize( this );
		}
		
		/// <summary>
		/// Dispose() passes true and the finalizer passes false. Only the true path touches managed
		/// objects, under the lock, and disposed_ makes repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if ( !disposed_ ) {
				if ( disposing ) {
					lock ( this ) {
						release_();
					}
				}
				
				releaseUnmanaged_();
				
				disposed_ = true;
			}
		}
		
		~SysHttpRequest()
		{
			Dispose( false );
		}
	}

} // DRAROTEC
