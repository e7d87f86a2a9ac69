/*
 * Plays a 2D cut-in panel with a monster texture, name labels and an optional combine gauge, and
 * records its current stage in NowPhase. Setup stores the name, blanks the textures and starts an
 * asynchronous texture load. StartCutin then runs the in, loop and out clips through coroutines.
 * Both StartCutin overloads start and stop the coroutines by string name. That is what lets
 * StartCutin cancel a running sequence before it begins a new one.
 */
using Rpg.Battle.Data;
using System.Collections;
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle
{   
    public class GearBurstCutin2DView : MonoBehaviour
    {
        /// <summary>
        /// Hide and SlideOut count as cut out, and SlideIn and Show count as cut in. Start sets the
        /// phase to Hide.
        /// </summary>
        public enum Phase
        {
            Hide = 0,
            SlideIn,
            Show,
            SlideOut,
        }

        [SerializeField]
        private Animation anim;

        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UITexture[] textures;

        [SerializeField]
        private UILabel[] names;

        [SerializeField]
        private RpgIfGauge combineGauge;

        public GearBurstCutin2DView.Phase NowPhase { get; private set; }

        public bool IsCutin
        {
            get { return NowPhase == Phase.SlideIn || NowPhase == Phase.Show; }
        }

        public bool IsCutout
        {
            get { return NowPhase == Phase.SlideOut || NowPhase == Phase.Hide; }
        }

        public string Name { get; private set;}

        public bool IsPlaying
        {
            get { return this.anim.isPlaying; }
        }

        public float CombineTerm
        {
            set
            {
                if (this.combineGauge != null)
                {
                    // A positive value shows the gauge clamped to 0..1, so 1.4 shows as full. Zero
                    // or a negative value hides it. Nothing happens when no gauge is assigned.
                    if (value > 0f)
                    {
                        this.combineGauge.gameObject.SetActive(true);
                        this.combineGauge.amount = Mathf.Clamp01(value);
                    }
                    else
                    {
                        this.combineGauge.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void Start()
        {
            this.NowPhase = Phase.Hide;
            this.root.SetActive(false);
            CombineTerm = 0f;
        }

        public void Setup(string gbName, int monsterId)
        {
            this.Name = gbName;
            foreach (UITexture tex in this.textures)
            {
                tex.mainTexture = null;
                tex.enabled = false;
            }

            // A later Setup does not stop an earlier load, so whichever load finishes last sets
            // the textures.
            StartCoroutine("LoadMonsterTexture", monsterId);
        }

        public void ShowName(bool tf)
        {
            // False writes an empty string to every label but keeps the stored Name.
            string str = (tf) ? this.Name : "";
            foreach (UILabel label in this.names)
            {
                label.text = str;
            }
        }

        public void StartCutin()
        {
            StopCoroutine("PlayCutin");
            StopCoroutine("PlayCutinout");
            StartCoroutine("PlayCutinout");
        }

        /// <summary>
        /// True slides the panel in and leaves it in the loop clip at Show. False slides it out and
        /// ends with the root hidden.
        /// </summary>
        public void StartCutin(bool inout)
        {
            StopCoroutine("PlayCutin");
            StopCoroutine("PlayCutinout");
            StartCoroutine("PlayCutin", inout);
        }

        private IEnumerator PlayCutinout()
        {
            // Steps PlayCutin by hand and yields one frame for each inner step. The in pass ends
            // right after it starts the loop clip, and the out pass starts in the same frame, so
            // Show is passed through without the loop being seen.
            IEnumerator cutin = this.PlayCutin(true);
            while (cutin.MoveNext())
            {
                yield return null;
            }

            cutin = this.PlayCutin(false);
            while (cutin.MoveNext())
            {
                yield return null;
            }
        }

        private IEnumerator PlayCutin(bool inout)
        {
            if (inout)
            {
                this.root.SetActive(true);
                this.anim.Play("GearBurst_in_01");
                this.NowPhase = Phase.SlideIn;
                // Waits for the in clip to finish before it switches to the loop clip and the Show
                // phase.
                while (this.anim.isPlaying)
                {
                    yield return null;
                }

                this.anim.Play("GearBurst_loop_01");
                this.NowPhase = Phase.Show;
            }
            else
            {
                this.anim.Play("GearBurst_out_01");
                this.NowPhase = Phase.SlideOut;
                while (this.anim.isPlaying)
                {
                    yield return null;
                }

                // The root is hidden only after the out clip finishes.
                this.root.SetActive(false);
                this.NowPhase = Phase.Hide;
            }
        }

        private IEnumerator LoadMonsterTexture(int monsterId)
        {
            // The id is reduced to seven digits and zero-padded, so 123 gives mo_0000123_L.png and
            // 12345678 gives mo_2345678_L.png.
            string path = BattleResources.GearBurstMonster2dPath(string.Format("mo_{0:D7}_L.png", monsterId % 10000000));
            SysDebug.Log("GearBurst Monster Texture : " + path);
            var request = default(SysResourceRequest);
            // Allows up to five attempts. The counter drops before each load, and the loop repeats
            // only while the request has errored and attempts remain.
            var tryCount = 5;
            do
            {
                tryCount--;
                request = SysResourceLoader.Load(path, true);
                while (request.isBusy)
                {
                    yield return null;
                }
            } while (request.isError && tryCount > 0);
            // A failed load or a non-texture asset leaves tex2d null, which clears and disables
            // every texture.
            Texture tex2d = request.asset as Texture;
            bool isEnable = (tex2d != null);
            foreach (UITexture texture in this.textures)
            {
                texture.mainTexture = tex2d;
                texture.enabled = isEnable;
            }
        }
    }
}
