/*
 * Option panel for BGM and SE volume, frame rate mode, and three battle display toggles. Start
 * loads current values into the sliders and buttons by calling the same handlers the buttons use.
 * Those handlers write to BattleContext and to SysGlobalSaveData, and OnDestroy saves that data.
 * Listeners are attached only between BeginAcceptButtonPress and EndAcceptButtonPress, which also
 * turn slider scrolling on and off. Each setting has a two-button pair: index 0 enables the
 * display or normal mode, and index 1 hides it or selects quality mode; the handler highlights one
 * button and greys the other.
 */
namespace Simulation {
    using Rpg.Battle;
	using DRAROTEC;


	public class SimOptionSound : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// One option button with the sprite used to mark it as selected: green when active, grey
        /// otherwise.
        /// </summary>
        [System.Serializable]
        class SimOptionSoundButton
        {
            public SimUIButton button;
			public UISprite sprite;

            public void Active(bool flag)
            {
                sprite.spriteName = flag ? "btn_option_notice_green" : "btn_option_notice_glay";
            }
        }

        BattleContext context_;

		[UnityEngine.SerializeField]
		UISlider BGMVolume;

		[UnityEngine.SerializeField]
		UISlider SEVolume;

        [UnityEngine.SerializeField]
        SimOptionSoundButton[] osButtonMode_;
		
        [UnityEngine.SerializeField]
        SimOptionSoundButton[] osButtonEffect_;

        [UnityEngine.SerializeField]
        SimOptionSoundButton[] osButtonCutIn_;

        [UnityEngine.SerializeField]
        SimOptionSoundButton[] osButtonUpDown_;

		void Start()
		{
			BGMVolume.value = SysAudioPlayer.BGMMasterVolume;
			SEVolume.value = SysAudioPlayer.SEMasterVolume;
            // Any rate other than 60 is treated as normal mode, so a rate of 45 becomes 30 after
            // Start and 30 is stored.
            if (UnityEngine.Application.targetFrameRate == 60) {
                onQualityMode(0);
            }
            else {
                onNormalMode(0);
            }

            // The effect, cut-in and up-down handlers read context_, so they rely on Start having
            // assigned it first.
            context_ = BattleContext.Instance;
            if (context_.HideHunterEffectExceptSelf) {
                onEffectOnly(0);
            }
            else {
                onEffectAll(0);
            }
            if (context_.HideGearBurstCutin) {
                onCutInHide(0);
            }
            else {
                onCutInDisp(0);
            }
            if (context_.HideGearUpDownEffect) {
                onUpDownHide(0);
            }
            else {
                onUpDownDisp(0);
            }
		}


		void OnDestroy()
		{
			// Writes the values stored by the handlers through SetInt.
			SysGlobalSaveData.Save();
		}

        public void BeginAcceptButtonPress()
		{
			// Each call adds the click handlers once more, so calls are expected to alternate with
			// EndAcceptButtonPress.
			EventDelegate.Add(BGMVolume.onChange, onBGMVolumeChange);
			EventDelegate.Add(SEVolume.onChange, onSEVolumeChange);

			osButtonMode_[0].button.onClick += onNormalMode;
			osButtonMode_[1].button.onClick += onQualityMode;

			osButtonEffect_[0].button.onClick += onEffectAll;
			osButtonEffect_[1].button.onClick += onEffectOnly;

			osButtonCutIn_[0].button.onClick += onCutInDisp;
			osButtonCutIn_[1].button.onClick += onCutInHide;
			
			osButtonUpDown_[0].button.onClick += onUpDownDisp;
			osButtonUpDown_[1].button.onClick += onUpDownHide;

			BGMVolume.enableScroll = true;
			SEVolume.enableScroll = true;
		}

		public void EndAcceptButtonPress()
		{
			EventDelegate.Remove(BGMVolume.onChange, onBGMVolumeChange);
			EventDelegate.Remove(SEVolume.onChange, onSEVolumeChange);

			osButtonMode_[0].button.onClick -= onNormalMode;
			osButtonMode_[1].button.onClick -= onQualityMode;

            osButtonEffect_[0].button.onClick -= onEffectAll;
			osButtonEffect_[1].button.onClick -= onEffectOnly;

			osButtonCutIn_[0].button.onClick -= onCutInDisp;
			osButtonCutIn_[1].button.onClick -= onCutInHide;

			osButtonUpDown_[0].button.onClick -= onUpDownDisp;
			osButtonUpDown_[1].button.onClick -= onUpDownHide;

			BGMVolume.enableScroll = false;
			SEVolume.enableScroll = false;
		}

		void onBGMVolumeChange()
		{
			// The slider value is written directly to the master volume on every change.
			SysAudioPlayer.BGMMasterVolume = BGMVolume.value;
		}

		void onSEVolumeChange()
		{
			SysAudioPlayer.SEMasterVolume = SEVolume.value;
		}

		/// <summary>
		/// The button number is ignored; Start passes 0 only to reuse the handler.
		/// </summary>
		void onNormalMode(int buttonNo)
        {
            osButtonMode_[0].Active(true);
            osButtonMode_[1].Active(false);
            UnityEngine.Application.targetFrameRate = 30;
            // The chosen rate is stored under "DefaultFrameRate" as 30, or 60 in quality mode.
            SysGlobalSaveData.SetInt("DefaultFrameRate", 30);
		}

		void onQualityMode(int buttonNo)
        {
            osButtonMode_[0].Active(false);
            osButtonMode_[1].Active(true);
            UnityEngine.Application.targetFrameRate = 60;
            SysGlobalSaveData.SetInt("DefaultFrameRate", 60);
        }
        
		void onEffectAll(int buttonNo)
        {
            osButtonEffect_[0].Active(true);
            osButtonEffect_[1].Active(false);
            context_.HideHunterEffectExceptSelf = false;
            // Boolean settings are stored as integers, 0 for shown and 1 for hidden.
            SysGlobalSaveData.SetInt("HideHunterEffectExceptSelf", 0);
		}

		void onEffectOnly(int buttonNo)
		{
            osButtonEffect_[0].Active(false);
            osButtonEffect_[1].Active(true);
            context_.HideHunterEffectExceptSelf = true;
            SysGlobalSaveData.SetInt("HideHunterEffectExceptSelf", 1);
        }

		void onCutInDisp(int buttonNo)
        {
            osButtonCutIn_[0].Active(true);
            osButtonCutIn_[1].Active(false);
            context_.HideGearBurstCutin = false;
            SysGlobalSaveData.SetInt("HideGearBurstCutin", 0);
		}

		void onCutInHide(int buttonNo)
		{
            osButtonCutIn_[0].Active(false);
            osButtonCutIn_[1].Active(true);
            context_.HideGearBurstCutin = true;
            SysGlobalSaveData.SetInt("HideGearBurstCutin", 1);
		}

		void onUpDownDisp(int buttonNo)
        {
            osButtonUpDown_[0].Active(true);
            osButtonUpDown_[1].Active(false);
            context_.HideGearUpDownEffect = false;
            SysGlobalSaveData.SetInt("HideGearUpDownEffect", 0);
		}

		void onUpDownHide(int buttonNo)
		{
            osButtonUpDown_[0].Active(false);
            osButtonUpDown_[1].Active(true);
            context_.HideGearUpDownEffect = true;
            SysGlobalSaveData.SetInt("HideGearUpDownEffect", 1);
		}

	}

}
