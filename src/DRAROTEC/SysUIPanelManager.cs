/*
 * Manages the scene's UI panels as a singleton. Four serialized panels and any panels created at
 * runtime from a prefab under the UIRoot are looked up by SysUIPanelId, and the static
 * Instantiate2d/Instantiate3d helpers resolve a panel and hand creation to it. A list of pushed
 * layer masks, the raycast-enable flag and an extra mask are combined by updateRaycastPriority
 * into the eventReceiverMask of every registered UICamera, so each change to those inputs
 * recomputes it. Clear flags are pushed to the registered cameras in the same way. A second
 * singleton installs a process-wide TLS certificate callback that logs certificate details and
 * accepts only connections without policy errors.
 */
using System;
using UnityEngine;

namespace DRAROTEC
{
    /// <summary>
    /// UI-Panelを管理するシングルトンクラス
    /// </summary>
    public class SysUIPanelManager : SysSingletonBase<SysUIPanelManager>
    {
		/// <summary>
		/// Extra layer bits that are OR-ed into the receiver mask only when raycasts are enabled
		/// and no priority is pushed. It is set through the static additionalLayerMask, which
		/// recomputes the mask immediately.
		/// </summary>
		int	additionalLayerMask_ = 0;

        /// <summary>
        /// UIRoot
        /// </summary>
        [SerializeField]
        UIRoot _uiRoot;

        /// <summary>
        /// Main Camera
        /// </summary>
        [SerializeField]
        public Camera _camera;

        /// <summary>
        /// デバッグUI
        /// </summary>
        [SerializeField]
        SysUIPanel _debugPanel;

        /// <summary>
        /// システムUI
        /// </summary>
        [SerializeField]
        SysUIPanel _systemPanel;

        /// <summary>
        /// ダイアログUI
        /// </summary>
        [SerializeField]
        SysUIPanel _dialogPanel;

        /// <summary>
        /// メインUI
        /// </summary>
        [SerializeField]
        SysUIPanel _mainPanel;

        /// <summary>
        /// UIPanelのPrefab
        /// </summary>
        [SerializeField]
        GameObject _prefabPanel;

        /// <summary>
        /// UIパネル情報
        /// </summary>
        class PanelInfo
        {
            /// <summary>
            /// panel
            /// </summary>
            public SysUIPanel panel;

            /// <summary>
            /// panelId
            /// </summary>
            public SysUIPanelId panelId;
        }

        /// <summary>
        /// 動的に作成したUIパネル
        /// </summary>
        System.Collections.Generic.List<PanelInfo> panels_ = new System.Collections.Generic.List<PanelInfo>();

        /// <summary>
        /// 作成したUIパネルのnumber
        /// </summary>
        int genPanelId_ = 100;

        /// <summary>
        /// RayCastの優先度判定のためのID
        /// </summary>
        System.Collections.Generic.List<uint> raycastPriorityIds_ = new System.Collections.Generic.List<uint>();

        /// <summary>
        /// レイキャスト可能状態
        /// </summary>
        /// <remarks>
        /// 一時的にレイキャストを無効化したいときに使う
        /// ネットアクセス中、アニメ再生中などを想定
        /// </remarks>
        bool isEnableRaycast_ = true;

        /// <summary>
        /// UIのカメラ一覧
        /// </summary>
        System.Collections.Generic.List<UICamera> uiCameras_ = new System.Collections.Generic.List<UICamera>();

        /// <summary>
        /// Childカメラのclear flags
        /// </summary>
        CameraClearFlags clearFlags_ = CameraClearFlags.Depth;

        /// <summary>
        /// 指定したIDのUIPanelを取得取得する
        /// </summary>
        /// <param name="panelId">panel id</param>
        /// <returns>UIPanel</returns>
        public static SysUIPanel GetPanel( SysUIPanelId panelId )
        {
            // Delegates to getPanel_, which checks the four fixed IDs before it searches the
            // runtime-created panels.
            return instance.getPanel_( panelId );
        }

