/*
 * Runs an on-screen viewer that swaps a character model by weapon type and gender, assigns head,
 * body, arm and weapon IDs, and controls the model's animation, outline width, face materials,
 * shadow grid, light and a sphere. OnGUI only stores button, toggle and text-field results in
 * fields, apart from the animation slider, which it applies directly. Update then calls the
 * handler for each flag that is true. Part, weapon, gender and set changes all end in
 * ChangeBaseModel, which destroys the instance in go and builds a new one from BaseModels or
 * SimBaseModels indexed by WeaponNumber. After the rebuild it reapplies the display modes, idle
 * motion, outline, face materials and shadow state. The weapon, full-set and face lists are filled
 * once in Start by scanning asset folders, and the next and previous buttons step through them
 * with wrap-around, turning file paths back into ID strings.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using DRAROTEC;

namespace viewer
{
    /// <summary>
    /// Both model arrays need one prefab for each WeaponType value, in enum order. Each prefab also
    /// needs an Animation component and a direct child named shadow_grid, because every rebuild
    /// indexes the arrays by WeaponNumber and looks these up without null checks.
    /// </summary>
    public class TestHunterView : MonoBehaviour
    {
        /// <summary>
        /// Every Transform under the current instance, read again after each rebuild so it matches
        /// the current go.
        /// </summary>
        private Transform[] bones;
        private Transform parent;
        /// <summary>
        /// The live model instance. Each rebuild destroys it with DestroyImmediate and replaces it,
        /// so anything taken from the old instance, such as shadow, has to be fetched again
        /// afterwards.
        /// </summary>
        private GameObject go;

        /// <summary>
        /// Used for rebuilds while the base toggle is on, indexed by WeaponNumber.
        /// </summary>
        [SerializeField]
        private GameObject[] BaseModels;
        /// <summary>
        /// Used while the base toggle is off, which includes Start, where entry 0 is taken.
        /// </summary>
        [SerializeField]
        private GameObject[] SimBaseModels;

        /// <summary>
        /// Captions for the part selection grid. The selected index (0 Head, 1 Body, 2 Arm) is the
        /// one part that Black leaves unchanged.
        /// </summary>
        string[] selCaptions = { "Head", "Body", "Arm" };


        /// <summary>
        /// The head, body, arm and weapon text fields are only typed values, and they reach the
        /// model only when Renew passes them on. headId and its siblings hold the IDs that were
        /// last recorded.
        /// </summary>
        [SerializeField]
        private string head;

        [SerializeField]
        private string body;

        [SerializeField]
        private string arm;

        [SerializeField]
        private string weapon;

        private bool weaponNextButton;
        private bool weaponPrevButton;

        /// <summary>
        /// The last part IDs accepted by GetPartsModel. The Naked handlers save these before
        /// swapping a part out.
        /// </summary>
        private string headId;
        private string bodyId;
        private string armId;
        private string weaponId;

        /// <summary>
        /// One ID used for all four parts at once. AllSetNext and AllSetPrev overwrite it from the
        /// list, and the skip methods shift it by 100000.
        /// </summary>
        [SerializeField]
        private string allSet;
        private bool allSetChangeButton;
        private bool allSetNextButton;
        private bool allSetPrevButton;
        private bool allSetNextSkipButton;
        private bool allSetPrevSkipButton;

        /// <summary>
        /// Chooses the face material template in SwapEye and SwapMouth, and the M or F suffix of
        /// animation names.
        /// </summary>
        private bool isMale;
        private string animationName;
        /// <summary>
        /// Index into WeaponType and into both model arrays. The per-type handlers set it directly,
        /// and GetWeaponNumber infers it from an ID.
        /// </summary>
        private int WeaponNumber;

        /// <summary>
        /// The order matters: WeaponNumber is cast to this enum, and the same positions select the
        /// model array slots and the per-type file lists.
        /// </summary>
        private enum WeaponType
        {
            Sword,
            Lance,
            Hammer,
            Dagger,
            Bow,
            Cannon,
            Rod
        };

        private bool SwordButton;
        private bool LanceButton;
        private bool HammerButton;
        private bool DaggerButton;
        private bool BowButton;
        private bool CannonButton;
        private bool RodButton;
        private bool RenewButton;
        private bool GenderButton;
        private bool BlackButton;
        private bool changeBaseButton;

        private bool NextMotionBtn;
        private bool PrevMotionBtn;
        private bool IdleMotionBtn;
        private bool CurrentMotionBtn;
        private bool ShadowGridBtn;
        private bool LightRotationBtn;
        private bool g255Btn;
        private int selGridInt;
        /// <summary>
        /// This is toggle state rather than a one-press button, so while it is on, Update calls
        /// nowBlack on every frame.
        /// </summary>
        private bool checkBlack;
        /// <summary>
        /// State names of the current Animation, rebuilt on each model change. animCnt is the
        /// position that NextMotion and PrevMotion step from.
        /// </summary>
        private List<string> anim_list = new List<string>();
        private int animCnt;


        private float outlinesizeNum;
        private string outlineSize;
        private bool changeOutlineSize;

        private bool nextFace;
        private bool prevFace;
        /// <summary>
        /// The number written into the face material path. SwapEye and SwapMouth set it to 0 when
        /// that material does not load.
        /// </summary>
        private int faceNo;
        private bool faceRenew;
        private bool greenFace;

        private bool OnlyWeaponButton;
        /// <summary>
        /// Toggle state, so while it is on, Update calls nowWeaponOnly on every frame.
        /// </summary>
        private bool checkWeapon;

        private bool UISwitch;

        /// <summary>
        /// The last parsed motion speed. AnimPause sets the clip back to this value when unpausing.
        /// </summary>
        private float speedNum;
        private string speedNumStr;
        private bool changeMotionSpeed;


        private bool NakedHeadButton;
        private bool NakedBodyButton;
        private bool NakedArmButton;

        /// <summary>
        /// True while that part shows the 9990100 ID. Renew and AllRenew clear all three.
        /// </summary>
        private bool isNakedHead;
        private bool isNakedBody;
        private bool isNakedArm;

        /// <summary>
        /// The part ID saved before a part was swapped out, loaded again on the second press.
        /// </summary>
        private string backNakedHead;
        private string backNakedBody;
        private string backNakedArm;


        [SerializeField]
        private string face;

        /// <summary>
        /// Full prefab paths per weapon type, filled once by GetWeaponList. WeaponIndex is the
        /// current position in the list for the current type.
        /// </summary>
        private List<string> sword_list = new List<string>();
        private List<string> lance_list = new List<string>();
        private List<string> hammer_list = new List<string>();
        private List<string> dagger_list = new List<string>();
        private List<string> bow_list = new List<string>();
        private List<string> cannon_list = new List<string>();
        private List<string> rod_list = new List<string>();
        int WeaponIndex = 0;

        /// <summary>
        /// Prefab paths of full sets and face material paths, stepped through by AllSetIndex and
        /// FaceIndex.
        /// </summary>
        private List<string> all_set_list = new List<string>();
        int AllSetIndex = 0;

        private List<string> face_list = new List<string>();
        int FaceIndex = 0;

        /// <summary>
        /// The {0:d4} slot takes faceNo zero-padded to four digits, so 7 gives 0007. GetFace strips
        /// the male prefix and .mat from a listed path to get that number string back.
        /// </summary>
        private static string MALE_MATERIAL = "Assets/DLC/FaceMaterials/tex_ht_0000000_m03_{0:d4}.mat";
        private static string FEMALE_MATERIAL = "Assets/DLC/FaceMaterials/tex_ht_0000000_f13_{0:d4}.mat";

        /// <summary>
        /// Needs an Animator. Start stops it, and LightRotation switches its speed between 0 and 1.
        /// </summary>
        [SerializeField]
        private GameObject light;

        [SerializeField]
        private GameObject g255Sphere;
        /// <summary>
        /// Starts false. Nothing in Start sets the sphere, so only g255 controls it.
        /// </summary>
        private bool g255Disp;

        /// <summary>
        /// The shadow_grid child of the current instance. shadowDisp starts false, so the grid
        /// begins hidden, and every rebuild applies the flag again.
        /// </summary>
        GameObject shadow;
        bool shadowDisp;

        // 初期化
        void Start()
        {
            // Slot 0 selects the first SimBaseModels entry, because changeBaseButton is false at
            // start.
            WeaponNumber = 0; // 剣

            go = SimBaseModels[WeaponNumber].InstantiateAsChild(this.transform);
            bones = go.GetComponentsInChildren<Transform>();
            parent = this.transform;

            isMale = true;


            // The state list must exist before any motion is chosen. IdleMotion already plays the
            // idle name, so the following call plays it again.
            GetAnimationList();
            IdleMotion();
            PlayAnimation();
            // Only records the starting part IDs; no model is reloaded here.
            GetPartsModel("0000000", "0000000", "0000000", "0000000");
            // outlineSize has to hold a number float.Parse can read before updateOutLine runs.
            outlineSize = "0.001";
            updateOutLine();

            allSet = "0100000";
            faceNo = 1;
            face = "0001";
            // Loads face material 1 onto the eye and mouth renderers, falling back to 0 if it does
            // not load.
            SwapFace(1);

            UISwitch = true;

            speedNumStr = "1.0";
            speedNum = 1;

            // These lists are appended to, so they are built only here. Nothing earlier in Start
            // reads them.
            GetWeaponList();
            GetAllSetList();
            GetFaceList();

            // The light's Animator starts stopped, and LightRotation resumes it.
            Animator transAnim = light.GetComponent<Animator>();
            if (transAnim.speed > 0)
            {
                transAnim.speed = 0;
            }

            // Find gives null if the child is missing, and .gameObject would then throw, so the
            // starting prefab must contain shadow_grid.
            shadow = go.transform.Find("shadow_grid").gameObject;
            shadow.SetActive(shadowDisp);
        }

        /// <summary>
        /// Runs each handler whose flag OnGUI last set. They run in this order, so in one frame a
        /// weapon-type change is applied before Renew. The checkBlack and checkWeapon toggles
        /// repeat their hiding on every frame while they are on.
        /// </summary>
        void Update()
        {
            if (SwordButton) { Sword(); }
            if (LanceButton) { Lance(); }
            if (HammerButton) { Hammer(); }
            if (DaggerButton) { Dagger(); }
            if (BowButton) { Bow(); }
            if (CannonButton) { Cannon(); }
            if (RodButton) { Rod(); }
            if (GenderButton) { Gender(); }
            if (RenewButton) { Renew(); }
            if (BlackButton) { Black(); }
            if (checkBlack) { nowBlack(); }
            if (weaponNextButton) { WeaponNext(); }
            if (weaponPrevButton) { WeaponPrev(); }
            if (allSetChangeButton) { AllRenew(); }
            if (allSetNextButton) { AllSetNext(); }
            if (allSetPrevButton) { AllSetPrev(); }
            if (changeOutlineSize) { updateOutLine(); }
            if (changeMotionSpeed) { updateMotionSpeed(); }
            if (nextFace) { NextFace(); }
            if (prevFace) { PrevFace(); }
            if (faceRenew) { FaceRenew(); }
            if (greenFace) { GreenFace(); }
            if (NextMotionBtn) { NextMotion(); }
            if (PrevMotionBtn) { PrevMotion(); }
            if (IdleMotionBtn) { IdleMotion(); }
            if (CurrentMotionBtn) { CurrentMotion(); }
            if (ShadowGridBtn) { ShadowGrid(); }
            if (LightRotationBtn) { LightRotation(); }
            if (g255Btn) { g255(); }
            if (checkWeapon) { nowWeaponOnly(); }
            if (OnlyWeaponButton) { OnlyWeapon(); }
            if (NakedHeadButton) { NakedHead(); }
            if (NakedBodyButton) { NakedBody(); }
            if (NakedArmButton) { NakedArm(); }
            if (animPauseBtn) { AnimPause(); }
        }

        float animationTime;
        bool animPauseFlg;
        bool animPauseBtn;

        /// <summary>
        /// Draws the controls only while UISwitch is on. Button results are stored for Update to
        /// act on; the animation slider is the only control applied here.
        /// </summary>
        void OnGUI()
        {
            var sw = Screen.width;
            var sh = Screen.height;

            if (UISwitch)
            {
                ///////////////////////////////////////////////////////////////////

                GUILayout.BeginArea(new Rect(sw - 100f, 0, 100, 800));

                // Right-hand column, laid out top-down inside a 100-pixel-wide area against the
                // screen's right edge.
                SwordButton = GUILayout.Button("Sword", GUILayout.Height(30f));
                LanceButton = GUILayout.Button("Lance", GUILayout.Height(30f));
                HammerButton = GUILayout.Button("Hammer", GUILayout.Height(30f));
                DaggerButton = GUILayout.Button("Dagger", GUILayout.Height(30f));
                BowButton = GUILayout.Button("Bow", GUILayout.Height(30f));
                CannonButton = GUILayout.Button("Cannon", GUILayout.Height(30f));
                RodButton = GUILayout.Button("Rod", GUILayout.Height(30f));
                GenderButton = GUILayout.Button("Gender", GUILayout.Height(70f));
                BlackButton = GUILayout.Button("BlackMan", GUILayout.Height(50f));

                nextFace = GUILayout.Button("NextFace", GUILayout.Height(20f));
                prevFace = GUILayout.Button("PrevFace", GUILayout.Height(20f));
                // Free text. FaceRenew parses it with int.Parse, so it has to hold digits when
                // that button is pressed.
                face = GUILayout.TextField(face, GUILayout.Height(20f));
                faceRenew = GUILayout.Button("FaceRenew", GUILayout.Height(20f));
                greenFace = GUILayout.Button("GreenFace", GUILayout.Height(20f));

                OnlyWeaponButton = GUILayout.Button("OnlyWeapon", GUILayout.Height(30f));

                NakedHeadButton = GUILayout.Button("NakedHead", GUILayout.Height(30f));
                NakedBodyButton = GUILayout.Button("NakedBody", GUILayout.Height(30f));
                NakedArmButton = GUILayout.Button("NakedArm", GUILayout.Height(30f));

                GUILayout.EndArea();

                ///////////////////////////////////////////////////////////////////
                GUI.Label(new Rect(10, 20, 50, 20), "Head");
                // Fixed-position fields on the left, each limited to 25 characters.
                head = GUI.TextField(new Rect(60, 20, 100, 20), head, 25);

                GUI.Label(new Rect(10, 40, 50, 20), "Body");
                body = GUI.TextField(new Rect(60, 40, 100, 20), body, 25);

                GUI.Label(new Rect(10, 60, 50, 20), "Arm");
                arm = GUI.TextField(new Rect(60, 60, 100, 20), arm, 25);

                GUI.Label(new Rect(10, 80, 50, 20), "Weapon");
                weapon = GUI.TextField(new Rect(60, 80, 100, 20), weapon, 25);
                weaponPrevButton = GUI.Button(new Rect(160, 80, 20, 20), "<");
                weaponNextButton = GUI.Button(new Rect(180, 80, 20, 20), ">");

                RenewButton = GUI.Button(new Rect(10, 130, 150, 30), "Renew");


                GUI.Label(new Rect(10, 180, 50, 20), "All Set");
                // Applied only by AllSetRenew. The arrow buttons replace it from the set list.
                allSet = GUI.TextField(new Rect(60, 180, 100, 20), allSet, 25);
                allSetChangeButton = GUI.Button(new Rect(10, 200, 150, 30), "AllSetRenew");

                allSetPrevButton = GUI.Button(new Rect(160, 200, 30, 30), "<");
                allSetNextButton = GUI.Button(new Rect(190, 200, 30, 30), ">");


                GUI.Label(new Rect(10, 240, 50, 20), "OutLineWidth");
                // Applied only by changeOutlineSize. Text that float.Parse cannot read makes
                // updateOutLine throw, and the outline stays as it was.
                outlineSize = GUI.TextField(new Rect(60, 240, 100, 20), outlineSize, 25);
                changeOutlineSize = GUI.Button(new Rect(10, 260, 150, 30), "changeOutlineSize");

                GUI.Label(new Rect(10, 300, 50, 20), "MSpeed");
                // Applied only by changeMotionSpeed, with the same float.Parse rule as the outline
                // field.
                speedNumStr = GUI.TextField(new Rect(60, 300, 100, 20), speedNumStr, 25);
                changeMotionSpeed = GUI.Button(new Rect(10, 320, 150, 30), "changeMotionSpeed");


                // グリッド
                selGridInt = GUILayout.SelectionGrid(selGridInt, selCaptions, 3, "Toggle");
                checkBlack = GUI.Toggle(new Rect(10, 380, 100, 20), checkBlack, "黒子表示");
                // Only decides which array the next rebuild uses. Toggling it does not rebuild the
                // model by itself.
                changeBaseButton = GUI.Toggle(new Rect(10, 400, 100, 20), changeBaseButton, "ベース切り替え");
                checkWeapon = GUI.Toggle(new Rect(10, 420, 100, 20), checkWeapon, "武器のみ表示");


                GUI.Label(new Rect(10, 465, 350, 30), "Animation : " + animationName);
                NextMotionBtn = GUI.Button(new Rect(10, 500, 150, 30), "NextMotion");
                PrevMotionBtn = GUI.Button(new Rect(10, 540, 150, 30), "PrevMotion");
                IdleMotionBtn = GUI.Button(new Rect(10, 580, 150, 30), "IdleMotion");
                CurrentMotionBtn = GUI.Button(new Rect(10, 620, 150, 30), "CurrentMotion");
                ShadowGridBtn = GUI.Button(new Rect(10, 660, 150, 30), "ShadowGrid ON/OFF");
                LightRotationBtn = GUI.Button(new Rect(10, 700, 150, 30), "LightRotation ON/OFF");
                g255Btn = GUI.Button(new Rect(10, 740, 150, 30), "G255 ON/OFF");

                // The label reads > while paused and || while playing.
                animPauseBtn = GUI.Button(new Rect(10, sh - 60, 20, 20), animPauseFlg ? ">" : "||");
                var anim = go.GetComponent<Animation>();
                // While paused, the slider value from the previous GUI pass is written into the
                // clip, which is then played again, so dragging the slider scrubs the pose. While
                // playing, the slider follows the clip instead.
                if (animPauseFlg)
                {
                    anim[animationName].normalizedTime = animationTime;
                    anim.Play(animationName);
                }
                else
                {
                    animationTime = anim[animationName].normalizedTime;
                }
                // A looping clip reports normalizedTime past 1. Only the fraction is kept, so 2.35
                // becomes 0.35, which fits the 0 to 1 slider.
                if (animationTime > 1) animationTime %= 1;
                animationTime = GUI.HorizontalSlider(new Rect(30, sh - 55, 600, 30), animationTime, 0, 1);

                GUI.Label(new Rect(10, 830, 50, 20), animationTime.ToString());
            }


            // Drawn outside the UISwitch block so the UI can be switched back on after it is
            // hidden.
            UISwitch = GUI.Toggle(new Rect(10, sh - 30, 100, 20), UISwitch, "UI表示");
        }

        /// <summary>
        /// Gives the lower-case animation-name prefix for the current type. A WeaponNumber outside
        /// the enum keeps sword.
        /// </summary>
        string GetWeaponName()
        {
            string weaponName = "sword";
            switch ((WeaponType)WeaponNumber)
            {
                case WeaponType.Sword:
                    weaponName = "sword";
                    break;
                case WeaponType.Lance:
                    weaponName = "lance";
                    break;
                case WeaponType.Hammer:
                    weaponName = "hammer";
                    break;
                case WeaponType.Dagger:
                    weaponName = "dagger";
                    break;
                case WeaponType.Bow:
                    weaponName = "bow";
                    break;
                case WeaponType.Cannon:
                    weaponName = "cannon";
                    break;
                case WeaponType.Rod:
                    weaponName = "rod";
                    break;
                default:
                    break;
            }
            return weaponName;
        }

        /// <summary>
        /// ベースモデル変更
        /// </summary>
        void ChangeBaseModel(int id = 0)
        {
            // Rebuilds while keeping the stored part IDs. The instance is replaced and then the
            // same follow-up steps as the four-ID overload run, without calling GetPartsModel.
            DestroyImmediate(go);
            // The toggle state at call time decides between the full and the simple base prefab.
            if (changeBaseButton)
            {
                go = BaseModels[WeaponNumber].InstantiateAsChild(this.transform);
            }
            else
            {
                go = SimBaseModels[WeaponNumber].InstantiateAsChild(this.transform);
            }
            bones = go.GetComponentsInChildren<Transform>();

            // The new instance starts with its children as in the prefab, so any hiding has to be
            // done again.
            if (checkBlack)
            {
                nowBlack();
            }

            // Must run before a motion is played, because the new instance has its own Animation.
            // It also sets animCnt back to 0.
            GetAnimationList();
            // Weapon-only mode replaces the idle motion with the equip idle and hides the other
            // children.
            if (checkWeapon)
            {
                OnlyWeapon();
            }
            else
            {
                IdleMotion();
            }

            // Applies the current outlineSize text to the new renderers.
            updateOutLine();

            // The eye loads before the mouth, so if the eye material falls back, faceNo is already
            // 0 when the mouth loads.
            SwapEye();
            SwapMouth();

            // shadow has to be found again, because the old child was destroyed along with go.
            shadow = go.transform.Find("shadow_grid").gameObject;
            shadow.SetActive(shadowDisp);
        }

        /// <summary>
        /// Passes one ID for all four parts, so string.Empty keeps every stored part ID.
        /// </summary>
        void ChangeBaseModel(string id)
        {
            ChangeBaseModel(id, id, id, id);
        }

        /// <summary>
        /// Same rebuild as the int overload, with the four part IDs recorded right after the new
        /// instance is created.
        /// </summary>
        void ChangeBaseModel(string hId, string bId, string aId, string wId)
        {
            DestroyImmediate(go);

            if (changeBaseButton)
            {
                go = BaseModels[WeaponNumber].InstantiateAsChild(this.transform);
            }
            else
            {
                go = SimBaseModels[WeaponNumber].InstantiateAsChild(this.transform);
            }
            bones = go.GetComponentsInChildren<Transform>();
            // Parts passed as string.Empty keep their previous ID.
            GetPartsModel(hId, bId, aId, wId);

            if (checkBlack)
            {
                nowBlack();
            }

            GetAnimationList();
            if (checkWeapon)
            {
                OnlyWeapon();
            }
            else
            {
                IdleMotion();
            }

            updateOutLine();

            SwapEye();
            SwapMouth();

            shadow = go.transform.Find("shadow_grid").gameObject;
            shadow.SetActive(shadowDisp);
        }

        /// <summary>
        /// Collects the state names into a new list and swaps it in whole. animCnt restarts at 0
        /// whatever motion is playing.
        /// </summary>
        void GetAnimationList()
        {
            List<string> tmpanim_list = new List<string>();
            Animation anim = go.GetComponent<Animation>();
            foreach (AnimationState state in anim)
            {
                tmpanim_list.Add(state.name);
            }

            anim_list = tmpanim_list;
            animCnt = 0;
        }

        /// <summary>
        /// アニメーション再生
        /// </summary>
        void PlayAnimation()
        {
            // Guards calls made before go exists or after it is destroyed.
            if (go == null)
            {
                return;
            }

            var anim = go.GetComponent<Animation>();
            anim.Play(animationName);
            // Clearing the flag makes OnGUI go back to reading the clip time into the slider.
            animPauseFlg = false;
        }



        /// <summary>
        /// パーツモデル差し替え
        /// </summary>
        /// <param name="id">パーツモデルのID</param>
        [Conditional("UNITY_EDITOR")]
        public void GetPartsModel(int id)
        {
        }
        /// <summary>
        /// Stores the four IDs in headId, bodyId, armId and weaponId. An ID for which
        /// IsNullOrEmpty() is true leaves its field unchanged, which is how callers change a single
        /// part. No model is loaded here.
        /// </summary>
        public void GetPartsModel(string hId, string bId, string aId, string wId)
        {
            if (!hId.IsNullOrEmpty())
            {
                headId = hId;
            }
            if (!bId.IsNullOrEmpty())
            {
                bodyId = bId;
            }
            if (!aId.IsNullOrEmpty())
            {
                armId = aId;
            }
            if (!wId.IsNullOrEmpty())
            {
                weaponId = wId;
            }
        }

        /// <summary>
        /// Face changes go through faceNo, so eye and mouth always get the same number.
        /// </summary>
        void SwapFace(int face_num = 1)
        {
            faceNo = face_num;
            SwapEye();
            SwapMouth();
        }

        /// <summary>
        /// Loads the material for faceNo and gender, using LoadAsync(..., false).asset as an
        /// immediate result. If that is not a Material, faceNo drops to 0 and that file is tried
        /// instead. A model without an eye child is left untouched.
        /// </summary>
        void SwapEye()
        {
            Transform eyeTrans = go.transform.Find("eye");
            if (eyeTrans != null)
            {
                Material eyeMate = DRAROTEC.SysResourceLoader.LoadAsync(isMale ? MALE_MATERIAL.FormatString(faceNo) : FEMALE_MATERIAL.FormatString(faceNo), false).asset as Material;
                if (eyeMate == null)
                {
                    // This changes faceNo for the whole component, so SwapMouth and later rebuilds
                    // also use 0.
                    faceNo = 0;
                    eyeMate = DRAROTEC.SysResourceLoader.LoadAsync(isMale ? MALE_MATERIAL.FormatString(faceNo) : FEMALE_MATERIAL.FormatString(faceNo), false).asset as Material;
                }
                // Passing true includes inactive renderers, so hidden eye meshes get the material
                // too.
                SkinnedMeshRenderer[] eyeSMRs = eyeTrans.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                foreach (var eyeSMR in eyeSMRs)
                {
                    eyeSMR.material = eyeMate;
                    eyeSMR.materials[0] = eyeMate;
                }
            }
        }

        /// <summary>
        /// Builds the same path as SwapEye, so eye and mouth share one material for a given faceNo
        /// and gender.
        /// </summary>
        void SwapMouth()
        {
            Transform mouthTrans = go.transform.Find("mouth");
            if (mouthTrans != null)
            {
                Material mouthMate = DRAROTEC.SysResourceLoader.LoadAsync(isMale ? MALE_MATERIAL.FormatString(faceNo) : FEMALE_MATERIAL.FormatString(faceNo), false).asset as Material;
                if (mouthMate == null)
                {
                    faceNo = 0;
                    mouthMate = DRAROTEC.SysResourceLoader.LoadAsync(isMale ? MALE_MATERIAL.FormatString(faceNo) : FEMALE_MATERIAL.FormatString(faceNo), false).asset as Material;
                }
                SkinnedMeshRenderer[] mouthSMRs = mouthTrans.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                foreach (var mouthSMR in mouthSMRs)
                {
                    mouthSMR.material = mouthMate;
                    mouthSMR.materials[0] = mouthMate;
                }
            }
        }


        /// <summary>
        /// 着せ替え
        /// </summary>
        private static void SwapSkin(Transform[] bones, GameObject prefab, Transform parent)
        {
            // A null prefab does nothing. Otherwise the prefab is instantiated only as a carrier:
            // each skinned mesh is moved under parent and bound to bones before the carrier is
            // destroyed, so the moved meshes outlive it.
            if (prefab != null)
            {
                var go = Instantiate(prefab) as GameObject;
                foreach (var skin in go.GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    skin.transform.parent = parent;
                    BindSkin(bones, skin, true);
                }

                Destroy(go);
            }
        }

        /// <summary>
        /// Rebuilds skin.bones so that each slot points to the bindBones transform with the same
        /// name. Slots with no matching bind bone end up null, and when skin.bones repeats a name
        /// only the first slot is filled.
        /// </summary>
        private static void BindSkin(Transform[] bindBones, SkinnedMeshRenderer skin, bool swap = false)
        {
            var skinTrans = skin.transform;

            var bones = skin.bones;
            var newBones = new Transform[bones.Length];

            for (var i = 0; i < bindBones.Length; i++)
            {
                var bindBone = bindBones[i];

                // When swapping and a bind bone has the mesh's own name, the mesh moves under that
                // bone's parent at local position zero and the bone object is hidden. The
                // predicate then returns false, so that bone fills no slot. These steps run for
                // every entry FindIndex checks, not once.
                var index = Array.FindIndex(bones, bone =>
                {
                    // 親行列が同じなら差し替え
                    if (swap && bindBone.name.Equals(skin.name))
                    {
                        skinTrans.parent = bindBone.transform.parent;
                        skinTrans.localPosition = Vector3.zero;

                        bindBone.gameObject.SetActive(false);
                        return false;
                    }
                    return bone.name.Equals(bindBone.name);
                });

                // -1 means this bind bone has no counterpart in the mesh's bones.
                if (index >= 0) newBones[index] = bindBone;
            }

            skin.bones = newBones;
        }

        /// <summary>
        /// 輪郭線のサイズを変更
        /// </summary>
        void updateOutLine()
        {
            // For example, the text 0.001 sets _OutlineWidth to 0.001 on every renderer under go,
            // inactive ones included. Renderer.material gives each renderer its own material
            // instance, so the prefab's shared materials are not changed.
            outlinesizeNum = float.Parse(outlineSize);
            var target = go.GetComponentsInChildren<Renderer>(true);
            foreach (var t in target)
            {
                t.material.SetFloat("_OutlineWidth", outlinesizeNum);
            }
        }

        /// <summary>
        /// モーションスピード変更
        /// </summary>
        void updateMotionSpeed()
        {
            // Applies the speed to every state, not only the playing one, and stores it for
            // AnimPause.
            speedNum = float.Parse(speedNumStr);
            var anim = go.GetComponent<Animation>();
            foreach(AnimationState state in anim)
            {
                state.speed = speedNum;
            }
        }

        /// <summary>
        /// 次のモーション
        /// </summary>
        void NextMotion()
        {
            // Wraps past the end, so with 5 states animCnt 4 goes to 0. With an empty list the
            // index stays 0 and the lookup throws.
            if(++animCnt >= anim_list.Count)
            {
                animCnt = 0;
            }
            animationName = anim_list[animCnt];
            PlayAnimation();
        }

        /// <summary>
        /// 前のモーション
        /// </summary>
        void PrevMotion()
        {
            // 0 wraps to Count - 1, so with 5 states it goes to 4.
            if(--animCnt < 0)
            {
                animCnt = anim_list.Count - 1;
            }
            animationName = anim_list[animCnt];
            PlayAnimation();
        }

        /// <summary>
        /// 待機モーション
        /// </summary>
        void IdleMotion()
        {
            // For example, Sword, male, base toggle off and no black mode gives
            // sword_idle_sim_M_B_lp. The base toggle on gives sword_idle, and black mode gives
            // sword_idle_equip_M whatever the base toggle says.
            string weaponName = GetWeaponName();
            if (checkBlack)
            {
                animationName = weaponName + "_idle_equip_" + (isMale ? "M" : "F");
            }
            else
            {
                if (!changeBaseButton)
                {
                    animationName = weaponName + "_idle_sim_" + (isMale ? "M" : "F") + "_B_lp";
                }
                else
                {
                    animationName = weaponName + "_idle";
                }
            }
            PlayAnimation();
        }

        /// <summary>
        /// 再生中のアニメーション再生
        /// </summary>
        void CurrentMotion()
        {
            PlayAnimation();
        }


        /// <summary>
        /// 性別変更
        /// </summary>
        void Gender()
        {
            // string.Empty keeps every part ID while the model is rebuilt for the new gender.
            // GetFace then writes the face number at FaceIndex into the face field, and FaceRenew
            // loads it.
            isMale = !isMale;
            ChangeBaseModel(string.Empty);

            GetFace();
            FaceRenew();
        }


        /// <summary>
        /// 武器種変更
        /// </summary>
        void Sword()
        {
            // Each per-type handler restarts WeaponIndex at 0 and sets weapon ID 0000000, keeping
            // head, body and arm.
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Sword;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Lance()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Lance;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Hammer()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Hammer;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Dagger()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Dagger;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Bow()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Bow;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Cannon()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Cannon;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Rod()
        {
            WeaponIndex = 0;
            WeaponNumber = (int)WeaponType.Rod;
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, "0000000");
        }

        void Black()
        {
            // Plays the equip idle first, then rebuilds the model below.
            string weaponName = GetWeaponName();
            animationName = weaponName + "_idle_equip_" + (isMale ? "M" : "F");
            PlayAnimation();

            // For example, selGridInt 1 sets head and arm to 9990000 and keeps body.
            if (selGridInt != 0)
            { head = "9990000"; }
            if (selGridInt != 1)
            { body = "9990000"; }
            if (selGridInt != 2)
            { arm = "9990000"; }

            // The loop breaks after its first pass, so only the first direct child is checked for
            // the name weapon.
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.name == "weapon")
                {
                    child.gameObject.SetActive(false);
                }
                break;
            }

            // Rebuilds without GetPartsModel, so the 9990000 IDs just written reach the model only
            // on the next Renew.
            ChangeBaseModel(0);
        }

        /// <summary>
        /// Repeats Black's hiding step on the current instance: only the first direct child is
        /// checked.
        /// </summary>
        void nowBlack()
        {
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.name == "weapon")
                {
                    child.gameObject.SetActive(false);
                }
                break;
            }
        }

        /// <summary>
        /// Unlike nowBlack, checks every direct child and hides each one not named weapon. Nothing
        /// shows them again until the next rebuild.
        /// </summary>
        void OnlyWeapon()
        {
            string weaponName = GetWeaponName();
            animationName = weaponName + "_idle_equip_" + (isMale ? "M" : "F");
            PlayAnimation();

            foreach (Transform child in go.transform)
            {
                if (child.gameObject.name != "weapon")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Repeats the hiding of OnlyWeapon without restarting the animation, which is why Update
        /// can call it on every frame.
        /// </summary>
        void nowWeaponOnly()
        {
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.name != "weapon")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        void Renew()
        {
            // The type is looked up first because ChangeBaseModel picks the base prefab by
            // WeaponNumber. If no list holds the ID, the previous type stays.
            GetWeaponNumber(weapon);
            ChangeBaseModel(head, body, arm, weapon);
            isNakedHead = isNakedBody = isNakedArm = false;
        }

        void AllRenew()
        {
            // AllSetIndex becomes the ID's position in the set list, or -1, which the next
            // AllSetNext turns into 0.
            GetAllSetIndex(allSet);
            GetWeaponNumber(allSet);
            ChangeBaseModel(allSet);
            isNakedHead = isNakedBody = isNakedArm = false;
        }

        void NextFace()
        {
            // FaceIndex may leave the list's range here, and GetFace wraps it.
            FaceIndex++;
            GetFace();
            FaceRenew();
        }

        void PrevFace()
        {
            FaceIndex--;
            GetFace();
            FaceRenew();
        }

        void FaceRenew()
        {
            // Sets FaceIndex to the typed number's position, or -1 if it is not listed. Then, for
            // example, 0012 parses to 12 and loads material 0012.
            GetFaceIndex(face);
            SwapFace(int.Parse(face));
        }

        void GreenFace()
        {
            // Loads face number 9999. If that material does not load, SwapEye falls back to 0.
            SwapFace(9999);
        }

        void NakedHead()
        {
            // The first press saves headId and loads part 9990100 for the head only. The second
            // press loads the saved ID back.
            if (isNakedHead == false)
            {
                isNakedHead = true;
                backNakedHead = headId;
                ChangeBaseModel("9990100", string.Empty, string.Empty, string.Empty);
            }
            else
            {
                isNakedHead = false;
                ChangeBaseModel(backNakedHead, string.Empty, string.Empty, string.Empty);
            }
        }

        void NakedBody()
        {
            // Same two-press swap as NakedHead, applied to the body ID.
            if (isNakedBody == false)
            {
                isNakedBody = true;
                backNakedBody = bodyId;
                ChangeBaseModel(string.Empty, "9990100", string.Empty, string.Empty);
            }
            else
            {
                isNakedBody = false;
                ChangeBaseModel(string.Empty, backNakedBody, string.Empty, string.Empty);
            }
        }

        void NakedArm()
        {
            // Same two-press swap as NakedHead, applied to the arm ID.
            if (isNakedArm == false)
            {
                isNakedArm = true;
                backNakedArm = armId;
                ChangeBaseModel(string.Empty, string.Empty, "9990100", string.Empty);
            }
            else
            {
                isNakedArm = false;
                ChangeBaseModel(string.Empty, string.Empty, backNakedArm, string.Empty);
            }
        }

        void AllSetNext()
        {
            // The weapon type comes from the new set ID, so the base prefab can change along with
            // the parts.
            AllSetIndex++;
            GetAllSet();
            GetWeaponNumber(allSet);
            ChangeBaseModel(allSet);
        }

        void AllSetPrev()
        {
            AllSetIndex--;
            GetAllSet();
            GetWeaponNumber(allSet);
            ChangeBaseModel(allSet);
        }

        void AllSetNextSkip()
        {
            // Changes only the text. For example, 0100000 becomes 0200000, and the model changes
            // only when AllSetRenew applies it. A result below zero is formatted with a leading
            // minus sign.
            int intAllSet = int.Parse(allSet);
            intAllSet = intAllSet + 100000;
            allSet = intAllSet.ToString("0000000");
        }

        void AllSetPrevSkip()
        {
            int intAllSet = int.Parse(allSet);
            intAllSet = intAllSet - 100000;
            allSet = intAllSet.ToString("0000000");
        }

        /// <summary>
        /// Paths are relative to the working directory and searched recursively. Results are
        /// appended in the order Directory.GetFiles returns them.
        /// </summary>
        void GetWeaponList()
        {
            // 武器リスト取得
            string[] sword_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_sword00.prefab", System.IO.SearchOption.AllDirectories);
            sword_list.AddRange(sword_files);

            string[] lance_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_lance00.prefab", System.IO.SearchOption.AllDirectories);
            lance_list.AddRange(lance_files);

            string[] hammer_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_hammer00.prefab", System.IO.SearchOption.AllDirectories);
            hammer_list.AddRange(hammer_files);

            string[] dagger_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_dagger00.prefab", System.IO.SearchOption.AllDirectories);
            dagger_list.AddRange(dagger_files);

            string[] bow_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_bow00.prefab", System.IO.SearchOption.AllDirectories);
            bow_list.AddRange(bow_files);

            string[] cannon_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_cannon00.prefab", System.IO.SearchOption.AllDirectories);
            cannon_list.AddRange(cannon_files);

            string[] rod_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_rod00.prefab", System.IO.SearchOption.AllDirectories);
            rod_list.AddRange(rod_files);
        }

        /// <summary>
        /// Searches the lists in enum order, and the first path that contains id after position 0
        /// decides the type and WeaponIndex. Every path starts with the folder text, so a real ID
        /// never sits at 0, while an empty id (found at 0) matches nothing. With no match,
        /// WeaponNumber is unchanged and WeaponIndex ends at -1.
        /// </summary>
        void GetWeaponNumber(string id)
        {
            WeaponIndex = -1;
            WeaponIndex = sword_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Sword;
                return;
            }

            WeaponIndex = lance_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Lance;
                return;
            }

            WeaponIndex = hammer_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Hammer;
                return;
            }

            WeaponIndex = dagger_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Dagger;
                return;
            }

            WeaponIndex = bow_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Bow;
                return;
            }

            WeaponIndex = cannon_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Cannon;
                return;
            }

            WeaponIndex = rod_list.FindIndex(p => p.IndexOf(id) > 0);
            if (WeaponIndex >= 0)
            {
                WeaponNumber = (int)WeaponType.Rod;
                return;
            }
        }

        void GetAllSetIndex(string id)
        {
            AllSetIndex = -1;
            // Uses the same substring rule as GetWeaponNumber, with -1 when nothing matches.
            AllSetIndex = all_set_list.FindIndex(p => p.IndexOf(id) > 0);
        }

        void WeaponNext()
        {
            // Only the weapon ID changes. A WeaponIndex of -1 left by a failed lookup becomes 0
            // here.
            WeaponIndex++;
            GetWeapon();
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, weapon);
        }

        void WeaponPrev()
        {
            WeaponIndex--;
            GetWeapon();
            ChangeBaseModel(string.Empty, string.Empty, string.Empty, weapon);
        }

        /// <summary>
        /// Wraps WeaponIndex one step at either end of the current type's list, then strips the
        /// prefix and suffix, so ht_0100000_sword00.prefab gives 0100000. A file found in a
        /// subfolder keeps its folder text, because only the exact prefix is removed. With an empty
        /// list the lookup throws.
        /// </summary>
        void GetWeapon()
        {
            string tmp = "sword";
            switch ((WeaponType)WeaponNumber)
            {
                case WeaponType.Sword:
                    if (WeaponIndex == sword_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = sword_list.Count - 1;
                    }
                    tmp = sword_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_sword00.prefab", string.Empty);
                    break;
                case WeaponType.Lance:
                    if (WeaponIndex == lance_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = lance_list.Count - 1;
                    }
                    tmp = lance_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_lance00.prefab", string.Empty);
                    break;
                case WeaponType.Hammer:
                    if (WeaponIndex == hammer_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = hammer_list.Count - 1;
                    }
                    tmp = hammer_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_hammer00.prefab", string.Empty);
                    break;
                case WeaponType.Dagger:
                    // Checks in the opposite order from the other cases, which gives the same
                    // result for an overrun of one step.
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = dagger_list.Count - 1;
                    }
                    if (WeaponIndex == dagger_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    tmp = dagger_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_dagger00.prefab", string.Empty);
                    break;
                case WeaponType.Bow:
                    if (WeaponIndex == bow_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = bow_list.Count - 1;
                    }
                    tmp = bow_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_bow00.prefab", string.Empty);
                    break;
                case WeaponType.Cannon:
                    if (WeaponIndex == cannon_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = cannon_list.Count - 1;
                    }
                    tmp = cannon_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_cannon00.prefab", string.Empty);
                    break;
                case WeaponType.Rod:
                    if (WeaponIndex == rod_list.Count)
                    {
                        WeaponIndex = 0;
                    }
                    if (WeaponIndex < 0)
                    {
                        WeaponIndex = rod_list.Count - 1;
                    }
                    tmp = rod_list[WeaponIndex];
                    weapon = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_rod00.prefab", string.Empty);
                    break;
                default:
                    break;
            }
        }

        void GetAllSetList()
        {
            // Every file ending in _m00.prefab counts as a full set, and its ID is the text
            // between ht_ and that suffix.
            string[] all_set_files = Directory.GetFiles(@"Assets/DLC/Hunters/Prefabs/", "ht_*_m00.prefab", System.IO.SearchOption.AllDirectories);
            all_set_list.AddRange(all_set_files);
        }

        void GetAllSet()
        {
            string tmp = string.Empty;
            // Wraps one step at either end, like GetWeapon.
            if (AllSetIndex == all_set_list.Count)
            {
                AllSetIndex = 0;
            }
            if (AllSetIndex < 0)
            {
                AllSetIndex = all_set_list.Count - 1;
            }
            tmp = all_set_list[AllSetIndex];
            allSet = tmp.Replace(@"Assets/DLC/Hunters/Prefabs/ht_", string.Empty).Replace(@"_m00.prefab", string.Empty);
        }

        void GetFaceList()
        {
            // Lists only the male face materials. Female faces reuse these numbers and rely on the
            // fallback to 0 in SwapEye and SwapMouth when a female file does not load.
            string[] face_files = Directory.GetFiles(@"Assets/DLC/FaceMaterials/", "tex_ht_0000000_m03_*.mat", System.IO.SearchOption.AllDirectories);
            face_list.AddRange(face_files);
            FaceIndex = 0;
        }

        void GetFace()
        {
            string tmp = string.Empty;
            if (FaceIndex == face_list.Count)
            {
                FaceIndex = 0;
            }
            if (FaceIndex < 0)
            {
                FaceIndex = face_list.Count - 1;
            }
            tmp = face_list[FaceIndex];
            // For example, ..._m03_0012.mat gives 0012, which FaceRenew parses as 12.
            face = tmp.Replace(@"Assets/DLC/FaceMaterials/tex_ht_0000000_m03_", string.Empty).Replace(@".mat", string.Empty);
        }

        void GetFaceIndex(string id)
        {
            FaceIndex = -1;
            // Gives -1 when no listed path contains the typed number after position 0.
            FaceIndex = face_list.FindIndex(p => p.IndexOf(id) > 0);
        }





        void ShadowGrid()
        {
            // XOR with true flips the flag. It starts false, so the first press shows the grid.
            shadowDisp ^= true;
            shadow.SetActive(shadowDisp);
        }

        void LightRotation()
        {
            // Any positive speed counts as running and is set to 0; otherwise the speed is set to
            // 1.
            Animator transAnim = light.GetComponent<Animator>();
            if (transAnim.speed > 0)
            {
                transAnim.speed = 0;
            }
            else
            {
                transAnim.speed = 1;
            }
        }

        void g255()
        {
            // g255Disp starts false, so the first press activates the sphere.
            g255Disp ^= true;
            g255Sphere.SetActive(g255Disp);
        }

        /// <summary>
        /// Changes only the state of the current animationName. Unpausing uses speedNum, so a speed
        /// typed but never applied is not used.
        /// </summary>
        void AnimPause()
        {
            animPauseFlg ^= true;
            var anim = go.GetComponent<Animation>();
            if (animPauseFlg)
            {
                anim[animationName].speed = 0;
            }
            else
            {
                anim[animationName].speed = speedNum;
            }
        }
    }
}
