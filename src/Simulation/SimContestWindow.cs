/*
 * Window for the contest top: on initialisation it starts the contest BGM, sets the title and
 * returns a new SimContestView. cmdInput then begins accepting button presses and polls
 * SimUIManager.inputResult on each call until it is non-null. It then stops accepting input and
 * passes the result to Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コンテストのTOPウィンドウ
	/// </summary>
	public class SimContestWindow : SimWindowBase
	{
		/// <summary>
		/// View
		/// </summary>
		private SimContestView view_ = null;

		/// <summary>
		/// 入力結果格納
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// Viewクラスの呼出し
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			SysAudioPlayer.PlayBGM("bgm_sim_contest");

			menuTitle = SysTextData.GetText("title_contest_top");
			
			// Viewクラスのインスタンスを生成して返す
			return view_ = new SimContestView();

		}
		
		/// <summary>
		/// window処理の本体
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// inputResult_ is reset in phase 0, so this polls the manager until a result
				// appears.
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					
					if (inputResult_ == null)
						return;
				}
				
				// Input acceptance is stopped before Done, so no press after this point is
				// recorded.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			}
		}

		/// <summary>
		/// ボタンが押された時の処理を登録
		/// </summary>
		private void addCallback_()
		{

		}
		
		/// <summary>
		/// ボタンが押された時の処理を解除
		/// </summary>
		private void removeCallback_() 
		{

		}    
	}
}