        /// <summary>
        /// UIPanelを作成する
        /// </summary>
        /// <param name="enabled">初期表示状態。false:非表示 true:表示</param>
        /// <param name="name">名前。デバッグ情報で使用。</param>
        /// <returns>作成したパネルのID</returns>
        public static SysUIPanelId CreatePanel( bool enabled, string name="" )
        {
            // Returns a fresh ID taken from a counter that starts at 100; see createPanel_.
            return instance.createPanel_(enabled, name);
        }

        /// <summary>
        /// 指定したIDのUIパネルを削除する
        /// </summary>
        /// <param name="panelId">削除するパネルのID</param>
        public static void DestroyPanel( SysUIPanelId panelId )
        {
            // Does nothing when instance is null, so the call is skipped rather than reaching
            // destroyPanel_.
            if(instance != null){
                instance.destroyPanel_(panelId);
            }        
        }

        /// <summary>
        /// 光線がヒットする優先度を設定する
        /// </summary>
        /// <param name="layerId">UILayerID</param>
        public static void PushRaycastPriority( SysUILayerId layerId )
        {
            if (instance != null) {
                // The layer ID is converted to a mask here, so the priority list stores masks, not
                // IDs. A pop must pass the same layer to remove the matching entry.
                instance.pushRaycastPriority_( SysLayerUtil.LayerMaskFromLayerId(layerId) );
            }
        }

        /// <summary>
        /// 光線がヒットする優先度を戻す
        /// </summary>
        /// <param name="layerId">UILayerID</param>
        public static void PopRaycastPriority( SysUILayerId layerId )
        {
            if (instance != null) {
                instance.popRaycastPriority_( SysLayerUtil.LayerMaskFromLayerId(layerId) );
            }
        }

        /// <summary>
        /// レイキャスト可能状態
        /// </summary>
        /// <remarks>
        /// 一時的にレイキャストを無効化したいときに使う
        /// ネットアクセス中、アニメ再生中などを想定
        /// </remarks>
        static public bool enableRaycast {
            get {
                // Reads false when there is no instance, which a caller cannot tell apart from
                // raycasts being disabled.
                return (instance != null) ? instance.enableRaycast_ : false;
            }
            set {
                if (instance != null) {
                    // Assigns through the instance property so the receiver mask is recomputed at
                    // once.
                    instance.enableRaycast_ = value;
                }
            }		
        }

        /// <summary>
        /// Raycastの対象になるlayermaskを指定する
		/// ** パネルマネージャ初期化後、各種アドオン初期化前に指定すること！！ **
        /// </summary>
        static public int additionalLayerMask {
			get {
                if (instance == null ) {
					return 0;
                }
				return instance.additionalLayerMask_;
			}
			set {
                if (instance == null ) {
                    return;
                }
				instance.additionalLayerMask_ = value;
				// Recomputes so the change reaches cameras that are already registered. Cameras
				// added later pick it up when AddUICamera recomputes.
				instance.updateRaycastPriority();
			}
		}

        /// <summary>
        /// UIのCameraにuiCameraを加える
        /// ** UIカメラの初期化は最後にやること！！ **
        /// </summary>
        static public void AddUICamera( UICamera uiCamera )
        {
            if (instance == null ) {
                return;
            }

			// Duplicates are not checked. Adding triggers a full recompute, so the new camera
			// receives the current receiver mask.
			instance.uiCameras_.Add( uiCamera );
            instance.updateRaycastPriority();
        }

        /// <summary>
        /// UIのCameraからuiCameraを取り除く
        /// </summary>
        static public void RemoveUICamera( UICamera uiCamera )
        {
            if (instance == null ) {
                return;
            }

			// List.Remove drops only the first matching entry and leaves that camera's current
			// eventReceiverMask as it was.
			instance.uiCameras_.Remove( uiCamera );
        }

