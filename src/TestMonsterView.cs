/*
 * Previews monster models from MonsterData profiles and plays their action and condition motions,
 * driven by an IMGUI panel. OnGUI stores each button's result in a bool field, and Update reads
 * those fields and dispatches the matching handler. Model switches destroy go and change
 * selectMonsterBaseDataNumber; the null go then makes Update call LoadModel later in the same
 * frame. The phase field drives either PlaySequentialMotion (action clips) or PlayTriMotion
 * (condition clips), one step per frame, advancing whenever IsAnimating turns false. ChangeMotion,
 * the crossfade helper and PlayAnimation set CurrentState, which IsAnimating reads.
 */
using UnityEngine;
using Rpg.Battle.Data;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Simulation;

public class TestMonsterView : MonoBehaviour
{
    Transform[] bones;

    /// <summary>
    /// Built in LoadModel from the profile's action params, judges and orders; Next, Prev and
    /// CheckListMotions read actions from it.
    /// </summary>
    OrderAttackData orderAttack;
    SimJsonMonsterOptionData option;
    EffectTrigger effectTrigger;
    SimJsonMonsterActionParamData actionParam;

    /// <summary>
    /// Step index shared by both motion state machines. Any value above 5 (6 or 10 here) reaches
    /// their default case, which returns false, so neither plays anything more.
    /// </summary>
    int phase;
    int loopCount;

    /// <summary>
    /// Index into mList; -1 means no action chosen yet, so the first Next press lands on index 0.
    /// </summary>
    int selectActionCnt = -1;
    /// <summary>
    /// Base clip name for PlayTriMotion, such as "stun", to which "_a", "_b_lp" and "_c" are
    /// appended.
    /// </summary>
    string nowCondition;
    string anim_prefix;
    /// <summary>
    /// Index into MonsterData.Instance.profiles of the model shown.
    /// </summary>
    int selectMonsterBaseDataNumber;

    GameObject go;
    Animation anim;

    /// <summary>
    /// Each OnGUI pass overwrites these with whether the button was clicked in that pass; Update
    /// acts on whatever value they hold when it runs.
    /// </summary>
    bool NextMotionBtn = false;
    bool PrevMotionBtn = false;
    bool CurrentBtn = false;

    bool B_NextMotionBtn = false;
    bool B_PrevMotionBtn = false;

    bool NextModel = false;
    bool PrevModel = false;

    bool StunMotionBtn = false;
    bool StruggleMotionBtn = false;
    bool DownMotionBtn = false;
    bool SleepMotionBtn = false;
    bool DamageMotionBtn = false;
    bool AngryMotionBtn = false;
    bool DeadMotionBtn = false;
    bool StopConditionBtn = false;

    /// <summary>
    /// Chooses which state machine Update drives: true for PlaySequentialMotion, false for
    /// PlayTriMotion.
    /// </summary>
    bool isAttack;
    /// <summary>
    /// While true, PlayTriMotion repeats the "_b_lp" clip; StopCondition clears it so the loop ends
    /// with "_c".
    /// </summary>
    bool isLoop;

    /// <summary>
    /// Action numbers from 1 to 99 for which orderAttack returns a param, in ascending order.
    /// </summary>
    private List<int> mList = new List<int>();
    /// <summary>
    /// Names of every state in the current model's Animation, stepped through by B_Next and B_Prev.
    /// </summary>
    private List<string> anim_list = new List<string>();

    string selectId;
    bool JumpButton;

    float outlinesizeNum;
    string outlineSize;
    bool changeOutlineSize = false;

    string monId;
    bool monIdChangeBtn = false;

    bool UIswitch;

    int animCnt;

    float speedNum;
    string speedStr;
    bool changeSpeed;

    /// <summary>
    /// Clip chosen by B_Next or B_Prev; null after each model load, which hides the pause button
    /// and slider.
    /// </summary>
    string animationName;

