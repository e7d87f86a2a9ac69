/*
 * Downloads a banner image and shows it on a UITexture. LoadPicture resets to the default texture
 * and starts a three-phase state machine: phase 0 starts the download, phase 1 waits and then
 * loads the file into a new Texture2D or falls back to the default, and phase 2 idles. Awake
 * registers a SimPictureLoaderUpdator with SimResourceLoadManager. That wrapper forwards
 * UpdateLoading here, so each poll advances the phases; OnDestroy unregisters it and frees the
 * texture.
 */
using System.IO;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Wraps a loader so it can be registered with the load manager; a null loader makes
	/// UpdateLoading do nothing.
	/// </summary>
	public class SimPictureLoaderUpdator
	{
		SimUIPictureLoader pictureLoader_;

		public SimPictureLoaderUpdator( SimUIPictureLoader pictureLoader )
		{
			pictureLoader_ = pictureLoader;
		}

		public void UpdateLoading()
		{
			if ( pictureLoader_ != null ) { pictureLoader_.UpdateLoading(); }
		}
	}

	public class SimUIPictureLoader : MonoBehaviour
	{
		bool resisted_;
		[SerializeField]
		UITexture _texture;
		[SerializeField]
		Texture2D _defaultTexture;
		[SerializeField]
		string _filename;
		[SerializeField]
		string _hash;
		
		SysDownloadRequest request_;
		int phase_ = 0;
		Texture2D tex2d_;
		SimPictureLoaderUpdator updator_;
		
		/// <summary>
		/// Falls back to a UITexture on the same object and caches it.
		/// </summary>
		public UITexture texture { get { return _texture ?? ( _texture = GetComponent<UITexture>() ); } }

		/// <summary>
		/// Busy from the start of a download until phase 1 handles its result.
		/// </summary>
		public bool isBusy { get { return request_ != null; } }

		public void LoadPicture( string filename, string hash )
		{
			_filename = filename;
			_hash = hash;
			updateTexture_();
		}

		public string srcPath { get { return SysFileUtil.PathCombine( SysBuildSetting.downloadServer, "Banner/" ) + _filename; } }

		public string destPath { get { return SysFileUtil.PathCombine( SysBuildSettingUtil.installTargetPath, _filename ); } }

		void updateTexture_()
		{
			// Resetting the phase and dropping any pending request restarts the machine; the old
			// downloaded texture is destroyed after the default is shown.
			phase_ = 0;
			request_ = null;
			texture.mainTexture = _defaultTexture;
			releaseTexture_();
			UpdateLoading();
		}

		public void UpdateLoading()
		{
			switch ( phase_ )
			{
			case 0:
				// An empty file name stays in phase 0, so nothing is downloaded and the default
				// texture remains.
				if ( _filename.IsNullOrEmpty() ) { break; }
				request_ = SysDownloadManager.StartDownload( srcPath, destPath, false, _hash, string.Empty, false );
				phase_++;
				break;
			case 1:
				// Still downloading: wait for the next poll.
				if ( request_.isBusy ) { break; }
				if ( request_.isDone )
				{
					byte[] data;
					readFile_( destPath, out data );
					tex2d_ = new Texture2D( 4, 4, TextureFormat.RGBA32, false, false );
					// LoadImage resizes the texture to the decoded image, so the initial 4x4 size
					// does not matter.
					tex2d_.LoadImage( data );
					tex2d_.filterMode = FilterMode.Bilinear;
					texture.mainTexture = tex2d_;
					data = null;
				}
				else
				{
					// If the request ended without success, the default texture is kept.
					texture.mainTexture = _defaultTexture;
				}
				request_ = null;
				phase_++;
				break;
			// Stays idle until LoadPicture resets the phase to 0.
			case 2:
				break;
			}
		}

		static bool readFile_( string filename, out byte[] data )
		{
			// Data stays null on failure; any exception is logged and false is returned.
			data = null;
			try
			{
				using ( var fileStream = new FileStream( filename, FileMode.Open, FileAccess.Read ) )
				{
					data = new byte[ fileStream.Length ];
					fileStream.Read( data, 0, data.Length );
					fileStream.Close();
				}
			}
			catch ( System.Exception exception )
			{
				SysDebug.Log ( string.Format( "Exception raised!Source :{0} Message :{1} ", exception.Source, exception.Message ));
				return false;
			}
			return true;
		}

		void releaseTexture_()
		{
			if ( tex2d_ != null )
			{
				// Textures created at runtime are not freed automatically, so they must be
				// destroyed explicitly.
				Destroy( tex2d_ );
				tex2d_ = null;
			}
		}

		void Awake()
		{
			// The guard keeps registration to a single time per loader.
			if ( updator_ == null )
			{
				updator_ = new SimPictureLoaderUpdator ( this );
				SimResourceLoadManager.RegistPictureLoader ( updator_ );
			}
		}

		void OnDestroy()
		{
			if ( updator_ != null )
			{
				SimResourceLoadManager.UnRegistPictureLoader ( updator_ );
				updator_ = null;
			}
			releaseTexture_();
		}
	}
}