        /// <summary>
        /// Cameraのclear flags
        /// </summary>
        static public CameraClearFlags clearFlags {
			get{
                if (instance == null) {
                    return CameraClearFlags.Nothing;
                }
				return instance.clearFlags_;
			}
			set{
                if (instance == null) {
                    return;
                }

				instance.clearFlags_ = value;
				// Applies only to cameras registered at this moment; cameras added later keep
				// whatever clear flags they already had.
				foreach( var uiCamera in instance.uiCameras_ ){
					uiCamera.GetComponent<Camera>().clearFlags = value;
				}
			}
		}

        /// <summary>
        /// カメラを取得する
        /// </summary>
        static public Camera camera {
            get{
                // Returns the serialized _camera field, or null when there is no instance.
                return (instance != null) ? instance._camera : null;
            }
        }

        /// <summary>
        /// 2DUIを作成する
        /// </summary>
        /// <param name="panelId">パネルID</param>
        /// <param name="anchor">align</param>
        /// <param name="prefab">プレハブ</param>
        /// <returns>インスタンス化したプレハブ</returns>
        public static GameObject Instantiate2d( SysUIPanelId panelId, SysUIAnchorType anchor, GameObject prefab )
        {
            // Resolves the panel by ID and lets the panel place the prefab at the given anchor.
            // The three overloads differ only in how much placement data they pass on.
            SysUIPanel panel = GetPanel( panelId );
            return panel.Instantiate2d( anchor, prefab );
        }

        /// <summary>
        /// 2DUIを作成する
        /// </summary>
        /// <param name="panelId">パネルID</param>
        /// <param name="anchor">aling</param>
        /// <param name="prefab">プレハブ</param>
        /// <param name="position">表示位置</param>
        /// <returns>インスタンス化したプレハブ</returns>
        public static GameObject Instantiate2d( SysUIPanelId panelId, SysUIAnchorType anchor, GameObject prefab, Vector2 position )
        {
            SysUIPanel panel = GetPanel( panelId );
            return panel.Instantiate2d( anchor, prefab, position );
        }

        /// <summary>
        /// 2DUIを作成する
        /// </summary>
        /// <param name="panelId">パネルID</param>
        /// <param name="anchor">aling</param>
        /// <param name="prefab">プレハブ</param>
        /// <param name="position">表示位置</param>
        /// <param name="scale">表示スケール</param>
        /// <returns>インスタンス化したプレハブ</returns>
        public static GameObject Instantiate2d( SysUIPanelId panelId, SysUIAnchorType anchor, GameObject prefab, Vector2 position, Vector2 scale )
        {
            SysUIPanel panel = GetPanel( panelId );
            return panel.Instantiate2d( anchor, prefab, position, scale );
        }

        /// <summary>
        /// 3DUIを作成する
        /// </summary>
        /// <param name="panelId">パネルID</param>
        /// <param name="prefab">プレハブ</param>
        /// <param name="posWorld">対象の座標</param>
        public static GameObject Instantiate3d( SysUIPanelId panelId, GameObject prefab, Vector3 posWorld )
        {
            // 3D variant: the panel positions the instance from a world position, and the second
            // overload also passes a UI-local offset.
            SysUIPanel panel = GetPanel( panelId );
            return panel.Instantiate3d( prefab, posWorld );
        }

        /// <summary>
        /// 3DUIを作成する
        /// </summary>
        /// <param name="panelId">パネルID</param>
        /// <param name="prefab">プレハブ</param>
        /// <param name="posWorld">対象の座標</param>
        /// <param name="posAddUI">UIの追加位置（UIローカル座標）</param>
        public static GameObject Instantiate3d( SysUIPanelId panelId, GameObject prefab, Vector3 posWorld, Vector3 posAddUI )
        {
            SysUIPanel panel = GetPanel( panelId );
            return panel.Instantiate3d( prefab, posWorld, posAddUI );
        }