    bool ShadowGridBtn;
    bool g255Btn;
    [SerializeField]
    GameObject g255Sphere;
    bool g255Disp;
    bool shadowDisp;
    /// <summary>
    /// Direct children named "shadow_grid" of the current model, gathered again for each model.
    /// </summary>
    List<GameObject> shadow = new List<GameObject>();

    private bool IsAnimating
    {
        get
        {
            // A clip of length 2.0 at time 2.0 no longer counts as animating, so the state
            // machines step on once a pass of the clip is done.
            return CurrentState != null && CurrentState.enabled && CurrentState.time < CurrentState.length;
        }
    }

    public AnimationState CurrentState { get; protected set; }

    void Start()
    {
        // Initial values for the text fields; the first Update finds go null and loads the profile
        // at this index.
        selectMonsterBaseDataNumber = 43;
        outlineSize = "0.02";
        speedStr = "1.0";
        speedNum = 1;
        selectId = selectMonsterBaseDataNumber.ToString();
        monId = "068";
        UIswitch = true;
    }

    void Update()
    {
        // Jump, ChooseMonByNum and the model buttons only destroy go and change the index; the
        // reload happens further down.
        if(JumpButton)
        {
            Jump();
        }

        if (changeOutlineSize)
        {
            updateOutLine();
        }

        if (changeSpeed)
        {
            updateMotionSpeed();
        }

        if (monIdChangeBtn)
        {
            ChooseMonByNum();
        }

        if (NextMotionBtn)
        {
            Next();
        }

        if (PrevMotionBtn)
        {
            Prev();
        }

        if (CurrentBtn)
        {
            Current();
        }

        if (B_NextMotionBtn)
        {
            B_Next();
        }

        if (B_PrevMotionBtn)
        {
            B_Prev();
        }

        if (NextModel)
        {
            ChangeNextModel();
        }

        if (PrevModel)
        {
            ChangePrevModel();
        }

        // The chosen profile's model is shown again after a switch, before the motion handlers act on it.
        if (go == null)
        {
            LoadModel();
        }

        if (StunMotionBtn)
        {
            Stun();
        }

        if (StruggleMotionBtn)
        {
            Struggle();
        }

        if (DownMotionBtn)
        {
            Down();
        }

        if (SleepMotionBtn)
        {
            Sleep();
        }

        if (DamageMotionBtn)
        {
            Damage();
        }

        if (AngryMotionBtn)
        {
            Angry();
        }

        if (DeadMotionBtn)
        {
            Dead();
        }

        if (StopConditionBtn)
        {
            StopCondition();
        }

        if (ShadowGridBtn)
        {
            ShadowGrid();
        }

        if (g255Btn)
        {
            g255();
        }

        if (animPauseBtn) {
            AnimPause();
        }

        // PlaySequentialMotion returns true while its sequence runs; Update then returns so the
        // idle fallback below does not interrupt it.
        if (isAttack)
        {
            if (PlaySequentialMotion())
            {
                return;
            }
        }
        else
        {
            // PlayTriMotion returns false once its "_c" clip ends or its phase is out of range.
            // Update then hands over to the attack path with phase 10, which plays nothing, so the
            // idle fallback takes over.
            if (PlayTriMotion(nowCondition, isLoop))
            {
                // 処理なし
            }
            else
            {
                // 待機モーション
                isAttack = true;
                phase = 10;
            }
        }

        // A damage or dead clip started by its handler keeps playing here until it ends.
        if (IsAnimating) {
            // Animation なら
            return;
        }

        // Runs on each frame in which nothing counts as animating; each call restarts the idle
        // state from time 0 and blends into it over 0.15 seconds.
        ChangeMotionCrossFade_test("idle", 1.0f, 0.15f, WrapMode.Loop);	// test
    }

