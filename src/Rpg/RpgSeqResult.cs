/*
 * Shows the win or lose result screen and waits for the player before closing it. The battle
 * result picks the result prefab and the names of its in and out animations. After the in
 * animation, a one-second pause and a multi-tap gesture, the out animation plays. Leaving also
 * waits for isEnableExit and for half a second, and then a fade to black ends the sequence.
 */
using UnityEngine;

namespace Rpg
{
	public class RpgSeqResult : DRAROTEC.SysSequenceBase
	{
        private int score;
        private RpgBattleResult result;
        private RpgResourceResultEffect result_effect = RpgResourceResultEffect.Lose;
		private string effect_in = string.Empty;
		private string effect_out = string.Empty;
		/// <summary>
		/// Set at once in solo play, or by the result-send callback in multiplayer; gates the exit
		/// from step 7.
		/// </summary>
		private bool isEnableExit;
        private float counter_;
        private float counter2_;
        private RpgIfResult result_;
        private bool isResultPress_;


        public RpgSeqResult(int score, RpgBattleResult result) : base() { this.score = score; this.result = result; }
        protected override void OnDestroy() {
            // Removes the result panel created in step 0, if there is one.
            if(result_ != null) {
                Destroy(result_.gameObject);
            }
        }
		#region SEQUENCE
		protected override void cmdEntry()
		{
			switch(phase) {
			case 0:
                DRAROTEC.SysAudioPlayer.StopBGM();
                switch(result) {
                case RpgBattleResult.Win:
                    result_effect = RpgResourceResultEffect.Win;
					effect_in = "2d_win"; effect_out = "2d_win_out";
                    break;
                case RpgBattleResult.Lose:
                    result_effect = RpgResourceResultEffect.Lose;
					effect_in = "2d_lose"; effect_out = "2d_lose_out";
                    break;
                }
                result_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main,
                    DRAROTEC.SysUIAnchorType.Center, RpgResourceManager.GetPrefab(RpgResourceType.Result, result_effect)
                ).GetComponent<RpgIfResult>();
				result_.Play(effect_in);
				if(SysSingletonBase<RpgNegotiator>.instance.IsMultiPlay) {
					// Sends the score with 1 for a win and 2 otherwise; the exit waits until the
					// callback reports the send.
					SysSingletonBase<RpgNegotiator>.instance.SendResult(score, 0, (result == RpgBattleResult.Win) ? 1 : 2, delegate(){
						isEnableExit = true;
					});
				} else {
					isEnableExit = true;
				}
                phase++; break;
			case 1:
				result_.Wait(effect_in);
				phase++; break;
			case 2:
				counter_ += Time.deltaTime;
				// Stays in step 2 until more than 1.0 second of frame time has accumulated.
				if(counter_ <= 1.0f) { break; }
				phase++; break;
            case 3:
                isResultPress_ = false;
                // The handler is added here and removed in step 4 once a tap has set the flag.
                Gesture.onMultiTapE += onTap_;
                phase++; break;
            case 4:
                if(isResultPress_ == false) { break; }
                Gesture.onMultiTapE -= onTap_;
                phase++; break;
			case 5:
				result_.Play(effect_out);
				phase++; break;
			case 6:
				result_.Wait(effect_out);
				phase++; break;
			case 7:
				counter2_ += Time.deltaTime;
				if(isEnableExit == false || counter2_ <= 0.5f) { break; }
				phase++; break;
			case 8:
				WaitSequence(new DRAROTEC.SysSeqFadeBlack(0.2f));
				phase++; break;
			case 9:
				Done();
				break;
			}
		}
        private void onPress_(GameObject go, bool isPress)
        {
            if(isPress) {
                isResultPress_ = true;
            }
        }
        private void onTap_(Tap tap)
        {
            isResultPress_ = true;
        }
		#endregion
	}
}