        /// <summary>
        /// 3DUIを調整する
        /// </summary>
        /// <param name="ui">UI</param>
        /// <param name="posWorld">対象の位置</param>
        public static void Adjust3d( Transform ui, Vector3 posWorld )
        {
            // Shorthand for an offset of zero.
            Adjust3d(ui, posWorld, Vector3.zero);
        }

        /// <summary>
        /// 3DUIを調整する
        /// </summary>
        /// <param name="ui">UI</param>
        /// <param name="posWorld">対象の位置</param>
        /// <param name="posAddUI">UIの追加位置（UIローカル座標）</param>
        public static void Adjust3d( Transform ui, Vector3 posWorld, Vector3 posAddUI )
        {
            // Projects with Camera.main rather than the serialized _camera, so the world position
            // must be seen by the scene's main-tagged camera.
            Vector3 posScreen = Camera.main.WorldToScreenPoint( posWorld );

            // SysCameraClip converts the screen point into GUI coordinates relative to the centre
            // side.
            Vector3 posGUI = SysCameraClip.instance.ScreenToGUIPos3(posScreen, SysCameraClip.Side.Center);
            posGUI.z = 0f; // depth は考慮しない

            ui.transform.SetLocalPosition( posGUI + posAddUI );
            // Scale is reset to one on every call, which overwrites any scale set elsewhere.
            ui.transform.SetLocalScale( Vector3.one );
        }

        /// <summary>
        /// 指定したIDのUIパネルを取得する
        /// </summary>
        /// <param name="panelId">id</param>
        /// <returns></returns>
        SysUIPanel getPanel_( SysUIPanelId panelId )
        {
            // The four fixed IDs map to the serialized panels and are checked before the runtime
            // list.
            if( panelId == SysUIPanelId.Debug ) {
                return _debugPanel;
            }
            if( panelId == SysUIPanelId.System ){
                return _systemPanel;
            }
            if( panelId == SysUIPanelId.Dialog ){
                return _dialogPanel;
            }
            if( panelId == SysUIPanelId.Main ){
                return _mainPanel;
            }

            // Any other ID is matched exactly against the IDs handed out by createPanel_.
            return panels_.Find( p => p.panelId == panelId ).panel;
        }

        /// <summary>
        /// UIパネルを作成する
        /// </summary>
        /// <param name="enabled">初期表示状態。false:非表示 true:表示</param>
        /// <param name="name">名前。デバッグ情報で使用。</param>
        /// <returns>作成したパネルのID</returns>
        SysUIPanelId createPanel_( bool enabled, string name )
        {
            // Instantiates the prefab as a child of the UIRoot and takes its SysUIPanel. The
            // camera is assigned right away, because Start only covers the four serialized panels.
            SysUIPanel ui = _prefabPanel.InstantiateAsChild(_uiRoot.transform).GetComponent<SysUIPanel>();
            ui.SetCamera( _camera );
            // Visibility is set through alpha only, so a hidden panel's GameObject stays active.
            ui.panel.alpha = enabled ? 1f : 0f;
            ui.gameObject.name = "UIPanel(" + name + ")";

            // IDs come from a counter and are never reused. For example, the first call yields 100
            // and the second yields 101, even if 100 has since been destroyed.
            SysUIPanelId panelId = (SysUIPanelId)genPanelId_;
            genPanelId_++;

            panels_.Add( new PanelInfo(){ panel = ui, panelId = panelId });

            return panelId;
        }

        /// <summary>
        /// パネルを削除する
        /// </summary>
        /// <param name="panelId">id</param>
        void destroyPanel_( SysUIPanelId panelId )
        {
            PanelInfo info = panels_.Find( p => p.panelId == panelId );
            // An unknown ID is reported through SysDebug.VerifyNotNull and then ignored. The fixed
            // panels are not in panels_, so their IDs take this path and are never destroyed here.
            if( !SysDebug.VerifyNotNull( info, "panelId{0}: panel not found", panelId ) ){
                return;
            }
            panels_.Remove(info);
            // The entry is removed from the list before the object is destroyed, so later lookups
            // no longer find it.
            GameObject.Destroy( info.panel.gameObject );
        }