    /// <summary>
    /// Shows the model of the chosen MonsterData profile as the battle builds one (its art is a blank placeholder
    /// here), with the profile's option and actions, and readies the viewer for it.
    /// </summary>
    private void LoadModel()
    {
        MonsterData data = MonsterData.Instance;
        MonsterData.Profile profile = data.profiles[selectMonsterBaseDataNumber];
        option = data.ConvertOption(profile.option);
        // The profile's action params, judges and orders are converted into one OrderAttackData.
        orderAttack = new OrderAttackData(data.ConvertActionParams(profile), data.ConvertActionJudges(profile), data.ConvertActionOrders(profile));
        anim_prefix = option.animPrefix;
        string[] animNames = orderAttack.GetNeedAnimations(anim_prefix);
        go = Rpg.ModelUtils.CreateMonsterModel(transform, option.baseModel, option.model, animNames);
        anim = go.GetComponent<Animation>();
        // The motions the profile's actions need, an empty clip where the model lacks one, so that each can be chosen.
        foreach (string name in animNames)
        {
            if (anim[name] == null)
            {
                anim.AddClip(new AnimationClip { name = name }, name);
            }
        }
        // The motion list, clip list, outline and shadow settings depend on go, so they are
        // rebuilt only after the model exists.
        ChangeModel();
    }

