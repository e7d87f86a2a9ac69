/*
 * Builds the battle background, shakes the camera, and fits the spawn points to the screen shape.
 * Awake records the main camera's start position as CamOrg and places the wallpaper a fixed
 * distance in front of the camera, facing it. It then shifts and scales the hunter and monster
 * spawn points for screens that do not count as 16:9. SetBGTexture swaps the wallpaper texture and
 * rebuilds the quad, which also sets shakeRange. ShakeCam offsets the camera from CamOrg by
 * multiples of shakeRange, so a shake started before any background is built leaves the camera
 * still.
 */
using System;
using System.Collections;
using UnityEngine;
using DRAROTEC;
using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    public class BattleFieldView : MonoBehaviour
    {
        // ハンタースポーン位置
        [SerializeField]
        Transform[] hunterPos;

        // モンスタースポーン位置
        [SerializeField]
        Transform[] monsterPos;

        [SerializeField]
        GameObject wallPaper;

        [Serializable]
        public struct Resolution
        {
            public int height;
            public int width;
        };

        [SerializeField] public Resolution[] aspectRatio3x2;    //専用の立ち位置が定義されているアスペクト比の解像度リスト(3x2)
        public Resolution[] aspectRatio16x9;                    //専用の立ち位置が定義されているアスペクト比の解像度リスト(16x9)

        [SerializeField] float distance = 500;

        /// <summary>
        /// Source texture size in pixels: CreateWallPaper keeps this width-to-height ratio for the
        /// quad and maps texHeight - 2 * marginHeight pixels onto the camera's orthographic size.
        /// </summary>
        [SerializeField] int texWidth = 1380;
        [SerializeField] int texHeight = 2020;
        [SerializeField] int marginHeight = 50; // 上下に移動できる余白
        [SerializeField] float top = -11.8f;
        [SerializeField] float bottom = 30.8f;

        private MeshRenderer meshRenderer;  // 静止なのでキャッシュ

        // シェイク
        private float shakeRange;
        private float attenWidth;
        private float attenHeight;
        private float shakeDelta;

        public Transform CachedTrans { get; private set; }
        public Transform CamTrans { get; private set; }
        /// <summary>
        /// Captured once in Awake: every shake frame computes the camera position from this, and
        /// StopShake restores it, so offsets never build on each other.
        /// </summary>
        public Vector3 CamOrg { get; private set; }

        void Awake()
        {
            CachedTrans = transform;

            meshRenderer = wallPaper.GetComponentInChildren<MeshRenderer>();

            CamTrans = Camera.main.transform;

            CamOrg = CamTrans.position;

            var trans = wallPaper.transform;

            trans.position = CamOrg + CamTrans.forward * distance;
            trans.LookAt(CamTrans.position, CamTrans.up);

            // Rescales the spawn points' current local values, so a second call would scale them
            // again; Awake is its only caller.
            AdjustForAspectRatio();

            SysDebug.Log("Create FieldView !");
        }

        void OnDestroy()
        {
        }

        public UnityEngine.Transform GetHunterPos(int index)
        {
            // An index at or past the array length returns the field's own transform, so extra
            // units are placed at the field's position.
            return (index < hunterPos.Length) ? hunterPos[index] : CachedTrans;
        }
        public UnityEngine.Transform GetMonsterPos(int index)
        {
            return (index < monsterPos.Length) ? monsterPos[index] : CachedTrans;
        }

        /// <summary>
        /// 背景テクスチャの設定
        /// </summary>
        public void SetBGTexture(string assetName)
        {
            if (meshRenderer != null)
            {
                if (string.IsNullOrEmpty(assetName))
                {
                    assetName = "tex_btl_bg_001";
                }

                // .psd is appended to the resource path. The as-cast yields null when the loaded
                // asset is not a Texture, and then neither the material nor the quad changes.
                string textureFileName = BattleResources.BGTexturePath(assetName) + ".psd";

                Texture texture = SysResourceLoader.Load(textureFileName).asset as Texture;

                if (texture != null)
                {
                    meshRenderer.material.mainTexture = texture;

                    MeshFilter meshFilter = meshRenderer.GetComponent<MeshFilter>();
                    
                    if (meshFilter != null)
                    {
                        CreateWallPaper(meshFilter);
                    }
                }
            }
        }

        // ----------------------------------------
        // 画面の揺れを開始
        public void StartShake(ShakeCamSpec spec)
        {
            if (spec != null)
            {
                float hattn = spec.shakeHRate * 0.01f;
                float vattn = spec.shakeVRate * 0.01f;

                StartShake(spec.duration, spec.decay, hattn, vattn, spec.delta);
            }
        }

        // 画面の揺れを開始
        public void StartShake(float duration, float decay, float attenWidth = 1.0f, float attenHeight = 1.0f, float shakeDelta = 0.05f)
        {
            // 実行中のコルーチンを停止
            StopCoroutine("ShakeCam");

            // パラメータセット
            this.attenWidth = attenWidth;
            // These fields are shared with the coroutine, which reads them every frame, so the
            // previous run is stopped before they are overwritten.
            this.attenHeight = attenHeight;
            this.shakeDelta = shakeDelta;

            // シェイク
            StartCoroutine("ShakeCam", new Tuple<float,float>(decay, duration));
        }

        // 画面の揺れを停止
        public void StopShake()
        {
            // Only a ShakeCam started by name is stopped this way. The camera is then put back at
            // CamOrg, because a stopped coroutine never reaches its own reset.
            StopCoroutine("ShakeCam");
            CamTrans.position = CamOrg;
        }

        /// <summary>
        /// 背景板作成処理
        /// </summary>
        private void CreateWallPaper(MeshFilter meshFilter)
        {
            Mesh mesh = meshFilter.mesh;

            Vector3[] vertices = mesh.vertices;

            // Worked example with the defaults and an orthographic size of 9.6: correction = 9.6 /
            // (2020 - 100) = 0.005, tiltVertex = 2020 * 0.005 = 10.1, and correctWidth = 10.1 *
            // 1380 / 2020 = 6.9. The quad's half-height of 10.1 then exceeds the visible 9.6,
            // leaving 0.5 units of texture past the top and bottom edges. Only vertices 0 to 3 are
            // rewritten, and the mesh's existing triangles are reused.
            float correction = Camera.main.orthographicSize / (texHeight - 2 * marginHeight);

            float tiltVertex = texHeight * correction;
            float correctWidth = tiltVertex * ((float)texWidth / (float)texHeight);

            SysDebug.Log(string.Format("OrthSize {0} : texHeight {1} : marginHeight {2}", Camera.main.orthographicSize, texHeight,marginHeight));

            vertices[0] = new Vector3(correctWidth, 0, -tiltVertex);
            vertices[1] = new Vector3(-correctWidth, 0, tiltVertex);
            vertices[2] = new Vector3(correctWidth, 0, tiltVertex);
            vertices[3] = new Vector3(-correctWidth, 0, -tiltVertex);

            mesh.vertices = vertices;

            // One margin in world units (0.25 in the example above). It is the largest offset
            // ShakeCam applies on each axis when both amplitude factors are 1.
            shakeRange = marginHeight * correction;
        }
        
        /// <summary>
        /// カメラシェイク
        /// </summary>
        IEnumerator ShakeCam(Tuple<float, float> shakeParam)
        {
            float decay = shakeParam.Value1;
            float endTime = Time.time + shakeParam.Value2;

            float passTime = 0.0f;
            float recp = 1.0f / decay;

            bool isShakeCam = true;

            // Two stages. While isShakeCam is true, decay is untouched, so rate = decay * recp = 1
            // and the shake runs at full amplitude. After endTime, decay counts down by frame time
            // and the rate falls linearly to zero. Example: duration 0.5 and decay 0.2 give 0.5 s
            // of full shake; 0.1 s into the fade, rate = 0.1 * 5 = 0.5. A decay of zero or less
            // keeps rate at 1 and ends the loop once the duration passes.
            while (isShakeCam || decay > 0.0f)
            {
                passTime += Time.deltaTime;

                // A new random offset is picked only after shakeDelta seconds have built up.
                // Subtracting instead of zeroing keeps the remainder, so the default 0.05 gives
                // about 20 picks a second, and after a long frame the backlog is worked off one
                // pick per frame.
                if (passTime > shakeDelta)
                {
                    float rate = (decay > 0.0f) ? decay * recp : 1.0f;
                   
                    float wofs = (UnityEngine.Random.value * 2.0f - 1.0f) * attenWidth;
                    float hofs = (UnityEngine.Random.value * 2.0f - 1.0f) * attenHeight;

                    CamTrans.position = CamOrg + (CamTrans.right * (shakeRange * wofs) + CamTrans.up * (shakeRange * hofs)) * rate;

                    passTime -= shakeDelta;
                }

                if (isShakeCam)
                {
                    if (Time.time > endTime)
                    {
                        isShakeCam = false;
                    }
                }
                else
                {
                    decay -= Time.deltaTime;
                }

                yield return null;
            }
            CamTrans.position = CamOrg;
        }

        /// <summary>
        /// 解像度調整
        /// </summary>
        private void AdjustForAspectRatio()
        {
            // Adding 0.5 before the cast rounds the positive clip size to the nearest whole pixel,
            // so it can equal a Resolution entry exactly.
            int curWidth = (int)(DRAROTEC.SysCameraClip.Width  + 0.5f);
            int curHeight = (int)(DRAROTEC.SysCameraClip.Height + 0.5f);

            //16:9のアスペクト比?
            if (this.IsAspectRatio16x9(curHeight, curWidth))
            {
                DRAROTEC.SysDebug.Log("adjust for 16:9");
                //なんも処理しない
            }
            else
            {
                // World points at X = top and X = bottom are projected into the viewport, and
                // their Y gap sets the scale. Example: a gap of 0.8 gives scale 1.25 and a base
                // offset of -0.2, which becomes -2 on 3:2 screens and -3 on other shapes. This
                // local distance hides the wallpaper distance field.
                Vector3 topPos_ = Camera.main.WorldToViewportPoint(Vector3.right * top);
                Vector3 bottomPos_ = Camera.main.WorldToViewportPoint(Vector3.right * bottom);
                float distance = (topPos_.y - bottomPos_.y);
                float scale = 1f / distance;
                float offset = distance - 1f;

                float moveOffset = 1f;
                if (this.IsAspectRatio3x2(curHeight, curWidth))     //3:2のアスペクト比ならば
                {
                    DRAROTEC.SysDebug.Log("adjust for 3:2");
                    offset *= 10f;
                    moveOffset = 0.85f;
                }
                else //それ以外
                {
                    DRAROTEC.SysDebug.Log("adjust for other");
                    offset *= 15f;
                    moveOffset = 0.85f;
                }

                DRAROTEC.SysDebug.Log("Screen Adjust Scale  : " + scale);
                DRAROTEC.SysDebug.Log("Screen Adjust Offset : " + offset);

                foreach (Transform hunter in this.hunterPos)
                {
                    hunter.localPosition = new Vector3(hunter.localPosition.x * scale + offset, hunter.localPosition.y, hunter.localPosition.z);
                    hunter.localScale = Vector3.one * scale;
                }

                foreach (Transform monster in this.monsterPos)
                {
                    monster.localPosition = new Vector3(monster.localPosition.x * scale + offset, monster.localPosition.y, monster.localPosition.z);
                    monster.localScale = Vector3.one * scale;
                }

                if (RpgUIManager.ctrlButton != null)
                {
                    RpgUIManager.ctrlButton.transform.localScale = Vector3.one * moveOffset;
                }
            }
        }

        /// <summary>
        /// アスペクト比が3:2かどうか
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private bool IsAspectRatio3x2(int height, int width)
        {
            // Cross-multiplied check, true when height is 3/2 of width: 640 wide by 960 high gives
            // 960 * 2 = 640 * 3 = 1920. Other sizes count only if listed exactly in
            // aspectRatio3x2.
            if (height * 2 == width * 3)
            {
                return true;             //3:2のアスペクト比（もっとも一般的な画面サイズ）
            }
            else
            {
                for (int i = 0; i < this.aspectRatio3x2.Length; i++)     //特殊解像度リストを走査
                {
                    if (this.aspectRatio3x2[i].height == height && this.aspectRatio3x2[i].width == width)
                    {
                        return true;     //特殊解像度リストに定義されているアスペクト
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// アスペクト比が16:9かどうか
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private bool IsAspectRatio16x9(int height, int width)
        {
            // True when height is 16/9 of width, for example 1080 by 1920 (1920 * 9 = 1080 * 16 =
            // 17280), or when the size is listed exactly in aspectRatio16x9.
            if (height * 9 == width * 16)
            {
                return true;     //アスペクト比が変わらないので処理しない
            }
            else
            {
                for (int i = 0; i < this.aspectRatio16x9.Length; i++)     //特殊解像度リストを走査
                {
                    if (this.aspectRatio16x9[i].height == height && this.aspectRatio16x9[i].width == width)
                    {
                        return true;     //特殊解像度リストに定義されているアスペクト
                    }
                }

                return false;
            }
        }
    }
}