        /// <summary>
        /// 光線がヒットする優先度を設定する
        /// </summary>
        /// <param name="layerMask">UILayerMask</param>
        void pushRaycastPriority_( SysUILayerMask layerMask )
        {
            // Entries behave as a multiset: pushing the same layer twice needs two pops before it
            // stops affecting the mask.
            raycastPriorityIds_.Add( (uint)layerMask );
            updateRaycastPriority();
        }

        /// <summary>
        /// 光線がヒットする優先度を戻す
        /// </summary>
        /// <param name="layerMask">UILayerMask</param>
        void popRaycastPriority_( SysUILayerMask layerMask )
        {
            // Removes one occurrence. Popping a mask that was never pushed leaves the list
            // unchanged but still recomputes.
            raycastPriorityIds_.Remove( (uint)layerMask );
            updateRaycastPriority();
        }

        /// <summary>
        /// 光線のLayerMaskを更新する
        /// </summary>
        void updateRaycastPriority()
        {
            // Precedence, in order: disabled raycasts give 0; an empty priority list gives the
            // full range plus the extra mask; otherwise the lowest pushed mask limits the range.
            int layerMask = 0;
            if(!enableRaycast_){
                layerMask = 0; // full exclude
            }else{
                if( raycastPriorityIds_.Count == 0 ){
                    // With nothing pushed, layers 28 to 31 (the bits of 0xF0000000) receive
                    // events, plus additionalLayerMask_.
                    layerMask = unchecked((int)0xF0000000); // full include
					layerMask |= additionalLayerMask_;
                }else{
                    // The smallest pushed value decides the result, whatever order the masks were
                    // pushed in.
                    uint minValue = uint.MaxValue;
                    foreach( var id in raycastPriorityIds_ ){
                        if( minValue > id ){
                            minValue = id;
                        }
                    }
                    // For a one-bit mask, this keeps that bit and every lower bit, then clips the
                    // result to bits 28–31. Example: minValue 0x20000000 gives 0x3FFFFFFF, which
                    // is masked to 0x30000000, so layers 28 and 29 receive events while 30 and 31
                    // do not. additionalLayerMask_ is not added on this path.
                    uint layerArea = minValue * 2 - 1;
                    layerMask = unchecked ((int)(layerArea & 0xF0000000)); // prio exclude
                }
            }

            foreach( var uiCamera in uiCameras_ ){
                // Every registered camera receives the same mask.
                uiCamera.eventReceiverMask = layerMask;
            }
        }

