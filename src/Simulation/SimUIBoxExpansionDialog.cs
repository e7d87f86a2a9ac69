using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギアボックス拡張ダイアログ.
	/// </summary>
	public class SimUIBoxExpansionDialog : MonoBehaviour 
	{
		#region 変数定義

		/// <summary>
		/// レインボーギア1個あたりの拡張数.
		/// </summary>
		private const int GEAR_EXPANSION_COUNT = 5;

		/// <summary>
		/// NGUIの値更新メソッドを登録する.
		/// </summary>
		public Action onUpdate;
		#endregion // 変数定義

		#region プロパティ

		/// <summary>
		/// 選択されたボタンの結果.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		public int result
		{
			get
			{
				return result_;
			}
		}

		/// <summary>
		/// 使用数
		/// </summary>
		public int useCount
		{
			get
			{
				return useRainbowGearCountValue;
			}
		}

		public int afterGearBoxMax
		{
			get
			{
				// Each item used adds 5 slots. For example, a limit of 100 with 3 items used gives
				// 115.
				return beforeGearBoxLimitValue + (GEAR_EXPANSION_COUNT * useRainbowGearCountValue);
			}
		}

		/// <summary>
		/// 選択されたボタンの結果.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		private int result_;

		///
		/// <summary>
		/// フレーム.
		/// </summary>
		///
		[SerializeField]
		private UISprite _sprFrame;

		///
		/// <summary>
		/// アニメーションオブジェクト.
		/// </summary>
		///
		/// <value>
		/// The animation.
		/// </value>
		/// このプロパティはクラス外部から参照されることはありません。
		///
		[SerializeField]
		private Animation _animation;

		///
		/// <summary>
		/// ボタン情報配列.
		/// </summary>
		///
		private SimUIDialogButton[] buttons_;

		///
		/// <summary>
		/// ボタンの配置位置.
		/// </summary>
		///
		[SerializeField]
		private Transform[] _trsButton;

		///
		/// <summary>
		/// ボタン数.
		/// </summary>
		///
		private int numButton_;

		///
		/// <summary>
		/// 値の更新方法が矢印か、スライダーか
		/// </summary>
		private bool changeFromArrow = false;

		/// <summary>
		/// タイトルラベル.
		/// </summary>
		[SerializeField]
		private UILabel _labelTitle;

		///
		/// <summary>
		/// アニメーションオブジェクト.
		/// </summary>
		/// <value>
		/// The animation.
		/// </value>
		public Animation animation
		{
			get
			{
				return _animation;
			}
		}

		/// <summary>
		/// 現在のGearBox最大値
		/// </summary>
		[SerializeField]
		private UILabel _beforeGearBoxLimit;

		/// <summary>
		/// GearBox拡大後の値
		/// </summary>
		[SerializeField]
		private UILabel _afterGearBoxLimit;

		/// <summary>
		/// GearBoxに使用するレインボーギアの数
		/// </summary>
		[SerializeField]
		private UILabel _useRainbowGearCount;

		/// <summary>
		/// 現在のGearBox最大値
		/// </summary>
		private int beforeGearBoxLimitValue;

		/// <summary>
		/// 使用可能最大レインボーギアの数
		/// </summary>
		private int maxUseRainbowGear;

		/// <summary>
		/// GearBoxに使用するレインボーギアの数
		/// </summary>
		private int useRainbowGearCountValue;

		/// <summary>
		/// GearBoxの最大値を変更するスライダー
		/// </summary>
		[SerializeField]
		private UISlider _useRainbowGearSlider;

		#endregion // プロパティ

		#region メソッド

		///
		/// <summary>
		/// セットアップ.
		/// </summary>
		///
		/// <param name="message">
		/// メッセージ.
		/// </param>
		///
		/// <param name="buttonInfos">
		/// ボタン設定情報.
		/// </param>
		///
		/// <param name="prefabButton">
		/// ボタンプレハブ.
		/// </param>
		///
		/// <param name="prefabButtonArrow">
		/// 矢印ボタンプレハブ.
		/// </param>
		///
		/// <param name="beforeGearBoxLimit">
		/// 現在のGearBox最大値.
		/// </param>
		///
		/// <param name="rainbowGearSum">
		/// 所持レインボーギア数.
		/// </param>
		///
		public void Setup(string message, SimDialogButtonInfo[] buttonInfos, GameObject prefabButton, GameObject prefabButtonArrow, int beforeGearBoxLimit, int rainbowGearSum)
		{
			// The number of items that can be used is capped so the new limit never goes past
			// extendMax. With a max of 200, current 180 and 10 items held, (200 - 180) / 5 gives
			// 4.
			if(SimParamManager.jsonShopList.extendMax < (beforeGearBoxLimit + (GEAR_EXPANSION_COUNT * rainbowGearSum)))
			{
				maxUseRainbowGear = (SimParamManager.jsonShopList.extendMax - beforeGearBoxLimit) / GEAR_EXPANSION_COUNT;
			}
			else
			{
				maxUseRainbowGear = rainbowGearSum;
			}

			// ボタンの設置
			numButton_ = buttonInfos.Length;

			beforeGearBoxLimitValue = beforeGearBoxLimit;

			_beforeGearBoxLimit.text = beforeGearBoxLimit.ToString();
			_afterGearBoxLimit.text = (beforeGearBoxLimit + GEAR_EXPANSION_COUNT).ToString();
			_useRainbowGearCount.text = "1";
			useRainbowGearCountValue = 1;

			// A step count of 0 makes the slider continuous.
			_useRainbowGearSlider.numberOfSteps = 0;
			// 数値が1つ分下がるようにする
			_useRainbowGearSlider.value = 1.0f/rainbowGearSum;

			// The two slots after the dialog buttons are the arrow buttons already placed in
			// _trsButton, numbered 3 and 4. _trsButton needs numButton_+2 entries.
			buttons_ = new SimUIDialogButton[numButton_+2];
			for (int i = 0; i < (numButton_+2); ++i)
			{
				if(buttonInfos.Length > i)
				{
					buttons_ [i] = prefabButton.InstantiateAsChild(_trsButton [i]).GetComponent <SimUIDialogButton> ();
					buttons_ [i].Setup(buttonInfos [i]);
				}
				else
				{
					buttons_ [i] = _trsButton [i].GetComponent <SimUIDialogButton> ();
				}
				buttons_ [i].button.buttonNo = i + 1;
			}

			onUpdate = OnUpdate;
		}

		/// <summary>
		/// タイトル設定
		/// </summary>
		public void SetTitle(string title)
		{
			_labelTitle.text = title;
		}

		///
		/// <summary>
		/// ボタンの選択検出を開始する.
		/// </summary>
		///
		public void BeginAcceptButtonPress()
		{
			// 結果情報の初期化
			result_ = 0;

			// 通知から呼ばれる関数間の関連付け
			for(int i = 0; i < buttons_.Length; ++i)
			{
				buttons_ [i].button.onPressOn += OnButtonPressOn;
			}
		}

		///
		/// <summary>
		/// ボタンの選択検出を終了する.
		/// </summary>
		///
		public void EndAcceptButtonPress()
		{
			for(int i = 0; i < buttons_.Length; ++i)
			{
				buttons_ [i].button.onPressOn -= OnButtonPressOn;
			}
		}

		///
		/// <summary>
		/// ボタン押下通知.
		/// </summary>
		///
		/// <param name="buttonNo">
		/// 押下したボタン番号.
		/// </param>
		///
		/// このコールバック関数はフレームワークがコールバック時に使うもので
		/// Unity の通常イベント関数とは異なり、引数の差は関数名も含めて固有に
		/// なります。
		///
		protected void OnButtonPressOn(int buttonNo)
		{
			if(buttonNo == 3)
			{
				// The lower clamp here is 0, but SetGearBoxLimitDisp raises a count of 0 to 1
				// after moving the slider, so 1 is the real minimum.
				useRainbowGearCountValue--;
				if(useRainbowGearCountValue < 0)
				{
					useRainbowGearCountValue = 0;
				}
				// Setting the slider value in SetGearBoxLimitDisp fires the slider callback; this
				// flag makes that one callback ignore the change.
				changeFromArrow = true;

				SetGearBoxLimitDisp();
			}
			else if(buttonNo == 4)
			{
				useRainbowGearCountValue++;
				if(useRainbowGearCountValue > maxUseRainbowGear)
				{
					useRainbowGearCountValue = maxUseRainbowGear;
				}
				changeFromArrow = true;
				SetGearBoxLimitDisp();
			}
			else if(buttonNo == 2)
			{
				// Button 2 reports 3, so callers see 1 or 3 and never 2.
				result_ = 3;
			}
			else
			{
				result_ = buttonNo;
			}
		}

		///
		/// <summary>
		/// 更新.
		/// </summary>
		///
		/// このメソッドは Unity の更新処理から処理されます。
		///
		public void Update()
		{
			if(onUpdate != null)
			{
				onUpdate();
			}
		}

		///
		/// <summary>
		/// 更新(用途ごとに中身が切り替わる).
		/// </summary>
		///
		private void OnUpdate()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape acts as button 1.
				OnButtonPressOn(1);
			}
		}

		/// <summary>
		/// レインボーギア使用数値ゲージの値変更コールバック
		/// </summary>
		public void OnChangeUseRainbowGearSlider()
		{
			if(changeFromArrow)
			{
				changeFromArrow = false;
				return;
			}
			// The count is truncated. With a max of 4, a slider at 0.7 gives 2; only the far right
			// end reaches the max. A max of 0 makes every position give 0, which the display step
			// then raises to 1.
			useRainbowGearCountValue = (int)((_useRainbowGearSlider.value) * maxUseRainbowGear);
			SetGearBoxLimitDisp();
		}

		/// <summary>
		/// GearBoxMaxの表示を行う
		/// </summary>
		private void SetGearBoxLimitDisp()
		{
			// The slider is moved before the count is raised from 0 to 1, so it can rest at 0
			// while the shown count is 1. With maxUseRainbowGear equal to 0, this is a float
			// division by zero.
			_useRainbowGearSlider.value = (float)useRainbowGearCountValue/(float)maxUseRainbowGear;

			if (useRainbowGearCountValue <= 0)
			{
				useRainbowGearCountValue = 1;
			}

			_afterGearBoxLimit.text = (beforeGearBoxLimitValue + (GEAR_EXPANSION_COUNT * useRainbowGearCountValue)).ToString();
			_useRainbowGearCount.text = useRainbowGearCountValue.ToString();
		}

		#endregion // メソッド
	}
}
