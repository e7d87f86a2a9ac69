/*
 * Loads the texture named by filename asynchronously into an NGUI UITexture. It can show a default
 * texture while loading and falls back to it when the load ends without success. Changing filename
 * restarts the load, and UpdateLoading advances it. Awake registers an updator wrapping this
 * component with SimResourceLoadManager, and OnDestroy unregisters it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// UITextureを非同期で読みだす.
	/// </summary>
	public class SimUITextureLoader : MonoBehaviour {
		[SerializeField] private UITexture _texture;
		[SerializeField] private string _filename;
		[SerializeField] private Texture2D _defaultTexture;
		private bool useDefaultWhenLoading_ = true;
		private int phase_;
		private SysResourceRequest request_;
		private SimTextureLoaderUpdator updator_;

		/// <summary>
		/// 対象Texture.
		/// 指定されていなければ、このComponentがAttachされているObjectから Component.GetComponent(). 
		/// </summary>
		public UITexture texture { get { return _texture ?? (_texture = GetComponent<UITexture>()); } }

		public string filename {
			get { return _filename; }
			set {
				// Assigning the same name does nothing, so no reload starts.
				if(_filename != value) {
					_filename = value;
					updateTexture_();
				}
			}
		}
		
		/// <summary>
		/// ロード中フラグ.
		/// </summary>
		public bool isBusy { get { return request_ != null; } }

		/// <summary>
		/// ロード中、デフォルトテクスチャを使うかどうか.
		/// </summary>
		public bool useDefaultWhenLoading { get { return useDefaultWhenLoading_; } set { useDefaultWhenLoading_ = value; } }

		private void updateTexture_() {
			if(useDefaultWhenLoading_) {
				texture.mainTexture = _defaultTexture;
			}
			phase_ = 0;
			UpdateLoading();
		}

		public void UpdateLoading() {
			switch (phase_) {
				case 0:
					// An empty name leaves phase_ at 0 and request_ null, so nothing loads and
					// isBusy is false.
					if(string.IsNullOrEmpty(_filename)) {
						request_ = null;
						break;
					}

					request_ = SysResourceLoader.LoadAsync( _filename, false);
					// Falls into case 1 at once, which sets phase_ to 1 so later calls keep
					// polling this request.
					goto case 1;
				case 1:
					phase_ = 1;
					if (request_.isBusy)
						break;

					if (request_.isDone) {
						// An asset that is not a Texture gives null here. Afterwards phase_
						// becomes 2, where calls do nothing until updateTexture_ resets it.
						texture.mainTexture = request_.asset as Texture;
					} else {
						texture.mainTexture = _defaultTexture;
					}
					request_ = null;
					phase_++;
					break;
				default:
					break;
			}
		}

		void Awake() {
			if(updator_ == null) {
				updator_ = new SimTextureLoaderUpdator(this);
				SimResourceLoadManager.RegistTextureLoader(updator_);
			}
		}

		void OnDestroy() {
			if(updator_ != null) {
				SimResourceLoadManager.UnRegistTextureLoader(updator_);
				updator_ = null;
			}
		}
	}
}
