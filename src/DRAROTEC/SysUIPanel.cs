using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// UIパネル
	/// An NGUI panel with one anchor object per SysUIAnchorType under it; UI is put under an
	/// anchor (2D) or placed over a world position (3D). An anchor missing from the panel is made
	/// when first asked for.
	/// </summary>
	public class SysUIPanel : MonoBehaviour
	{
		/// <summary>
		/// NGUIのパネル
		/// </summary>
		[SerializeField]
		UIPanel _panel;

		/// <summary>
		/// アンカー（SysUIAnchorType の順）
		/// </summary>
		[SerializeField]
		Transform[] _anchors;

		Camera camera_;

		public UIPanel panel
		{
			get {
				if( _panel == null ){
					_panel = GetComponent<UIPanel>();
				}
				return _panel;
			}
		}

		public void SetCamera( Camera camera )
		{
			camera_ = camera;
		}

		/// <summary>
		/// アンカーを取得する
		/// </summary>
		public Transform GetAnchor( SysUIAnchorType anchor )
		{
			int count = System.Enum.GetValues( typeof( SysUIAnchorType ) ).Length;
			if( _anchors == null || _anchors.Length < count ){
				var anchors = new Transform[ count ];
				if( _anchors != null ){
					System.Array.Copy( _anchors, anchors, _anchors.Length );
				}
				_anchors = anchors;
			}
			if( _anchors[ (int)anchor ] == null ){
				var go = new GameObject( anchor.ToString() );
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.layer = gameObject.layer;
				_anchors[ (int)anchor ] = go.transform;
			}
			return _anchors[ (int)anchor ];
		}

		/// <summary>
		/// アンカーの子にする（ローカルの位置・大きさはそのまま）
		/// </summary>
		public void AddToAnchor( SysUIAnchorType anchor, GameObject go )
		{
			Transform trs = go.transform;
			Vector3 position = trs.localPosition;
			Quaternion rotation = trs.localRotation;
			Vector3 scale = trs.localScale;
			trs.parent = GetAnchor( anchor );
			trs.localPosition = position;
			trs.localRotation = rotation;
			trs.localScale = scale;
		}

		public GameObject Instantiate2d( SysUIAnchorType anchor, GameObject prefab )
		{
			return prefab.InstantiateAsChild( GetAnchor( anchor ) );
		}

		public GameObject Instantiate2d( SysUIAnchorType anchor, GameObject prefab, Vector2 position )
		{
			return prefab.InstantiateAsChild( GetAnchor( anchor ), new Vector3( position.x, position.y, 0f ) );
		}

		public GameObject Instantiate2d( SysUIAnchorType anchor, GameObject prefab, Vector2 position, Vector2 scale )
		{
			return prefab.InstantiateAsChild( GetAnchor( anchor ), new Vector3( position.x, position.y, 0f ), Quaternion.identity, new Vector3( scale.x, scale.y, 1f ) );
		}

		/// <summary>
		/// 3DUIを作成する（ワールド座標の位置に合わせる）
		/// </summary>
		public GameObject Instantiate3d( GameObject prefab, Vector3 posWorld )
		{
			return Instantiate3d( prefab, posWorld, Vector3.zero );
		}

		public GameObject Instantiate3d( GameObject prefab, Vector3 posWorld, Vector3 posAddUI )
		{
			GameObject go = prefab.InstantiateAsChild( GetAnchor( SysUIAnchorType.Center ) );
			SysUIPanelManager.Adjust3d( go.transform, posWorld, posAddUI );
			return go;
		}
	}
}
