using UnityEngine;
using DRAROTEC;
using System;

namespace Simulation
{
	/// <summary>
	/// Birth year and month entry. result is 0 while waiting, 1 for a rejected date and 2 for an
	/// accepted one.
	/// </summary>
	public class SimUIAgeDialog : MonoBehaviour 
	{

		/// <summary>
		/// Unix epoch moved forward by nine hours; only FromUnixTime uses it.
		/// </summary>
		static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).Add(new System.TimeSpan(9, 0, 0));


		/// <summary>
		/// 選択中のボタンの結果
		/// </summary>
		private int result_;

		/// <summary>
		/// 年数
		/// </summary>
		private int year_ = 3000;

		/// <summary>
		/// 月数
		/// </summary>
		private int month_;

		/// <summary>
		/// ボタン情報配列.
		/// </summary>
		private SimUIDialogButton[] buttons_;

		/// <summary>
		/// ボタン数.
		/// </summary>
		private int numButton_;

		/// <summary>
		/// 選択中のボタンの結果.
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
		/// 年数取得
		/// </summary>
		/// <value>
		/// 年数
		/// </value>
		public int year {
			get 
			{
				return year_;
			}
		}

		/// <summary>
		/// 月数取得
		/// </summary>
		/// <value>
		/// 月数
		/// </value>
		public int month {
			get 
			{
				return month_;
			}
		}

		///
		/// <summary>
		/// 年の入力欄.
		/// </summary>
		[SerializeField]
		private UIInput _yearInput;

		///
		/// <summary>
		/// 月の入力欄.
		/// </summary>
		[SerializeField]
		private UIInput _monthInput;

		/// <summary>
		/// OKボタン
		/// </summary>
		[SerializeField]
		private SimUIButton _okButton;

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

		public Animation animation
		{
			get
			{
				return _animation;
			}
		}
		///
		/// <summary>
		/// スタート.
		/// </summary>
		///
		/// このメソッドは Unity のコンポーネントの Start イベントハンドラ
		/// となっています。直接呼び出しは行えず Inspector 上やコンポーネ
		/// ント切り替えの処理の都合で呼ばれることがあります。
		///
		public void Start()
		{
			if(null != _yearInput)
			{
				// Each edit refits the input field's text to its display area.
				_yearInput.onChange.Add(new EventDelegate(() => {
					SimTextUtil.JustFit(_yearInput);
				}));
			}

			if(null != _monthInput)
			{
				_monthInput.onChange.Add(new EventDelegate(() => {
					SimTextUtil.JustFit(_monthInput);
				}));
			}
		}

		///
		/// <summary>
		/// セットアップ.
		/// </summary>
		///
		public void Setup()
		{
			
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
			_okButton.onPressOn += OnButtonPressOn;
		}

		///
		/// <summary>
		/// ボタンの選択検出を終了する.
		/// </summary>
		///
		public void EndAcceptButtonPress()
		{
			_okButton.onPressOn -= OnButtonPressOn;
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
			// Empty fields fall back to 1990 and month 1, and the defaults are written back so the
			// player sees what was used.
			if(_yearInput.value == string.Empty)
			{
				_yearInput.value = "1990";
			}

			if(_monthInput.value == string.Empty)
			{
				_monthInput.value = "1";
			}

			// Text that is not a plain integer, such as a minus sign alone, counts as a rejected date.
			int year, month;
			if(!int.TryParse(_yearInput.value, out year) || !int.TryParse(_monthInput.value, out month))
			{
				result_ = 1;
				return;
			}

			var dateTime = SysTime.GetDateTime();

			// An invalid date sets result_ to 1 and leaves year_ and month_ unchanged, so a caller
			// that reads them still gets the last accepted values.
			if(month > 12 || month <= 0)
			{
				// 月指定不正
				result_ = 1;
				return;
			}

			// Only future dates are rejected; there is no lower bound, so year 0 passes.
			if(dateTime.Year < year)
			{
				// 年数指定不正
				result_ = 1;
				return;
			}
			else if (dateTime.Year == year && dateTime.Month < month)
			{
				// 年月指定不正
				result_ = 1;
				return;
			}

			year_ = year;
			month_ = month;

			result_ = 2;
		}

		private static System.DateTime FromUnixTime(long unixTime)
		{
			return UnixEpoch.AddSeconds(unixTime);
		}

	}
}
