using UnityEngine;
using DRAROTEC;

/// <summary>
/// Placeholder that loads the prefab at path and replaces itself with an instance at the same local
/// pose.
/// </summary>
public class ProxyObject : MonoBehaviour {
    [SerializeField] string path;
    [SerializeField] bool isAsync;
    SysResourceRequest request;
    
    private void Start () {
        if( !string.IsNullOrEmpty(path) ) {
         	request = SysResourceLoader.Load(path, isAsync, false);
        }
    }
    
    private void Update () {
        // A load that never yields a prefab leaves the placeholder polling every frame.
        if(request != null && request.isDone) {
            GameObject prefab = request.prefab;
            if(prefab != null) {
                Transform trans = transform;
                prefab.InstantiateAsChild(trans.parent, trans.localPosition, trans.localRotation, trans.localScale);
                DestroyObject(gameObject);
            }
        }
    }
}