        /// <summary>
        /// レイキャスト可能状態
        /// </summary>
        /// <remarks>
        /// 一時的にレイキャストを無効化したいときに使う
        /// ネットアクセス中、アニメ再生中などを想定
        /// </remarks>
        public bool enableRaycast_ {
            get { return isEnableRaycast_; }
            set {
                // Each assignment recomputes the mask, so re-enabling restores whatever the
                // current priority list and extra mask imply.
                isEnableRaycast_ = value;
                updateRaycastPriority();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Start()
        {
            // Only serialized panels that are assigned get the camera here; runtime panels receive
            // it in createPanel_.
            if( _debugPanel != null ) { _debugPanel.SetCamera( _camera ); }
            if( _systemPanel != null ) { _systemPanel.SetCamera( _camera ); }
            if( _dialogPanel != null ) { _dialogPanel.SetCamera( _camera ); }
            if( _mainPanel != null ) { _mainPanel.SetCamera( _camera ); }
        } 
    }
    /// <summary>
    /// HTTPS証明書処理
    /// </summary>
    public class SysHttpCertification : SysSingletonBase<SysHttpCertification>
    {
        /// <summary>
        /// セットアップ完了
        /// </summary>
        bool isSetup_ = false;

        /// <summary>
        /// セットアップ完了
        /// </summary>
        public bool isSetup
        {
            get{ return isSetup_; }
        }

        /// <summary>
        /// HTTPS証明書リクエスト時にハンドリングするリモート証明書の設定
        /// </summary>
        void Awake()
        {
            // ServicePointManager is process-wide, so this callback decides certificate acceptance
            // for every connection that uses it, not only those started by this object.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ( cbRemoteCertificateValidation );
            // With this off, revocation status is not part of the checks whose result reaches the
            // callback.
            System.Net.ServicePointManager.CheckCertificateRevocationList = false;

            // Set last, so isSetup reads true only once both settings are in place.
            isSetup_ = true;
        }

        /// <summary>
        /// SSL認証コールバック
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="certificate">certificate</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">sslPolicyErrors</param>
        /// <returns>true:正常 false:エラー</returns>
        bool cbRemoteCertificateValidation( object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors )
        {
            // Collects certificate, policy-error and chain details into one log entry before the
            // accept/reject decision.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("Certificate:{0}\n", certificate.GetName());
            builder.AppendFormat("SerialNumber:{0}\n", certificate.GetSerialNumberString());
            builder.AppendFormat("CertHash:{0}\n", certificate.GetCertHashString());
            builder.AppendFormat("EffectiveDate:{0}\n", certificate.GetEffectiveDateString());
            builder.AppendFormat("ExpirationDate:{0}\n", certificate.GetExpirationDateString());
            builder.AppendFormat("Format:{0}\n", certificate.GetFormat());
            builder.AppendFormat("HashCode:{0}\n", certificate.GetHashCode());
            builder.AppendFormat( "IssuerName:{0}\n", certificate.GetIssuerName());

            //証明書エラー情報を追加
            builder.AppendFormat("SSL Cert Error:{0}\n", sslPolicyErrors.ToString());

            //チェイン情報
            builder.AppendFormat("Chain Element Information\n");
            builder.AppendFormat("Number of chain elements: {0}\n", chain.ChainElements.Count);
            builder.AppendFormat("Chain elements synchronized? {0}\n", chain.ChainElements.IsSynchronized);
 
            foreach(System.Security.Cryptography.X509Certificates.X509ChainElement element in chain.ChainElements)
            {
                builder.AppendFormat("==================\n");
                builder.AppendFormat("Element issuer name: {0}\n", element.Certificate.Issuer);
                builder.AppendFormat("Element certificate valid until: {0}\n", element.Certificate.NotAfter);
                builder.AppendFormat("Element certificate is valid: {0}\n", element.Certificate.Verify());
                builder.AppendFormat("Element error status length: {0}\n", element.ChainElementStatus.Length);
                builder.AppendFormat("Element information: {0}\n", element.Information);
                builder.AppendFormat("Number of element extensions: {0}\n", element.Certificate.Extensions.Count);

                // Per-element statuses are listed only when the overall chain reports at least one
                // status entry.
                if (chain.ChainStatus.Length >= 1)
                {
                    builder.AppendFormat("--------\n");

                    for (int index=0;index<element.ChainElementStatus.Length;index++)
                    {
                        // Writes each status code followed by its information text, one per line.
                        builder.AppendFormat(element.ChainElementStatus[index].Status.ToString()+"\n");
                        builder.AppendFormat(element.ChainElementStatus[index].StatusInformation.ToString()+"\n");
                    }
                }
            }

            SysDebug.Log(builder.ToString());

            // The decision rests only on sslPolicyErrors; the chain data above is logged but not
            // otherwise used.
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
            {
                SysDebug.Log("[Certificate] Failed.");
                return false;
            }

            SysDebug.Log("[Certificate] Success.");
            return true;
        }
    }
}