    /// <summary>
    /// Prepares the viewer for a freshly created go. It applies the typed outline width and clears
    /// the action selection. It rebuilds mList and anim_list and gathers the shadow grids, showing
    /// or hiding them to match the current toggle.
    /// </summary>
    private void ChangeModel()
    {
        updateOutLine();
        selectActionCnt = -1;
        CheckListMotions();
        GetAnimationList();
        shadow.Clear();
        // Iterating a Transform yields only its direct children, so deeper objects named
        // "shadow_grid" are not gathered.
        foreach(Transform child in go.transform){
            if(child.name == "shadow_grid"){
                child.gameObject.SetActive(shadowDisp);
                shadow.Add(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Picks the first profile whose model name contains the typed text; "068" matches any model
    /// name containing "068". With no match the index stays the same, and the same profile is
    /// loaded again.
    /// </summary>
    private void ChooseMonByNum()
    {
        UnityEngine.Object.DestroyImmediate(go);
        for (int i = 0; i < MonsterData.Instance.profiles.Length; i++)
        {
            var model = MonsterData.Instance.profiles[i].option.model.ToString();
            if (model.IndexOf(monId) >= 0)
            {
                selectMonsterBaseDataNumber = i;
                break;
            }
        }
    }

    /// <summary>
    /// Parses the typed width (for example "0.02" gives 0.02) and sets "_OutlineWidth" on every
    /// renderer under the model, inactive ones included.
    /// </summary>
    void updateOutLine()
    {
        outlinesizeNum = float.Parse(outlineSize);
        Renderer[] rends = go.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer rend in rends)
        {
            rend.material.SetFloat("_OutlineWidth", outlinesizeNum);
        }
    }

    /// <summary>
    /// speedNum is stored even without a model, so ChangeMotion and AnimPause use it later. Every
    /// existing state's speed is set to it at once.
    /// </summary>
    void updateMotionSpeed()
    {
        speedNum = float.Parse(speedStr);
        if (go == null) { return;}
        Animation anim = go.GetComponent<Animation>();
        foreach (AnimationState state in anim) 
        {
            state.speed = speedNum;
        }
    }

    void OnGUI()
    {
        float w = Screen.width;
        float h = Screen.height;

        if (UIswitch)
        {

            // A 100-pixel column flush with the screen's right edge holds the motion and model
            // buttons.
            GUILayout.BeginArea(new Rect(w - 100, 0, 100, 1000));

            NextMotionBtn = GUILayout.Button("Next", GUILayout.Height(50));
            PrevMotionBtn = GUILayout.Button("Prev", GUILayout.Height(50));
            CurrentBtn = GUILayout.Button("Current", GUILayout.Height(50));

            B_NextMotionBtn = GUILayout.Button("BaseNext", GUILayout.Height(50));
            B_PrevMotionBtn = GUILayout.Button("BasePrev", GUILayout.Height(50));


            GUILayout.Space(30);

            NextModel = GUILayout.Button("NextModel", GUILayout.Height(50));
            PrevModel = GUILayout.Button("PrevModel", GUILayout.Height(50));

            GUILayout.Space(30);

            StunMotionBtn = GUILayout.Button("Stun", GUILayout.Height(30));
            StruggleMotionBtn = GUILayout.Button("Struggle", GUILayout.Height(30));
            DownMotionBtn = GUILayout.Button("Down", GUILayout.Height(30));
            SleepMotionBtn = GUILayout.Button("Sleep", GUILayout.Height(30));
            DamageMotionBtn = GUILayout.Button("Damage", GUILayout.Height(30));
            AngryMotionBtn = GUILayout.Button("Angry", GUILayout.Height(30));
            DeadMotionBtn = GUILayout.Button("Dead", GUILayout.Height(30));

            GUILayout.Space(30);

            StopConditionBtn = GUILayout.Button("StopCondition", GUILayout.Height(30));

            GUILayout.EndArea();


            GUI.Label(new Rect(10, 100, 50, 20), "selectNo");
            selectId = GUI.TextField(new Rect(60, 100, 100, 20), selectId, 25);
            JumpButton = GUI.Button(new Rect(10, 120, 150, 30), "Jump");

            GUI.Label(new Rect(10, 170, 50, 20), "MonID03");
            monId = GUI.TextField(new Rect(60, 170, 100, 20), monId, 25);
            monIdChangeBtn = GUI.Button(new Rect(10, 190, 150, 30), "changeModelByMonID");

            
            GUI.Label(new Rect(10, 240, 50, 20), "OutLineWidth");
            outlineSize = GUI.TextField(new Rect(60, 240, 100, 20), outlineSize, 25);
            changeOutlineSize = GUI.Button(new Rect(10, 260, 150, 30), "changeOutlineSize");

            
            GUI.Label(new Rect(10, 310, 50, 20), "MSpeed");
            speedStr = GUI.TextField(new Rect(60, 310, 100, 20), speedStr, 25);
            changeSpeed = GUI.Button(new Rect(10, 330, 150, 30), "changeMotionSpeed");

            

            GUI.Label(new Rect(10, 15, 350, 20), "Model：" + option.model);

            GUI.Label(new Rect(10, 30, 350, 20), "MonsterID：" + option.monsterId);
            if (actionParam != null)
            {
                GUI.Label(new Rect(10, 45, 200, 20), "ActionType：" + actionParam.name);
            }
            GUI.Label(new Rect(10, 60, 200, 20), "SelectNumber：" + selectMonsterBaseDataNumber);
            GUI.Label(new Rect(10, 75, 500, 20), "BaseAnimName：" + animationName);

            ShadowGridBtn = GUI.Button(new Rect(10, 700, 150, 30), "ShadowGrid ON/OFF");
            g255Btn = GUI.Button(new Rect(10, 740, 150, 30), "G255 ON/OFF");
            
            // The pause button and time slider appear only for a clip chosen with BaseNext or
            // BasePrev.
            if (!string.IsNullOrEmpty (animationName)) {
				
				animPauseBtn = GUI.Button( new Rect(10, 900, 20, 20), (animPauseFlg)?">":"||");
                
				Animation anim = go.GetComponent<Animation>();
				// While paused, the slider value is written into the clip's normalized time and
				// the clip is played again on each GUI pass, so dragging the slider scrubs it.
				// While running, the slider follows the clip.
				if (animPauseFlg) {
					anim[animationName].normalizedTime = animationTime;
					anim.Play(animationName);
				} else {
					animationTime = anim[animationName].normalizedTime;
				}
				// A clip past its first pass reports a normalized time above 1; 2.25 becomes 0.25,
				// so the value fits the slider's 0–1 range.
				if (animationTime > 1) {
					animationTime %= 1;
				}
				animationTime = GUI.HorizontalSlider ( new Rect(30, 905, 600, 30), animationTime, 0, 1);
                GUI.Label(new Rect(10, 880, 50, 20), animationTime.ToString());
            }

        }

        // Drawn outside the UIswitch block, so the panel can still be shown again after it is
        // hidden.
        UIswitch = GUI.Toggle(new Rect(10, h - 30, 100, 20), UIswitch, "UI表示");
    }

    /// <summary>
    /// Plays an action as the clips name+"_b", name+"_b_lp" loopCount times, name+"_c",
    /// name+"_c_lp" loopCountC times, then name+"_d", starting each clip when the previous one
    /// stops animating. It returns true while the sequence is still running.
    /// </summary>
    bool PlaySequentialMotion()
    {
        switch (phase)
        {
            case 0:
                if(!IsAnimating)
                {
                    // begin
                    if (actionParam != null)
                    {
                        // The opening clip runs at speed times timeScale, as "_c" does; the loop
                        // clips and "_d" use plain speed.
                        ChangeMotion(actionParam.name + "_b", actionParam.speed * actionParam.timeScale, WrapMode.ClampForever);
                    }

                    phase = 1;
                }
                break;
            case 1:
                if (!IsAnimating) {
                    if (actionParam == null)
                    {
                        // With no action selected, phase 6 reaches the default case and the
                        // sequence ends at once.
                        phase = 6;
                    }
                    else if (actionParam.loopCount > 0)
                    {
                        // loop
                        if (actionParam != null)
                        {
							// Phase 2 counts this first play: with loopCount 2, "_b_lp" plays,
							// loopCount becomes 1 (below 2) so it plays again, then becomes 2 and
							// "_c" follows. That gives two plays in all.
							ChangeMotion(actionParam.name + "_b_lp", actionParam.speed, WrapMode.ClampForever);
                        }

                        loopCount = 0;
                        phase = 2;
                    }
                    else
                    {
                        if (actionParam != null)
                        {
							ChangeMotion(actionParam.name + "_c", actionParam.speed * actionParam.timeScale, WrapMode.ClampForever);
                        }
                        phase = 3;
                    }
                }
                break;
            case 2:
                if (!IsAnimating)
                {
                    // loop
                    loopCount++;
                    // If the loop clip was not found, CurrentState is null and the loop ends after
                    // one attempt instead of retrying.
                    if (CurrentState != null && loopCount < actionParam.loopCount)
                    {
						ChangeMotion(actionParam.name + "_b_lp", actionParam.speed, WrapMode.ClampForever);
                    }
                    else
                    {
						ChangeMotion(actionParam.name + "_c", actionParam.speed * actionParam.timeScale, WrapMode.ClampForever);
                        phase = 3;
                    }
                }
                break;
            case 3:
                if (!IsAnimating)
                {
                    // end
                    if (actionParam.loopCountC > 0)
                    {
						ChangeMotion(actionParam.name + "_c_lp", actionParam.speed, WrapMode.ClampForever);
                        loopCount = 0;
                        phase = 4;
                    }
                    else
                    {
						ChangeMotion(actionParam.name + "_d", actionParam.speed, WrapMode.ClampForever);
                        phase = 5;
                    }
                }
                break;
            case 4:
                if (!IsAnimating)
                {
                    // loop
                    loopCount++;
                    if (CurrentState != null && loopCount < actionParam.loopCountC)
                    {
						ChangeMotion(actionParam.name + "_c_lp", actionParam.speed, WrapMode.ClampForever);
                    }
                    else
                    {
						ChangeMotion(actionParam.name + "_d", actionParam.speed, WrapMode.ClampForever);
                        phase = 5;
                    }

                }
                break;
            // Waits for "_d" to end, then moves to phase 6 and returns false so Update falls
            // through to idle.
            case 5:
                if (IsAnimating)
                {
                    return true;
                }
                phase = 6;
                return false;
            default:
                return false;
        }

        // Phases 0 to 4 report the sequence as running even on frames in which they only wait.
        return true;
    }

    /// <summary>
    /// Plays baseName+"_a", then "_b_lp", repeating "_b_lp" while isLoop is true, then "_c". It
    /// returns true until "_c" ends. Phase 0 starts "_a" without waiting for the current clip.
    /// </summary>
    bool PlayTriMotion(string baseName, bool isLoop)
    {
        switch (phase)
        {
            case 0:
                ChangeMotionCrossFade_test(baseName + "_a", 1.0f, 0.3f, WrapMode.ClampForever);
                phase = 1;
                break;
                
            case 1:
                if (!IsAnimating)
                {
					ChangeMotion(baseName + "_b_lp", 1.0f, WrapMode.ClampForever);
                    phase = 2;
                }
                break;
            case 2:
                if (!IsAnimating)
                {
                    if (isLoop)
                    {
						ChangeMotion(baseName + "_b_lp", 1.0f, WrapMode.ClampForever);
                    }
                    else
                    {
						ChangeMotion(baseName + "_c", 1.0f, WrapMode.ClampForever);
                        phase = 3;
                    }
                }
                break;
            case 3:
                if (IsAnimating)
                {
                    return true;
                }
				return false;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// The state name is anim_prefix plus animName; prefix "abc_" and "stun_a" give "abc_stun_a".
    /// Time is reset to 0 so the clip restarts even if it is already playing. If no state has that
    /// name, CurrentState becomes null and nothing plays, so the state machines step on next frame.
    /// </summary>
    void ChangeMotion(string animName, float speed, [Optional, DefaultParameterValue(WrapMode.ClampForever)] WrapMode wrapMode)
    {
        if (anim != null) {
            string state = string.IsNullOrEmpty(anim_prefix) ? animName : anim_prefix + animName;
            this.CurrentState = GetAnimationState(state);
            if (this.CurrentState != null) {
                this.CurrentState.time = 0;
                this.CurrentState.wrapMode = wrapMode;
                // The viewer's motion speed (MSpeed) scales the action's own speed.
                this.CurrentState.speed = speed * speedNum;
                anim.Play(state);
            }
        }

        if (effectTrigger != null)
        {
        }
    }

    void CreateEffect()
    {
    }

	/// <summary>
	/// Unlike ChangeMotion, this blends into the clip over fadeTime seconds and leaves the state's
	/// speed as it is.
	/// </summary>
	void ChangeMotionCrossFade_test(string animName, float speed, [Optional, DefaultParameterValue(0.3f)] float fadeTime, [Optional, DefaultParameterValue(WrapMode.ClampForever)] WrapMode wrapMode)
    {
        if (anim != null) {
            string state = string.IsNullOrEmpty(anim_prefix) ? animName : anim_prefix + animName;
            this.CurrentState = GetAnimationState(state);
            if (this.CurrentState != null) {
                this.CurrentState.time = 0;
                this.CurrentState.wrapMode = wrapMode;
                anim.CrossFade(state, fadeTime);
            }
        }
    }

	/// <summary>
	/// Linear search for the first state whose name matches exactly; returns null if there is none.
	/// </summary>
	protected AnimationState GetAnimationState(string stateName) {
		
		List<AnimationState> stateList = new List<AnimationState>();
		foreach(AnimationState state in anim)
		{
			stateList.Add(state);
			
			if(state.name.Equals(stateName)) return state;
		}
		return null;
	}

    /// <summary>
    /// Instantiates the prefab and moves each of its skinned meshes under parent, rebinding them to
    /// the given bones. It then destroys the temporary instance.
    /// </summary>
    private static void SwapSkin(Transform[] bones, GameObject prefab, Transform parent)
    {
        if (prefab != null)
        {
            GameObject instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
            SkinnedMeshRenderer[] skins = instance.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (SkinnedMeshRenderer skin in skins)
            {
                skin.transform.parent = parent;
                BindSkin(bones, skin, true);
            }
            UnityEngine.Object.Destroy(instance);
        }
    }

    /// <summary>
    /// Builds a bone array the length of the skin's own. Each bind bone goes into the slot of the
    /// skin bone with the same name, and unmatched slots stay null. With bindBones [root, arm] and
    /// skin bones [arm, root], the result is [arm, root], taken from bindBones.
    /// </summary>
    private static void BindSkin(Transform[] bindBones, SkinnedMeshRenderer skin, bool swap = false)
    {
        Transform skinTrans = skin.transform;
        Transform[] curentBones = skin.bones;
        Transform[] bones = new Transform[curentBones.Length];
        for (int i = 0; i < bindBones.Length; i++)
        {
            var bindBone = bindBones[i];
            int find = System.Array.FindIndex(curentBones, (Transform bone) =>
            {
                // When swapping, a bind bone that shares the skin's name moves the skin to that
                // bone's parent at zero local position and deactivates the bone. It is never
                // matched.
                if (swap && bindBone.name.Equals(skin.name))
                {
                    skinTrans.parent = bindBone.transform.parent;
                    skinTrans.localPosition = Vector3.zero;

                    bindBone.gameObject.SetActive(false);
                    return false;
                }
                return bone.name.Equals(bindBone.name);
            });

            if (find >= 0)
            {
                bones[find] = bindBone;
            }
        }
        skin.bones = bones;
    }

    void Jump()
    {
        UnityEngine.Object.DestroyImmediate(go);
        // int.Parse reads the typed index; the model is rebuilt for it in the same Update.
        selectMonsterBaseDataNumber = int.Parse(selectId);
    }

    void ChangeNextModel()
    {
        UnityEngine.Object.DestroyImmediate(go);
        // The index moves by one and the model is rebuilt for it in the same Update.
        selectMonsterBaseDataNumber += 1;       
    }

    void ChangePrevModel()
    {
        UnityEngine.Object.DestroyImmediate(go);
        selectMonsterBaseDataNumber -= 1;      
    }

    /// <summary>
    /// Starts the condition's "_a" clip at once and switches Update to PlayTriMotion, which loops
    /// "_b_lp" until StopCondition.
    /// </summary>
    void Stun()
    {
        phase = 0;
        isLoop = true;
        nowCondition = "stun";
        PlayTriMotion(nowCondition, isLoop);

        isAttack = false;
    }

    void Struggle()
    {
        phase = 0;
        isLoop = true;
        nowCondition = "struggle";
        PlayTriMotion(nowCondition, isLoop);

        isAttack = false;
    }

    void Down()
    {
        phase = 0;
        isLoop = true;
        nowCondition = "down";
        PlayTriMotion(nowCondition, isLoop);

        isAttack = false;
    }

    void Sleep()
    {
        phase = 0;
        isLoop = true;
        nowCondition = "sleep";
        PlayTriMotion(nowCondition, isLoop);

        isAttack = false;
    }

    void Damage()
    {
        // Phase 10 stops whichever state machine is active, so once this clip ends Update plays
        // idle.
        ChangeMotion("damage", 1.0f, WrapMode.ClampForever);
        phase = 10;
    }

    void Angry()
    {
        // Plays with Loop wrap mode; phase 10 keeps either state machine from taking over.
        ChangeMotionCrossFade_test("angry", 1.0f, 0.3f, WrapMode.Loop);
        phase = 10;
    }

    void Dead()
    {
        ChangeMotionCrossFade_test("dead", 1.0f, 0.3f, WrapMode.ClampForever);
        phase = 10;
    }

    void StopCondition()
    {
        isLoop = false;
    }

    /// <summary>
    /// Advances first, then wraps to -1 after the last entry. With mList [1, 3, 7], presses pick 1,
    /// 3, 7, then 1 again.
    /// </summary>
    void Next()
    {
        selectActionCnt += 1;
        phase = 0;
        actionParam = orderAttack.GetActionParam(mList[selectActionCnt]);

        if (selectActionCnt >= mList.Count - 1)
        {
            selectActionCnt = -1;
        }

        PlaySequentialMotion();
        isAttack = true;
    }

    void Prev()
    {
        selectActionCnt -= 1;
        phase = 0;

        // Stepping back from the first entry, or from -1 after a wrap, stays at index 0.
        if (selectActionCnt < 0) { selectActionCnt = 0; }

        actionParam = orderAttack.GetActionParam(mList[selectActionCnt]);

        PlaySequentialMotion();
        isAttack = true;
    }

    /// <summary>
    /// Replays the action already held in actionParam from phase 0. A negative index is raised to
    /// 0, but actionParam is not read again.
    /// </summary>
    void Current()
    {
        phase = 0;

        if (selectActionCnt < 0) { selectActionCnt = 0; }
        PlaySequentialMotion();
        isAttack = true;
    }

    /// <summary>
    /// CurrentState is set so IsAnimating tracks this clip and the idle fallback waits for it. The
    /// pause state is cleared.
    /// </summary>
    void PlayAnimation()
    {
        if (go == null) { return; }
        Animation anim = go.GetComponent<Animation>();
        anim.Play(animationName);
        CurrentState = anim[animationName];
		animPauseFlg = false;
    }

    void B_Next()
    {
        // Stops at the last clip instead of wrapping; B_Prev likewise stops at the first.
        if(++animCnt >= anim_list.Count)
        {
            animCnt = anim_list.Count - 1;
        }
        animationName = anim_list[animCnt];
        PlayAnimation();
    }

    void B_Prev()
    {
        if (--animCnt < 0)
        {
            animCnt = 0;
        }
        animationName = anim_list[animCnt];
        PlayAnimation();
    }

    private void CheckListMotions()
    {
        mList.Clear();

        // Action numbers are probed from 1 to 99; numbers for which GetActionParam returns null
        // are left out.
        for (int i = 1; i < 100; i++)
        {
            SimJsonMonsterActionParamData param = orderAttack.GetActionParam(i);

            if (param != null)
            {
                mList.Add(i);
            }
        }
    }

    private void GetAnimationList()
    {
        List<string> tmp_list = new List<string>();

        Animation anim = go.GetComponent<Animation>();
        foreach(AnimationState state in anim)
        {
            tmp_list.Add(state.name);
        }
        anim_list = tmp_list;
        // The clip cursor resets to the first entry, and no clip counts as chosen until BaseNext
        // or BasePrev is pressed.
        animCnt = 0;
        animationName = null;
    }

    void ShadowGrid()
    {
        // The toggled value is also applied by ChangeModel to the shadow grids of later models.
        shadowDisp = shadowDisp ? false : true;
        for(int i = 0; i < shadow.Count; i++){
            shadow[i].SetActive(shadowDisp);
        }
    }

    void g255()
    {
        g255Disp = g255Disp ? false : true;
        // Shows or hides the serialized g255Sphere object.
        g255Sphere.SetActive(g255Disp);
    }
	
	/// <summary>
	/// Pause state and the last known normalized time of the chosen clip, shared by OnGUI and
	/// AnimPause.
	/// </summary>
	bool animPauseFlg = false;
	float animationTime = 0;
	bool animPauseBtn = false;

	void AnimPause() {
        if ( string.IsNullOrEmpty (animationName)) 
            return;

		animPauseFlg = animPauseFlg ? false : true;

		Animation anim = go.GetComponent<Animation>();
		if (animPauseFlg) {
			// Speed 0 freezes the clip. Resuming sets the viewer speed speedNum, not the speed the
			// clip had before the pause.
			anim[animationName].speed = 0;
		} else {
            anim[animationName].speed = speedNum;
		}
	}
    
}
